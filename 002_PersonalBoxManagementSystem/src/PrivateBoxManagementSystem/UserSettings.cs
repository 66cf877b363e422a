/*
 * Shows every user from the database in a grid where the operator can edit rows and save new and
 * changed rows in one transaction. The operator can also delete checked users together with their
 * box mappings, change the sort order, and register a card IDm read from a serial card reader. The
 * `users` table loaded by showUserList is the snapshot that isChanged compares against. For that
 * reason the grid is reloaded after every save, delete or sort, which keeps the display and the
 * snapshot in step. Grid cells are addressed as offsets from Const.UserListViewIndex. getUserData
 * and the IDm slot search call ToString on cell values, so fillEmptyCells must run on a row first.
 */
using AlnoNex.Ari;
using PrivateBoxManagementSystem.Service;
using PrivateBoxManagementSystem.UI;
using PrivateBoxManagementSystem.Validation;
using System;
using System.Data;
using System.Data.SQLite;
using System.Management;
using System.Text.RegularExpressions;
using System.Windows.Forms;

/// <summary>
/// 社員一覧画面クラス
/// </summary>
namespace PrivateBoxManagementSystem
{
    public partial class UserSettings : Form
    {
        private UserMasterDAO userService = new UserMasterDAO();
        private MappingMasterDAO mappingService = new MappingMasterDAO();
        private SelectedValidator validator = new SelectedValidator();
        private InputValidator inputValidator = new InputValidator();

        /// <summary>
        /// 表示した時点のユーザー情報（変更の有無の判定用）
        /// </summary>
        private DataTable users;

        /// <summary>
        /// UserSettingsのコンストラクタ
        /// </summary>
        public UserSettings()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 画面表示時の処理
        /// </summary>
        private void UserSettingsLoad(object sender, EventArgs e)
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
        /// ユーザーリストを設定された並び順で表示する
        /// </summary>
        private void showUserList()
        {
            sortLabel.Text = "並び順：" + Properties.Settings.Default.SortLavels;
            // Replacing `users` here keeps the change-detection snapshot identical to what the
            // grid shows.
            users = userService.searchMappingUser();
            userListView.Rows.Clear();
            foreach (DataRow user in users.Rows)
            {
                int row = userListView.Rows.Add();
                userListView.Rows[row].Cells[(int)Const.UserListViewIndex.CheckBox].Value = false;
                for (int i = 0; i < users.Columns.Count; i++)
                {
                    // DataTable column i lands in grid cell UserId + i, so the query's column
                    // order must match the grid layout: column 0 goes to the UserId cell, column 1
                    // to the next cell, and so on.
                    userListView.Rows[row].Cells[(int)Const.UserListViewIndex.UserId + i].Value = user[i].ToString();
                }
            }
        }

        /// <summary>
        /// 入力の無いセル（新規行で入力しなかったセル）を空文字にする
        /// </summary>
        private static void fillEmptyCells(DataGridViewRow row)
        {
            // The `!row.IsNewRow` condition makes the loop run zero times for the grid's
            // placeholder new row, so that row keeps its null cells.
            for (int i = (int)Const.UserListViewIndex.UserId; i < (int)Const.UserListViewIndex.MaxCount && !row.IsNewRow; i++)
            {
                row.Cells[i].Value = row.Cells[i].Value ?? "";
            }
        }

        /// <summary>
        /// 行の値を登録・更新用の配列（登録者名, 社員番号, IDm1～IDm10, ユーザーID）にする
        /// </summary>
        private string[] getUserData(DataGridViewRow row)
        {
            // Slots 0 to 11 take the twelve cells starting at Name, which are name, employee
            // number and IDm1 to IDm10. The user ID goes in the slot at UserInfoIndex.UserId.
            // Every cell must be non-null here, because ToString is called on each value.
            string[] userData = new string[13];
            for (int i = 0; i < 12; i++)
            {
                userData[i] = row.Cells[(int)Const.UserListViewIndex.Name + i].Value.ToString();
            }
            userData[(int)Const.UserInfoIndex.UserId] = row.Cells[(int)Const.UserListViewIndex.UserId].Value.ToString();
            return userData;
        }

        /// <summary>
        /// 保存ボタンクリック時の処理（新規行は登録、変更した行は更新）
        /// </summary>
        private void saveButtonClick(object sender, EventArgs e)
        {
            try
            {
                // Commits the cell still being edited, so its text is included in validation and
                // saving.
                userListView.EndEdit();
                //入力の無いセルを空文字にし、前回のエラー表示を消す
                foreach (DataGridViewRow row in userListView.Rows)
                {
                    fillEmptyCells(row);
                    foreach (DataGridViewCell cell in row.Cells)
                    {
                        cell.Style.BackColor = System.Drawing.Color.Empty;
                    }
                }
                if (!inputValidator.validateInputUserData(userListView, -1))
                {
                    return;
                }
                if (!inputValidator.validateRequireIdm(userListView))
                {
                    MessageBox.Show("IDmが1件も入力されていないユーザーがいます。IDmを1件以上入力してください。");
                    return;
                }
                // All rows are written through one connection and transaction. If a
                // SQLiteException is thrown, Commit is never reached and disposing the uncommitted
                // transaction rolls every row back.
                using (SQLiteConnection conn = new SQLiteConnection(CommonConst.CONNECT_STRING))
                {
                    conn.Open();
                    using (SQLiteTransaction transaction = conn.BeginTransaction())
                    {
                        foreach (DataGridViewRow row in userListView.Rows)
                        {
                            // The placeholder new row holds no data and would also fail in
                            // getUserData because its cells are null.
                            if (row.IsNewRow)
                            {
                                continue;
                            }
                            string[] userData = getUserData(row);
                            // An empty user ID means the row has never been saved, so it is
                            // inserted rather than updated.
                            if (userData[(int)Const.UserInfoIndex.UserId].Equals(""))
                            {
                                userService.createUser(userData, conn);
                            }
                            else if (isChanged(userData))
                            {
                                userService.editUserData(userData, conn);
                            }
                        }
                        transaction.Commit();
                    }
                }
                MessageBox.Show("ユーザー情報を保存しました。");
                // Reloading picks up the IDs assigned to newly created users and refreshes the
                // snapshot for the next save.
                showUserList();
            }
            catch (SQLiteException)
            {
                MessageBox.Show("データベースへの接続に失敗しました。");
            }
        }

        /// <summary>
        /// 表示した時点から値が変わっているか
        /// </summary>
        private bool isChanged(string[] userData)
        {
            // Looks up the row's original values by integer user ID and compares twelve fields:
            // name, employee number and IDm1 to IDm10. If only IDm3 was edited, the first mismatch
            // is at i = 4 and the method returns true. If every field matches, it returns false.
            // If the ID is not in the snapshot, the loop body never runs and the row counts as
            // changed.
            foreach (DataRow user in users.Select("user_id = " + int.Parse(userData[(int)Const.UserInfoIndex.UserId])))
            {
                for (int i = 0; i < 12; i++)
                {
                    if (!user[(int)Const.UserListViewIndex.Name - 1 + i].ToString().Equals(userData[i]))
                    {
                        return true;
                    }
                }
                return false;
            }
            return true;
        }

        /// <summary>
        /// 削除ボタンクリック時の処理（チェックしたユーザーとそのボックス割当を削除する）
        /// </summary>
        private void deleteButtonClick(object sender, EventArgs e)
        {
            try
            {
                userListView.EndEdit();
                foreach (DataGridViewRow row in userListView.Rows)
                {
                    fillEmptyCells(row);
                }
                // The validators decide whether anything is checked and whether the checked rows
                // have usable IDs. The second validator shows no message from this method.
                if (!validator.validateDeleteSelected(userListView))
                {
                    MessageBox.Show("削除するユーザーを選択してください。");
                    return;
                }
                if (!validator.validateDeleteUserId(userListView))
                {
                    return;
                }
                foreach (DataGridViewRow row in userListView.Rows)
                {
                    // Rows added but never saved can have a null ID cell, so null is read as an
                    // empty string.
                    string userId = (row.Cells[(int)Const.UserListViewIndex.UserId].Value ?? "").ToString();
                    // Checked rows without an ID exist only in the grid and are skipped, because
                    // there is nothing to delete in the database.
                    if (Convert.ToBoolean(row.Cells[(int)Const.UserListViewIndex.CheckBox].EditedFormattedValue) && !userId.Equals(""))
                    {
                        // Box mappings for the user are removed before the user row itself.
                        mappingService.deleteMappingById(int.Parse(userId));
                        userService.deleteUser(int.Parse(userId));
                    }
                }
                MessageBox.Show("ユーザー情報を削除しました。");
                showUserList();
            }
            catch (SQLiteException)
            {
                MessageBox.Show("データベースへの接続に失敗しました。");
            }
        }

        /// <summary>
        /// 並び順ボタンクリック時の処理
        /// </summary>
        private void sortButtonClick(object sender, EventArgs e)
        {
            using (SortItem sortItem = new SortItem())
            {
                // If the dialog is cancelled, the grid is left as it is. The dialog is disposed
                // before the reload runs.
                if (sortItem.ShowDialog(this) != DialogResult.OK)
                {
                    return;
                }
            }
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
        /// カード読取ボタンクリック時の処理（読み取ったIDmを選択したユーザーの空いているIDm列に登録する）
        /// </summary>
        private void readCardButtonClick(object sender, EventArgs e)
        {
            string idm;
            long result = readIdm(out idm);
            // The validator judges the reader's result code, so a failed read stops here before
            // any row is touched.
            if (!validator.validateIdmReadResult(result, userListView))
            {
                return;
            }
            if (userListView.CurrentRow != null)
            {
                // Fills the selected row's empty cells before validation, because the IDm slot
                // search below calls ToString on every cell value.
                fillEmptyCells(userListView.CurrentRow);
            }
            if (!validator.validateSelectedUserId(userListView))
            {
                MessageBox.Show("IDmを登録するユーザーを選択してください。新規のユーザーは保存してから登録してください。");
                return;
            }
            DataGridViewRow row = userListView.CurrentRow;
            // Slots 1 to 10 map to the cells IDm1 to IDm10, and the first empty one is used. For
            // example, if IDm1 and IDm2 are filled, column 3 is chosen and the IDm goes into cell
            // IDm1 + 2.
            for (int column = 1; column <= 10; column++)
            {
                if (row.Cells[(int)Const.UserListViewIndex.IDm1 + column - 1].Value.ToString().Equals(""))
                {
                    try
                    {
                        // The database is written first, so the grid cell changes only when the
                        // update succeeds.
                        userService.editUser(int.Parse(row.Cells[(int)Const.UserListViewIndex.UserId].Value.ToString()), idm, column);
                        row.Cells[(int)Const.UserListViewIndex.IDm1 + column - 1].Value = idm;
                        MessageBox.Show("IDm" + column + "に" + idm + "を登録しました。");
                    }
                    catch (SQLiteException)
                    {
                        MessageBox.Show("データベースへの接続に失敗しました。");
                    }
                    // Stops after the first empty slot whether or not the write succeeded, so a
                    // single read never fills two slots.
                    return;
                }
            }
            // Reached only when all ten IDm cells already hold a value.
            MessageBox.Show("IDmは10件まで登録できます。不要なIDmを削除してから再度お試しください。");
        }

        /// <summary>
        /// リーダーライターでカードを1枚読み取る
        /// </summary>
        /// <param name="idm">読み取ったIDm（16桁の半角大文字16進数）</param>
        /// <returns>1:読み取れた それ以外:読み取れなかった</returns>
        private long readIdm(out string idm)
        {
            // The IDm stays empty unless polling reports a card.
            idm = "";
            try
            {
                string portName = findCardReaderPort();
                if (portName == null)
                {
                    return (long)AriReturn.POLLING_NOT_FIND;
                }
                using (Ari3T ari = new Ari3T())
                {
                    if (ari.Open(portName) != 0)
                    {
                        // Any nonzero status from the reader library is replaced by its last error
                        // code as the result.
                        return ari.GetLastError();
                    }
                    try
                    {
                        if (ari.RFControl(true) != 0)
                        {
                            return ari.GetLastError();
                        }
                        // Eight bytes receive the card's IDm.
                        byte[] buffer = new byte[8];
                        int result = ari.PollingFeliCa(buffer);
                        // The RF field is switched off right after polling, whatever polling
                        // returned.
                        ari.RFControl(false);
                        if (result == (int)AriReturn.POLLING_FIND)
                        {
                            // BitConverter gives uppercase hex pairs joined by hyphens, such as
                            // "01-23-…". Removing the hyphens leaves 16 characters.
                            idm = BitConverter.ToString(buffer).Replace("-", "");
                        }
                        return result;
                    }
                    finally
                    {
                        // Runs on every exit after a successful Open, including the early return
                        // when RFControl fails.
                        ari.Close();
                    }
                }
            }
            catch (Exception ex) when (ex is DllNotFoundException || ex is EntryPointNotFoundException || ex is NotImplementedException || ex is ManagementException || ex is PlatformNotSupportedException)
            {
                // Windowsのシリアルポート、WMIが使えない環境ではカードを読み取れない
                return (long)AriReturn.ERR_PARAM;
            }
        }

        /// <summary>
        /// 名前がSettings.cardReaderNameで始まるデバイスのCOMポート名を探す
        /// </summary>
        /// <returns>COMポート名（見つからない場合はnull）</returns>
        private static string findCardReaderPort()
        {
            // Uses WMI to list the display names of all Plug and Play devices.
            using (ManagementObjectSearcher searcher = new ManagementObjectSearcher("SELECT Name FROM Win32_PnPEntity"))
            using (ManagementObjectCollection devices = searcher.Get())
            {
                foreach (ManagementBaseObject device in devices)
                {
                    using (device)
                    {
                        string name = (device["Name"] ?? "").ToString();
                        // Pulls the port from a name ending in a form such as "(COM3)" and
                        // captures "COM3" as group 1.
                        Match match = Regex.Match(name, @"\((COM\d+)\)");
                        // The first device that starts with the configured reader name and carries
                        // a COM port wins.
                        if (name.StartsWith(Properties.Settings.Default.cardReaderName) && match.Success)
                        {
                            return match.Groups[1].Value;
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// 戻るボタンクリック時の処理
        /// </summary>
        private void backButtonClick(object sender, EventArgs e)
        {
            Close();
        }
    }
}
