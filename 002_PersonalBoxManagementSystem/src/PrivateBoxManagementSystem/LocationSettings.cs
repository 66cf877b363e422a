/*
 * Lets the user register, edit and delete installation locations, each made of a box-group
 * address, a name and a box count in height and width, and lists them in a grid filled from
 * LocationMasterDAO. Each button handler validates the four text boxes through InputValidator,
 * rejects duplicates by querying the location table, and reloads the grid from searchLocationData
 * after a successful write. Edit and delete act on the grid's current row, whose hidden first cell
 * holds the location id and which setLocation copies into the text boxes. Edit and delete also
 * consult MappingMasterDAO, so a location whose boxes still have assignments cannot be resized or
 * removed. Only one instance of the form exists, and closing it only hides it.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Data.SQLite;
using PrivateBoxManagementSystem.Validation;
using System.Windows.Forms.VisualStyles;

namespace PrivateBoxManagementSystem
{
    public partial class LocationSettings : Form
    {
        private LocationMasterDAO locationService = new LocationMasterDAO();
        private MappingMasterDAO mappingService = new MappingMasterDAO();
        private InputValidator inputValidator = new InputValidator();
        private SelectedValidator validator = new SelectedValidator();

        /// <summary>
        /// Main menu form. deleteLocation clears its box table and labels, so this must be assigned
        /// before the delete button is used.
        /// </summary>
        public MainMenu main;
        /// <summary>
        /// Created once, when the class is first used. The private constructor and GetInstance make
        /// this the only instance, and because closing is cancelled, it keeps its field values and
        /// grid between showings.
        /// </summary>
        private static LocationSettings _locationSettings = new LocationSettings();

        private LocationSettings()
        {
            InitializeComponent();
        }

        public static LocationSettings GetInstance()
        {
            return _locationSettings;
        }

        //
        //画面が表示されたときに行われる処理
        //
        private void locationSettingsLoad(object sender, EventArgs e)
        {
            //設置場所テーブルに登録されているデータを表示する
            locationDataList.DataSource = locationService.searchLocationData();

            //各カラムの名前・表示／非表示関係を設定する
            locationDataList.Columns[0].Visible = false;
            // Column positions follow the table that searchLocationData returns. Column 0 is the
            // id used by edit and delete and is hidden, 1 is the name, 2 the height count, 3 the
            // width count, and 4 the box-group address, which is moved so it shows first.
            locationDataList.Columns[4].DisplayIndex = 0;
            locationDataList.Columns[1].HeaderText = "配置場所";
            locationDataList.Columns[2].HeaderText = "ボックス個数（縦）";
            locationDataList.Columns[3].HeaderText = "ボックス個数（横）";
            locationDataList.Columns[4].HeaderText = "ボックス群アドレス";

            //各行が選択された状態にして１行ずつ選択できるようにする
            locationDataList.SelectionMode = DataGridViewSelectionMode.RowHeaderSelect;

            //設置場所一覧の表示に関する設定を行う
            locationDataList.DataSource = locationService.searchLocationData();
            locationDataList.RowsDefaultCellStyle.BackColor = Color.AliceBlue;
            locationDataList.BorderStyle = BorderStyle.None; //うまくborder見えなかったので消した
            // The header colours set below only take effect because visual styles for headers are
            // turned off here.
            locationDataList.EnableHeadersVisualStyles = false;
            locationDataList.ColumnHeadersDefaultCellStyle.BackColor = Color.FromArgb(100, 155, 200);
            locationDataList.AlternatingRowsDefaultCellStyle.BackColor = Color.White;
            locationDataList.ColumnHeadersDefaultCellStyle.ForeColor = Color.White;

        }

        //
        //登録ボタンが押されときに行われる処理
        //
        private void createLocation(object sender, EventArgs e)
        {
            try
            {
                //登録しようとした内容に不正な入力がないかチェックし、問題があった場合警告する
                List<string> errorMessages = inputValidator.validateInputLocation(boxesAddressText.Text, locationNameText.Text, boxHeightText.Text, boxWidthText.Text);

                // Every int.Parse call below depends on this check having rejected non-numeric
                // input, because only SQLiteException is caught by this handler.
                if (errorMessages.Count != 0)
                {
                    MessageBox.Show(string.Join("\n", errorMessages));
                    return;
                }

                if (!inputValidator.validateInputboxesAddress(int.Parse(boxesAddressText.Text)))
                {
                    MessageBox.Show("ボックス群アドレスは0から199までの半角数値で入力してください。");
                    return;
                }

                if (!inputValidator.validateInputLocationNumber(int.Parse(boxHeightText.Text),int.Parse(boxWidthText.Text)))
                {
                    MessageBox.Show("ボックスの個数は縦の個数が1から8、横の個数が1から24までの半角数値で入力してください。");
                    return;
                }

                // Both uniqueness checks run before the insert. Any existing row with the same
                // box-group address, or with the same name, stops registration.
                if (locationService.searchLocationByBoxesAddress(boxesAddressText.Text).Rows.Count > 0)
                {
                    MessageBox.Show("既に登録されているボックス群アドレスです。ご確認の上再度ご入力をお願いいたします。");
                    return;
                }

                //登録しようとした場所名と同じ場所が登録されているか調査
                if (locationService.searchLocationByLocationName(locationNameText.Text).Rows.Count > 0)
                {
                    MessageBox.Show("既に同じ名前の設置個所が登録されています。");
                    return;
                }

                //入力された場所に関する情報を変数に格納
                var location = locationNameText.Text;
                // Height and width are passed as integers, while the address is passed on as the
                // raw text.
                var boxHeight = int.Parse(boxHeightText.Text);
                var boxWidth = int.Parse(boxWidthText.Text);
                var boxesAddress = boxesAddressText.Text;

                //場所をlocationテーブルに登録
                if (!locationService.createLocation(location, boxHeight, boxWidth, boxesAddress))
                {
                    MessageBox.Show("設置場所情報の登録に失敗しました。");
                    return;
                }

                MessageBox.Show("設置場所情報の登録に成功しました。");

                //設置場所一覧の表示を更新する
                locationDataList.DataSource = locationService.searchLocationData();

            }
            catch(SQLiteException)
            {
                MessageBox.Show("データベースへの接続に失敗しました。");
            }
        }

        //
        //編集ボタンが押されとき行われる処理
        //
        private void editLocation(object sender, EventArgs e)
        {
            try
            {
                //場所が選択されていなかったら警告する
                if (!validator.validateSelectedLocationData(locationDataList))
                {
                    MessageBox.Show("編集対象となるデータを選択してください。");
                    return;
                }

                //変更後の内容に不正な入力がないかチェックし、問題がある場合は警告する
                List<string> errorMessages = inputValidator.validateInputLocation(boxesAddressText.Text, locationNameText.Text, boxHeightText.Text, boxWidthText.Text);
                if (errorMessages.Count != 0)
                {
                    MessageBox.Show(string.Join("\n", errorMessages));
                    return;
                }

                if (!inputValidator.validateInputboxesAddress(int.Parse(boxesAddressText.Text)))
                {
                    MessageBox.Show("ボックス群アドレスは0から199までの半角数値で入力してください。");
                    return;
                }

                if (!inputValidator.validateInputLocationNumber(int.Parse(boxHeightText.Text), int.Parse(boxWidthText.Text)))
                {
                    MessageBox.Show("ボックスの個数は縦の個数が1から8、横の個数が1から24までの半角数値で入力してください。");
                    return;
                }


                //選択した場所が存在するかを調査
                if (locationService.searchLocationByLocationId(int.Parse(locationDataList.CurrentRow.Cells[0].Value.ToString())).Rows.Count == 0)
                {
                    MessageBox.Show("編集対象となるデータが見つかりませんでした。");
                    return;
                }

                // Unlike createLocation, the duplicate-address query here also receives the
                // selected location id. Any row it returns blocks the edit.
                if (locationService.searchLocationDuplicate(int.Parse(locationDataList.CurrentRow.Cells[0].Value.ToString()),boxesAddressText.Text).Rows.Count > 0)
                {
                    MessageBox.Show("既に登録されているボックス群アドレスです。ご確認の上再度ご入力をお願いいたします。");
                    return;
                }

                //入力された場所に関する情報を変数に格納
                var location = locationNameText.Text;
                var boxHeight = int.Parse(boxHeightText.Text);
                var boxWidth = int.Parse(boxWidthText.Text);
                // Read from the hidden first cell of the current row, the same value used by the
                // two queries above.
                var locationId = int.Parse(locationDataList.CurrentRow.Cells[0].Value.ToString());
                var boxesAddress = boxesAddressText.Text;

                //変更後の場所名と同じ名前の場所が他に登録されているか調査
                if (locationService.searchLocationByLocationName(location).Select("location_id <> " + locationId).Length > 0)
                {
                    MessageBox.Show("既に同じ名前の設置個所が登録されています。");
                    return;
                }

                // Run with the new width and height. Any row returned means a mapping exists that
                // the message describes as assigned to the boxes before the change, and the edit
                // is refused before anything is written.
                if (mappingService.searchMismatch(locationId, boxWidth, boxHeight).Rows.Count >= 1)
                {
                    MessageBox.Show("変更前のボックスに割り当てられているデータが存在します。ご確認の上再度ご入力をお願いいたします。");
                    return;
                }

                //選択した場所の情報をlocationテーブルから編集
                if (!locationService.editLocation(location, boxHeight, boxWidth, locationId, boxesAddress))
                {
                    MessageBox.Show("設置場所の情報更新に失敗しました。");
                    return;
                }

                MessageBox.Show("設置場所の情報更新に成功しました。");

                //設置場所一覧の表示を更新する
                locationDataList.DataSource = locationService.searchLocationData();

            }
            catch (SQLiteException)
            {
                MessageBox.Show("データベースへの接続に失敗しました。");
            }

        }

        //
        //削除ボタンが押されときに行われる処理
        //
        private void deleteLocation(object sender, EventArgs e)
        {
            try
            {
                //場所が選択されていなかったら警告する
                if (!validator.validateSelectedLocationData(locationDataList))
                {
                    MessageBox.Show("削除対象となるデータを選択してください。");
                    return;
                }

                //選択した場所の情報をlocationIDに保存
                var locationId = int.Parse(locationDataList.CurrentRow.Cells[0].Value.ToString());

                // A location with any mapping rows cannot be deleted, and this is checked before
                // the main menu is touched.
                if(mappingService.searchMapping(locationId).Rows.Count > 0)
                {
                    MessageBox.Show("この場所には割り当てされたデータが存在します。ご確認の上再度ご入力をお願いいたします。");
                    return;
                }
                // 場所を入力した状態で、メインメニューに戻るを押して、すぐに場所を削除するとエラーが出るので、その対策
                main.removeBoxTable();
                main.boxTypeHeight.Text = "";
                main.boxTypeWidth.Text = "";
                main.boxesAddressLabel.Text = "";


                //選択した場所の情報をlocationテーブルから削除
                if (!locationService.deleteLocation(locationId))
                {
                    MessageBox.Show("設置場所に関する情報の削除に失敗しました。");
                    return;
                }
                MessageBox.Show("設置場所に関する情報の削除に成功しました。");
                //設置場所一覧の表示を更新する
                locationDataList.DataSource = locationService.searchLocationData();

            }
            catch (SQLiteException)
            {
                MessageBox.Show("データベースへの接続に失敗しました。");
            }
        }

        //
        //テキストボックスに各行の情報を表示する
        //
        private void setLocation(object sender, DataGridViewCellEventArgs e)
        {

            // The RowCount guard avoids reading CurrentRow on an empty grid. The four cells are
            // copied in the column order set up in locationSettingsLoad, and editLocation later
            // reads these text boxes.
            if (locationDataList.RowCount > 0)
            {
                locationNameText.Text = locationDataList.CurrentRow.Cells[1].Value.ToString();
                boxHeightText.Text = locationDataList.CurrentRow.Cells[2].Value.ToString();
                boxWidthText.Text = locationDataList.CurrentRow.Cells[3].Value.ToString();
                boxesAddressText.Text = locationDataList.CurrentRow.Cells[4].Value.ToString();
            }

        }

        //
        //戻るボタンが押されときに行われる処理
        //
        private void backToMainMenu(object sender, EventArgs e)
        {
            // The form is only hidden, not closed, so the single instance and its contents are
            // reused the next time it is shown. Closing through the window is likewise cancelled
            // and turned into hiding by LocationSettingsFormClosed.
            this.Visible = false;
        }

        //
        //設置場所設定画面が閉じられたときに呼ばれる処理
        //
        private void LocationSettingsFormClosed(object sender, FormClosingEventArgs e)
        {
            //アプリケーションを閉じないようにキャンセル
            e.Cancel = true;
            //設置場所設定画面を非表示に変更
            this.Visible = false;
        }

    }
}
