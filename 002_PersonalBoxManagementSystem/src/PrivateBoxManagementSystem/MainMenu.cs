/*
 * Runs the main box assignment screen: it lists installation locations, draws the selected
 * location's boxes as a grid, and assigns users to boxes or removes them. The three DAO fields
 * back every query and write. Most screen changes end in showLocation, which clears the grid and
 * the selected box number, then redraws the grid and the user list from the database. Box numbers
 * encode a position as vertical times 100 plus horizontal, so row 2, column 5 is 205; the grid,
 * the click handler and the allocate handler all rely on this encoding. The form also imports and
 * exports the user list as CSV or Excel, writes the assigned boxes to CSV, and offers progress-bar
 * methods for outside callers.
 */
using PrivateBoxManagementSystem.Service;
using PrivateBoxManagementSystem.UI;
using PrivateBoxManagementSystem.Validation;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using static PrivateBoxManagementSystem.Service.ImportService;

/// <summary>
/// ボックス管理画面（利用者割当画面）クラス
/// </summary>
namespace PrivateBoxManagementSystem
{
    public partial class MainMenu : Form
    {
        /// <summary>
        /// The DAO instances live for the whole form and are shared by every handler.
        /// importUserList passes mappingService and locationService by ref to the validator, so
        /// that call can replace these fields.
        /// </summary>
        private LocationMasterDAO locationService = new LocationMasterDAO();
        private MappingMasterDAO mappingService = new MappingMasterDAO();
        private UserMasterDAO userService = new UserMasterDAO();
        private SelectedValidator validator = new SelectedValidator();
        private InputValidator inputValidator = new InputValidator();

        /// <summary>
        /// ボックス表で選択されたボックス番号（縦位置1桁＋横位置2桁、未選択は0）
        /// </summary>
        private int useBoxId = 0;

        /// <summary>
        /// 名簿のヘッダー（インポートのマッピング項目名と同じ）
        /// </summary>
        private static readonly string[] USER_LIST_HEADER = { "ボックス群アドレス", "ボックス番号", "社員番号", "登録者名",
            "IDm1", "IDm2", "IDm3", "IDm4", "IDm5", "IDm6", "IDm7", "IDm8", "IDm9", "IDm10" };

        /// <summary>
        /// MainMenuのコンストラクタ
        /// </summary>
        public MainMenu()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 画面表示時の処理
        /// </summary>
        /// <param name="sender">イベントを送信したオブジェクト</param>
        /// <param name="e">イベントデータ</param>
        private void MainMenuLoad(object sender, EventArgs e)
        {
            //利用者割当画面のユーザーリストのカラムを設定する
            userList.Columns.Add(Const.UserAllocatedListViewIndex.UseBoxId.ToString(), "ボックス番号");
            userList.Columns.Add(Const.UserAllocatedListViewIndex.Name.ToString(), "登録者名");
            userList.Columns.Add(Const.UserAllocatedListViewIndex.EmployeeNo.ToString(), "社員番号");
            userList.Columns.Add(Const.UserAllocatedListViewIndex.UserId.ToString(), "ユーザーID");
            // The user ID column is hidden but still filled, because the allocate and release
            // handlers read the user's database ID from it.
            userList.Columns[(int)Const.UserAllocatedListViewIndex.UserId].Visible = false;
            // The tables are created before the location list is first loaded, so a new database
            // file can be listed at once. Any SQLiteException in these steps ends in the same
            // message box.
            try
            {
                //テーブルが無ければ作成する
                userService.CreateTable();
                locationService.CreateTable();
                mappingService.CreateTable();
                showLocationList();
            }
            catch (SQLiteException)
            {
                MessageBox.Show("データベースへの接続に失敗しました。");
            }
        }

        /// <summary>
        /// 選択中の設置場所ID（未選択は-1）
        /// </summary>
        private int selectedLocationId()
        {
            // Returns -1 when no location is selected, for example when the location table is
            // empty. Otherwise it converts the bound location_id value to int.
            return locationList.SelectedValue == null ? -1 : Convert.ToInt32(locationList.SelectedValue);
        }

        /// <summary>
        /// 設置場所の一覧を表示し直す（選択中の設置場所はそのまま）
        /// </summary>
        private void showLocationList()
        {
            int locationId = selectedLocationId();
            // The handler is detached while DataSource and SelectedValue are reset, because each
            // change raises SelectedIndexChanged. Without this the screen would redraw several
            // times; showLocation is called once at the end instead.
            locationList.SelectedIndexChanged -= locationListSelectedIndexChanged;
            locationList.DisplayMember = "location_name";
            locationList.ValueMember = "location_id";
            locationList.DataSource = locationService.searchLocationData();
            if (locationId != -1)
            {
                // The ID is cast to long because SQLite integer columns come back as Int64. A
                // boxed int would not equal the bound values, so the previous location would not
                // be reselected.
                locationList.SelectedValue = (long)locationId;
            }
            locationList.SelectedIndexChanged += locationListSelectedIndexChanged;
            showLocation();
        }

        /// <summary>
        /// 選択中の設置場所のボックス表、ボックス個数、アドレス、ユーザーリストを表示する
        /// </summary>
        private void showLocation()
        {
            // Clearing the grid also resets useBoxId to 0, so a box chosen at one location is not
            // carried over to another.
            removeBoxTable();
            DataRowView location = locationList.SelectedItem as DataRowView;
            if (location == null)
            {
                boxTypeHeight.Text = "";
                boxTypeWidth.Text = "";
                boxesAddressLabel.Text = "";
            }
            else
            {
                boxTypeHeight.Text = location["box_height"].ToString();
                boxTypeWidth.Text = location["box_width"].ToString();
                boxesAddressLabel.Text = location["boxes_address"].ToString();
                // The grid is sized from the location's box_height and box_width.
                showBoxTable(Convert.ToInt32(location["location_id"]), Convert.ToInt32(location["box_height"]), Convert.ToInt32(location["box_width"]));
            }
            showUserList();
        }

        /// <summary>
        /// ボックス表を消去する
        /// </summary>
        public void removeBoxTable()
        {
            boxTable.Rows.Clear();
            boxTable.Columns.Clear();
            useBoxId = 0;
        }

        /// <summary>
        /// ボックス表（縦box_height×横box_width）に割当済みのユーザーを表示する
        /// </summary>
        private void showBoxTable(int locationId, int boxHeight, int boxWidth)
        {
            for (int horizontal = 1; horizontal <= boxWidth; horizontal++)
            {
                boxTable.Columns.Add(horizontal.ToString(), horizontal.ToString());
                // The fixed width and the 44-pixel row height leave room for the two-line text
                // "number, newline, user name".
                boxTable.Columns[horizontal - 1].Width = 64;
                boxTable.Columns[horizontal - 1].SortMode = DataGridViewColumnSortMode.NotSortable;
            }
            for (int vertical = 1; vertical <= boxHeight; vertical++)
            {
                int row = boxTable.Rows.Add();
                boxTable.Rows[row].HeaderCell.Value = vertical.ToString();
                boxTable.Rows[row].Height = 44;
                for (int horizontal = 1; horizontal <= boxWidth; horizontal++)
                {
                    // An empty box shows only its number. For example, row 3, column 12 shows
                    // "312".
                    boxTable.Rows[row].Cells[horizontal - 1].Value = (vertical * 100 + horizontal).ToString();
                }
            }
            foreach (DataRow user in userService.searchMappingUser(locationId, "").Rows)
            {
                // Rows with a DBNull box are users who are not assigned yet. They are listed in
                // the user list but have no cell to fill.
                if (user["use_box_id"] is DBNull)
                {
                    continue;
                }
                int boxId = Convert.ToInt32(user["use_box_id"]);
                // The box number is decoded back to zero-based grid indexes. For 312 that is row
                // 312/100-1 = 2 and column 312%100-1 = 11.
                DataGridViewCell cell = boxTable.Rows[boxId / 100 - 1].Cells[boxId % 100 - 1];
                cell.Value = boxId + "\n" + user["user_name"];
                cell.Style.BackColor = Color.FromArgb(255, 240, 200);
            }
            // No cell appears selected after a redraw, which matches useBoxId being 0.
            boxTable.ClearSelection();
        }

        /// <summary>
        /// ユーザーリスト（選択中の設置場所のユーザーと未割当のユーザー）を表示する
        /// </summary>
        private void showUserList()
        {
            userList.Rows.Clear();
            // The list is filtered by the location ID (possibly -1) and by the search box text.
            foreach (DataRow user in userService.searchMappingUser(selectedLocationId(), conditionText.Text).Rows)
            {
                userList.Rows.Add(user["use_box_id"], user["user_name"], user["employee_no"], user["user_id"]);
            }
            // No user row is preselected, so the user must pick a user before allocating or
            // releasing.
            userList.CurrentCell = null;
        }

        /// <summary>
        /// 設置場所選択時の処理
        /// </summary>
        private void locationListSelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                showLocation();
            }
            catch (SQLiteException)
            {
                MessageBox.Show("データベースへの接続に失敗しました。");
            }
        }

        /// <summary>
        /// ボックス表のセルクリック時の処理（ボックスを選択する）
        /// </summary>
        private void boxTableCellClick(object sender, DataGridViewCellEventArgs e)
        {
            // Header cells report an index of -1. Clicks on them leave the current box selection
            // unchanged.
            if (e.RowIndex < 0 || e.ColumnIndex < 0)
            {
                return;
            }
            // Converts zero-based grid indexes to the box number. For example, RowIndex 1 and
            // ColumnIndex 4 give (1+1)*100+(4+1) = 205.
            useBoxId = (e.RowIndex + 1) * 100 + (e.ColumnIndex + 1);
        }

        /// <summary>
        /// 検索ボタンクリック時の処理
        /// </summary>
        private void searchButtonClick(object sender, EventArgs e)
        {
            try
            {
                showUserList();
            }
            catch (SQLiteException)
            {
                MessageBox.Show("データベースへの接続に失敗しました。");
            }
        }

        /// <summary>
        /// 割当ボタンクリック時の処理（選択したユーザーを選択したボックスに割り当てる）
        /// </summary>
        private void allocateButtonClick(object sender, EventArgs e)
        {
            try
            {
                // A user, a location and a box (useBoxId not 0) must all be selected before
                // anything is read or written.
                if (!validator.validateSelectedRequiredData(userList, locationList, useBoxId))
                {
                    MessageBox.Show("割り当てるユーザーとボックスを選択してください。");
                    return;
                }
                int locationId = selectedLocationId();
                int userId = Convert.ToInt32(userList.CurrentRow.Cells[(int)Const.UserAllocatedListViewIndex.UserId].Value);
                DataTable holder = mappingService.searchMappingByUseBoxIdAndLocationId(useBoxId, locationId);
                // The box is refused only when it is held by a different user. Allocating a user
                // to the box they already hold passes this check and rewrites the same mapping.
                if (holder.Rows.Count > 0 && Convert.ToInt32(holder.Rows[0][CommonConst.USER_ID]) != userId)
                {
                    MessageBox.Show("このボックスには既にユーザーが割り当てられています。");
                    return;
                }
                // The box number is split back into positions, for example 205 gives vertical 2
                // and horizontal 5.
                int verticalPosition = useBoxId / 100;
                int horizontalPosition = useBoxId % 100;
                // A user with a mapping at this location is moved to the new box. Otherwise a new
                // mapping is created. The two calls take their arguments in different orders.
                if (mappingService.searchMappingByUserId(userId, locationId).Rows.Count > 0)
                {
                    mappingService.editMapping(userId, useBoxId, locationId, horizontalPosition, verticalPosition);
                }
                else
                {
                    mappingService.createMapping(userId, locationId, useBoxId, horizontalPosition, verticalPosition);
                }
                showLocation();
            }
            catch (SQLiteException)
            {
                MessageBox.Show("データベースへの接続に失敗しました。");
            }
        }

        /// <summary>
        /// 割当解除ボタンクリック時の処理
        /// </summary>
        private void releaseButtonClick(object sender, EventArgs e)
        {
            try
            {
                if (!validator.validateSelectedUserData(userList))
                {
                    MessageBox.Show("割当を解除するユーザーを選択してください。");
                    return;
                }
                // The box cell holds DBNull for an unassigned user, because showUserList copies
                // use_box_id straight from the query row.
                if (userList.CurrentRow.Cells[(int)Const.UserAllocatedListViewIndex.UseBoxId].Value is DBNull)
                {
                    MessageBox.Show("選択したユーザーにはボックスが割り当てられていません。");
                    return;
                }
                // The mapping is deleted by user ID, and then the whole location view is rebuilt.
                mappingService.deleteMappingById(Convert.ToInt32(userList.CurrentRow.Cells[(int)Const.UserAllocatedListViewIndex.UserId].Value));
                showLocation();
            }
            catch (SQLiteException)
            {
                MessageBox.Show("データベースへの接続に失敗しました。");
            }
        }

        /// <summary>
        /// 設置場所登録ボタンクリック時の処理
        /// </summary>
        private void locationSettingsButtonClick(object sender, EventArgs e)
        {
            LocationSettings locationSettings = LocationSettings.GetInstance();
            locationSettings.main = this;
            // The settings form is a shared single instance. Removing the handler before adding it
            // keeps repeated clicks from attaching it several times.
            locationSettings.VisibleChanged -= locationSettingsVisibleChanged;
            locationSettings.VisibleChanged += locationSettingsVisibleChanged;
            locationSettings.Show();
        }

        /// <summary>
        /// 設置場所登録画面が閉じられたら、サイズに合わない割当を削除して設置場所を表示し直す
        /// </summary>
        private void locationSettingsVisibleChanged(object sender, EventArgs e)
        {
            // Works only when the settings form becomes hidden, and not after this form has been
            // disposed.
            if (((Form)sender).Visible || IsDisposed)
            {
                return;
            }
            try
            {
                // Mappings are cleaned up before the list is reloaded, so the grid never tries to
                // draw boxes outside a location's new size.
                mappingService.deleteMapping();
                showLocationList();
            }
            catch (SQLiteException)
            {
                MessageBox.Show("データベースへの接続に失敗しました。");
            }
        }

        /// <summary>
        /// 社員一覧ボタンクリック時の処理
        /// </summary>
        private void userSettingsButtonClick(object sender, EventArgs e)
        {
            // The employee list is modal and is disposed after it closes. The view is then
            // redrawn, since names or assignments may have changed there.
            using (UserSettings userSettings = new UserSettings())
            {
                userSettings.ShowDialog(this);
            }
            try
            {
                showLocation();
            }
            catch (SQLiteException)
            {
                MessageBox.Show("データベースへの接続に失敗しました。");
            }
        }

        /// <summary>
        /// パスワード変更ボタンクリック時の処理
        /// </summary>
        private void changePasswordButtonClick(object sender, EventArgs e)
        {
            // Shown modeless through its shared instance, and it needs no refresh afterwards.
            ChangePassword.GetInstance().Show();
        }

        /// <summary>
        /// インポートボタンクリック時の処理
        /// </summary>
        private void importButtonClick(object sender, EventArgs e)
        {
            string filePath;
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Filter = "CSVファイル、Excelファイル (*.csv;*.xlsx)|*.csv;*.xlsx";
                dialog.Title = "インポートする名簿を選択してください";
                if (dialog.ShowDialog(this) != DialogResult.OK)
                {
                    return;
                }
                filePath = dialog.FileName;
            }
            // Stops quietly if validateFilePath rejects the chosen path.
            if (!inputValidator.validateFilePath(filePath))
            {
                return;
            }
            // The mapping dialog converts the chosen file into rows in the application's format
            // (Userlist) together with the column mapping (UserMapItems).
            using (ImportItemMapping importItemMapping = new ImportItemMapping(filePath))
            {
                if (importItemMapping.ShowDialog(this) != DialogResult.OK)
                {
                    return;
                }
                if (importUserList(importItemMapping.Userlist, importItemMapping.UserMapItems))
                {
                    MessageBox.Show("名簿のインポートが完了しました。");
                }
            }
        }

        /// <summary>
        /// 名簿の各行を入力チェックし、全て正しければインポートする
        /// </summary>
        /// <param name="userlist">アプリのフォーマットに合わせた名簿</param>
        /// <param name="userMapItems">マッピング情報</param>
        /// <returns>true:インポートした/false:入力チェックでエラー</returns>
        internal bool importUserList(List<string[]> userlist, List<UserMapItem> userMapItems)
        {
            try
            {
                //ヘッダー行が1行目のため、データは2行目から
                for (int i = 0; i < userlist.Count; i++)
                {
                    // Every row is checked before any row is written, so one bad row stops the
                    // whole import. The row number passed is i+2 for the error message.
                    if (!inputValidator.validateInputUserList(userlist[i], i + 2, ref locationService, ref mappingService))
                    {
                        return false;
                    }
                }
                // The form itself is passed along with the DAOs.
                ImportService.ImportUserList(userlist, mappingService, userService, locationService, this, userMapItems);
                showLocation();
                return true;
            }
            catch (SQLiteException)
            {
                MessageBox.Show("データベースへの接続に失敗しました。");
                return false;
            }
        }

        /// <summary>
        /// エクスポートボタンクリック時の処理
        /// </summary>
        private void exportButtonClick(object sender, EventArgs e)
        {
            // bool.Parse accepts only "True" or "False" (any case). Any other setting value throws
            // a FormatException, which is not caught here.
            bool isExcel = bool.Parse(Properties.Settings.Default.UserListOutPutTypeIsExcel);
            if (isExcel && !inputValidator.IsExcelExists(true))
            {
                return;
            }
            string filePath = showSaveFileDialog("名簿", isExcel ? "Excelファイル (*.xlsx)|*.xlsx" : "CSVファイル (*.csv)|*.csv");
            if (filePath != null && exportUserList(filePath, isExcel))
            {
                MessageBox.Show("名簿のエクスポートが完了しました。");
            }
        }

        /// <summary>
        /// 名簿（全ユーザー）をExcelまたはCSVで出力する
        /// </summary>
        internal bool exportUserList(string filePath, bool isExcel)
        {
            try
            {
                DataTable users = userService.GetAllUser();
                if (isExcel)
                {
                    // Row 0 holds the header and the users start at row 1. For example, 3 users
                    // give a 4 x 14 array.
                    object[,] values = new object[users.Rows.Count + 1, USER_LIST_HEADER.Length];
                    for (int col = 0; col < USER_LIST_HEADER.Length; col++)
                    {
                        values[0, col] = USER_LIST_HEADER[col];
                        for (int row = 0; row < users.Rows.Count; row++)
                        {
                            // The leading apostrophe makes Excel store each value as text, which
                            // keeps leading zeros in values such as employee numbers. Values are
                            // read by column position, so GetAllUser must return its columns in
                            // the same order as USER_LIST_HEADER.
                            values[row + 1, col] = "'" + users.Rows[row][col].ToString();
                        }
                    }
                    using (ExcelService excel = new ExcelService(filePath))
                    {
                        // The Excel range is one-based and starts at A1. For example, 3 users fill
                        // rows 1 to 4 and columns 1 to 14.
                        excel.SetRange(values, 1, 1, users.Rows.Count + 1, USER_LIST_HEADER.Length);
                        excel.SaveBook();
                    }
                }
                else
                {
                    // The CSV export uses the same header as the Excel export.
                    writeCsv(filePath, USER_LIST_HEADER, users);
                }
                return true;
            }
            catch (SQLiteException)
            {
                MessageBox.Show("データベースへの接続に失敗しました。");
            }
            catch (Exception ex)
            {
                MessageBox.Show("ファイルの出力に失敗しました。\n" + ex.Message);
            }
            // Reached only after one of the catch blocks has shown its message, so the caller
            // shows no completion message.
            return false;
        }

        /// <summary>
        /// 出力ボタンクリック時の処理
        /// </summary>
        private void outputButtonClick(object sender, EventArgs e)
        {
            string filePath = showSaveFileDialog("ボックス出力", "CSVファイル (*.csv)|*.csv");
            if (filePath != null && outputBoxes(filePath))
            {
                MessageBox.Show("ボックスの出力が完了しました。");
            }
        }

        /// <summary>
        /// 割当済みのボックスをボックス順に1行ずつ出力する（ボックス群アドレス, 縦位置, 横位置, IDm1～IDm10）
        /// </summary>
        internal bool outputBoxes(string filePath)
        {
            try
            {
                // This CSV has no header row. The column order is whatever searchUserOutput
                // returns.
                writeCsv(filePath, null, userService.searchUserOutput());
                return true;
            }
            catch (SQLiteException)
            {
                MessageBox.Show("データベースへの接続に失敗しました。");
            }
            catch (Exception ex)
            {
                MessageBox.Show("ファイルの出力に失敗しました。\n" + ex.Message);
            }
            return false;
        }

        /// <summary>
        /// 保存先を選択する（キャンセル時はnull）
        /// </summary>
        private string showSaveFileDialog(string fileName, string filter)
        {
            using (SaveFileDialog dialog = new SaveFileDialog())
            {
                dialog.FileName = fileName;
                dialog.Filter = filter;
                // Returns null on cancel, which both callers check before writing.
                return dialog.ShowDialog(this) == DialogResult.OK ? dialog.FileName : null;
            }
        }

        /// <summary>
        /// ヘッダー行（nullなら無し）と表の各行をCSVファイル（Shift_JIS）に書き込む。カンマや"を含む項目は"で囲む
        /// </summary>
        private static void writeCsv(string filePath, string[] header, DataTable table)
        {
            // Every cell is turned into a string with ToString, so DBNull becomes an empty field.
            // The query is lazy and runs while the file is written.
            IEnumerable<string[]> lines = table.Rows.Cast<DataRow>().Select(row => row.ItemArray.Select(value => value.ToString()).ToArray());
            // Code page 932 is Shift_JIS. The false argument overwrites any existing file.
            using (StreamWriter writer = new StreamWriter(filePath, false, Encoding.GetEncoding(932)))
            {
                // The header is added as the first line only when it is not null.
                foreach (string[] line in header == null ? lines : lines.Prepend(header))
                {
                    // A field that contains a comma, a double quote or a newline is wrapped in
                    // quotes, and its inner quotes are doubled. For example, a"b becomes "a""b",
                    // while plain fields are written unchanged.
                    writer.WriteLine(string.Join(",", line.Select(value => value.IndexOfAny(new[] { ',', '"', '\n' }) < 0 ? value : "\"" + value.Replace("\"", "\"\"") + "\"")));
                }
            }
        }

        /// <summary>
        /// プログレスバーの表示を開始する
        /// </summary>
        public void progressBarInitialization(int max, string message)
        {
            progressBar.Minimum = 0;
            progressBar.Maximum = max;
            progressBar.Value = 0;
            progressBar.Visible = true;
            progressLabel.Text = message;
            progressLabel.Visible = true;
            // Refresh repaints at once, so the bar appears before the long-running work starts on
            // this thread.
            Refresh();
        }

        /// <summary>
        /// プログレスバーの表示を更新する
        /// </summary>
        public void progressBarUpdate(int value, int max, string message)
        {
            // Maximum is set before Value, and Value is capped at it, because a ProgressBar
            // rejects a Value above its Maximum.
            progressBar.Maximum = max;
            progressBar.Value = Math.Min(value, max);
            // The label shows the value before the cap. For example, value 12 and max 50 give
            // "message（12/50）".
            progressLabel.Text = string.Format("{0}（{1}/{2}）", message, value, max);
            Refresh();
        }

        /// <summary>
        /// プログレスバーを非表示にする
        /// </summary>
        public void progressBarHide()
        {
            progressBar.Visible = false;
            progressLabel.Visible = false;
        }

        /// <summary>
        /// ボックス管理画面を閉じるときの処理
        /// </summary>
        private void MainMenuFormClosed(object sender, FormClosedEventArgs e)
        {
            // Closing this form ends the whole application, including any settings or password
            // forms still open.
            System.Windows.Forms.Application.Exit();
        }
    }
}
