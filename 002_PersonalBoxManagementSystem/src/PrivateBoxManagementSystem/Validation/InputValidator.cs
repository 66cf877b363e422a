/*
 * Checks input for the location, user-list, password, login and CSV-import screens. The
 * list-returning methods collect every message so a form can show them all together. The
 * bool-returning import and grid checks show a MessageBox and stop at the first failure. Grid
 * checks read cells from the Name column onward, so an index from UserInfoIndex matches column
 * Name plus that index, and invalid cells are tinted pink. The CSV row check and the whole-grid
 * check also query the database through the user DAO and the DAOs passed in.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using PrivateBoxManagementSystem.Service;

/// <summary>
/// 入力チェッククラス
/// </summary>
namespace PrivateBoxManagementSystem.Validation
{
    class InputValidator
    {
        /// <summary>
        /// Used for the employee-number lookup during CSV import and for the location's user list
        /// in validateInputUserData.
        /// </summary>
        private UserMasterDAO userService = new UserMasterDAO();

        /// <summary>
        /// This one limit is shared by the grid check and the CSV check, so both accept up to 16
        /// characters.
        /// </summary>
        private int EMPLOYEE_NO_MAX_LENGTH = 16;

        /// <summary>
        /// 区画アドレス入力チェック
        /// </summary>
        /// <param name="boxesAddress">区画アドレス</param>
        /// <returns>bool型…数値</returns>
        public bool validateInputboxesAddress(string boxesAddress)
        {
            // "+" requires at least one digit, so an empty string fails here before the length
            // check.
            if (!Regex.IsMatch(boxesAddress, "^[0-9]+$"))
            {
                return false;
            }

            // The length must be exactly 3, so "007" passes while "7" and "1234" fail.
            if (boxesAddress.Length != 3)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 設置場所名の入力チェック
        /// </summary>
        /// <param name="boxHeight">区画高さ</param>
        /// <param name="boxWidth">区画幅</param>
        /// <returns>bool型…数値</returns>
        public bool validateInputLocationData(string boxHeight, string boxWidth)
        {
            // Only checks that both values are non-empty runs of digits. Ranges are checked
            // elsewhere with validateInputLocationNumber.
            if (!Regex.IsMatch(boxHeight, "^[0-9]+$"))
            {
                return false;
            }
            if (!Regex.IsMatch(boxWidth, "^[0-9]+$"))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// ボックス番号入力チェック
        /// </summary>
        /// <param name="boxHeight">ボックス番号（高さ）</param>
        /// <param name="boxWidth">ボックス番号（幅）</param>
        /// <returns>bool型…数値</returns>
        public bool validateInputLocationNumber(int boxHeight, int boxWidth)
        {
            // Height must be in 1 to 8 and width in 1 to 24. For example (3, 12) passes, and (9,
            // 1) or (1, 25) fail.
            if (boxHeight <= 0)
            {
                return false;
            }
            if (boxWidth <= 0)
            {
                return false;
            }
            if (boxHeight >= 9)
            {
                return false;
            }
            if (boxWidth >= 25)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// ボックス群アドレス入力チェック
        /// </summary>
        /// <param name="boxesAddress">ボックス群アドレス</param>
        /// <returns>bool型…数値</returns>
        public bool validateInputboxesAddress(int boxesAddress)
        {
            // This int overload accepts 0 to 199. The string overload only checks the format.
            if (boxesAddress < 0)
            {
                return false;
            }
            if (boxesAddress >= 200)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// パスの入力チェック
        /// </summary>
        /// <param name="filePath">ファイルのパス</param>
        /// <returns>bool型…数値</returns>
        public bool validateFilePath(string filePath)
        {
            // An empty path returns false with no message. A null path would throw at this call.
            if (filePath.Equals(""))
            {
                return false;
            }
            // Lower-casing the extension means ".CSV" and ".XLSX" are accepted as well.
            string EXTENSION = System.IO.Path.GetExtension(filePath).ToLower();
            if ((!EXTENSION.Equals(".csv")) && (!EXTENSION.Equals(".xlsx")))
            {
                System.Windows.Forms.MessageBox.Show("インポート可能なファイルではありません。CSVファイル、またはExcelファイルを選択してください。");
                return false;
            }
            return true;
        }

        /// <summary>
        /// 設置場所名の文字制限
        /// </summary>
        /// <param name="locationName"></param>
        /// <returns></returns>
        public bool validateLength(string locationName)
        {
            // A null name fails, and a name of 128 characters or fewer passes, including "".
            if (locationName == null)
            {
                return false;
            }
            if (locationName.Length > 128)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// 設置場所登録時の入力チェック
        /// </summary>
        /// <param name="boxesAddress">ボックス群アドレス</param>
        /// <param name="locationName">設置場所名</param>
        /// <param name="boxHeight">ボックス個数(高さ)</param>
        /// <param name="boxWidth">ボックス個数(幅)</param>
        /// <returns>入力チェック後のメッセージのリスト</returns>
        public List<string> validateInputLocation(string boxesAddress, string locationName, string boxHeight, string boxWidth)
        {
            // Every failed check adds its own message, and the caller gets the list even when it
            // is empty.
            const string BOXES_ADDRESS = "3桁の半角数値";

            List<string> validate = new List<string>();
            if (!validateInputboxesAddress(boxesAddress))
            {
                validate.Add("ボックス群アドレスは" + BOXES_ADDRESS + "で入力してください。");
            }
            // An empty name only adds the "required" message, because validateLength accepts "". A
            // null name would throw at this call.
            if (locationName.Equals(""))
            {
                validate.Add("設置場所名を入力してください。");
            }
            if (!validateLength(locationName))
            {
                validate.Add("設置場所名は128文字以下で入力してください。");
            }
            if (!validateInputLocationData(boxHeight, boxWidth))
            {
                validate.Add("ボックスの個数は縦、横ともに半角数値で入力してください。");
            }
            return validate;
        }

        /// <summary>
        /// ユーザー一覧画面に設定された値に対してのValidation
        /// 名前、社員番号の必須チェック
        /// 社員番号は16桁以内
        /// IDmの16進数チェック
        /// </summary>
        /// <param name="rowIndex">ユーザー一覧画面に表示されている行の番号</param>
        /// <param name="addUserList">ユーザー一覧画面から登録する人の値が入った配列</param>
        /// <returns>単一レコードの入力チェック後のメッセージのリスト</returns>
        public List<string> validateUserData(int rowIndex, string[] addUserList, DataGridView userListView)
        {
            // Every check adds a message and tints the cell with the same colour, so one row can
            // produce several messages.
            List<string> validate = new List<string>();
            if (addUserList[(int)Const.UserInfoIndex.Name].Equals(""))
            {
                userListView.Rows[rowIndex].Cells[(int)Const.UserListViewIndex.Name].Style.BackColor = System.Drawing.Color.FromArgb(255, 226, 243);
                validate.Add("登録者名を入力してください。");
            }
            if (addUserList[(int)Const.UserInfoIndex.EmployeeNo].Equals(""))
            {
                userListView.Rows[rowIndex].Cells[(int)Const.UserListViewIndex.EmployeeNo].Style.BackColor = System.Drawing.Color.FromArgb(255, 226, 243);
                validate.Add("社員番号を入力してください。");
            }
            else if (!Regex.IsMatch(addUserList[(int)Const.UserInfoIndex.EmployeeNo], @"^[!-~]*$"))
            {
                // The pattern allows any printable ASCII from '!' to '~'. A space or a full-width
                // character fails, and letters and symbols pass.
                userListView.Rows[rowIndex].Cells[(int)Const.UserListViewIndex.EmployeeNo].Style.BackColor = System.Drawing.Color.FromArgb(255, 226, 243);
                validate.Add("社員番号には数値を入力してください。");
            }
            // This runs even after a format failure, so one employee number can get both messages.
            if (addUserList[(int)Const.UserInfoIndex.EmployeeNo].Length > EMPLOYEE_NO_MAX_LENGTH)
            {
                userListView.Rows[rowIndex].Cells[(int)Const.UserListViewIndex.EmployeeNo].Style.BackColor = System.Drawing.Color.FromArgb(255, 226, 243);
                validate.Add("社員番号は16桁以内で入力いただくようお願いいたします。");
            }
            // The master employee number returns here, before the IDm checks, so its IDm columns
            // are never checked.
            if (addUserList[(int)Const.UserInfoIndex.EmployeeNo].Equals(Const.MasterEmployeeNo))
            {
                return validate;
            }
            //IDが入力されている数をカウント
            int index = 0;
            // Goes over IDm1 to IDm10 inclusive. Empty slots are skipped, so unused IDm columns
            // are allowed.
            for (int i = (int)Const.UserInfoIndex.IDm1; i <= (int)Const.UserInfoIndex.IDm10; i += 1)
            {
                if (!addUserList[i].Equals(""))
                {
                    index += 1;
                    // Only upper-case hex is accepted: "0A1F" passes and "0a1f" fails.
                    if (!Regex.IsMatch(addUserList[i], @"^[0-9A-F]*$"))
                    {
                        // The array was built starting at the Name column, so info index i sits at
                        // grid column Name + i.
                        userListView.Rows[rowIndex].Cells[(int)Const.UserListViewIndex.Name + i].Style.BackColor = System.Drawing.Color.FromArgb(255, 226, 243);
                        validate.Add("IDmは最大16文字の16進数で入力してください。\n16進数の表記は半角大文字のアルファベットと数値のみ入力が可能です。");
                    }
                    else if (addUserList[i].Length >= 17)
                    {
                        userListView.Rows[rowIndex].Cells[(int)Const.UserListViewIndex.Name + i].Style.BackColor = System.Drawing.Color.FromArgb(255, 226, 243);
                        validate.Add("IDmは最大16文字の16進数で入力してください。\n16進数の表記は半角大文字のアルファベットと数値のみ入力が可能です。");
                    }
                }
            }

            return validate;
        }
        /// <summary>
        /// パスワード変更時の入力チェック
        /// </summary>
        /// <param name="currentPassword">現在のパスワード</param>
        /// <param name="newPassword">新しいパスワード</param>
        /// <param name="confirmPassword">確認用パスワード</param>
        /// <returns>入力チェック後のメッセージのリスト</returns>
        public List<string> validateInputPassword(string currentPassword, string newPassword, string confirmPassword)
        {
            // When new and confirm are both empty they are equal, so only the two "required"
            // messages are added and no mismatch message.
            List<string> validate = new List<string>();
            if (currentPassword.Equals(""))
            {
                validate.Add("・現在のパスワードを入力してください。");
            }
            if (newPassword.Equals(""))
            {
                validate.Add("・新しいパスワードを入力してください。");
            }
            if (confirmPassword.Equals(""))
            {
                validate.Add("・確認用パスワードを入力してください。");
            }
            if (!newPassword.Equals(confirmPassword))
            {
                validate.Add("・新しいパスワードと確認用パスワードの入力が異なります。\n ご確認の上再度お試しください。");
            }
            return validate;
        }

        /// <summary>
        /// ログイン処理時の入力チェック
        /// </summary>
        /// <param name="password">パスワード</param>
        /// <returns>入力チェック後のメッセージのリスト</returns>
        public List<string> validateInputLoginData(string password)
        {
            // Only checks that the password is not empty. Login.cs shows the returned messages
            // joined by newlines.
            List<string> validate = new List<string>();
            if (password.Equals(""))
            {
                validate.Add("パスワードを入力してください。");
            }
            return validate;
        }

        /// <summary>
        /// CSV入力時の入力チェック
        /// 併せて更新対象レコードの情報を取得する
        /// </summary>
        /// <param name="userList">インポートCSVの1行分の情報</param>
        /// <param name="rowInExcel">行数</param>
        /// <param name="locationService">設置場所マスタのDAO</param>
        /// <param name="mappingService">マッピングマスタのDAO</param>
        /// <returns>true:入力チェック結果OK/false:入力チェック結果NG</returns>
        public bool validateInputUserList(string[] userList, int rowInExcel, ref LocationMasterDAO locationService, ref MappingMasterDAO mappingService)
        {
            // The checks run in order and stop at the first failure. Each message shows the row
            // number and the value that failed.
            if (string.IsNullOrEmpty(userList[(int)Const.UserInfoIndex.EmployeeNo]))
            {
                System.Windows.Forms.MessageBox.Show(string.Format("社員番号が入力されていません。\nご確認の上再度お試しください。[{0}行目] {1}", rowInExcel, userList[(int)Const.UserInfoIndex.EmployeeNo]));
                return false;
            }
            if (!Regex.IsMatch(userList[(int)Const.UserInfoIndex.EmployeeNo], @"^[!-~]*$"))
            {
                System.Windows.Forms.MessageBox.Show(string.Format("社員番号が半角英数字ではありません。\nご確認の上再度お試しください。[{0}行目] {1}", rowInExcel, userList[(int)Const.UserInfoIndex.EmployeeNo]));
                return false;
            }
            if (userList[(int)Const.UserInfoIndex.EmployeeNo].Length > EMPLOYEE_NO_MAX_LENGTH)
            {
                System.Windows.Forms.MessageBox.Show(string.Format("社員番号が16桁以内で入力されていません。\nご確認の上再度お試しください。[{0}行目] {1}", rowInExcel, userList[(int)Const.UserInfoIndex.EmployeeNo]));
                return false;
            }
            // Checks the ten slots starting at IDm1. Empty values match "*" and pass.
            for (int i = 0; i < 10; i += 1)
            {
                if (!Regex.IsMatch(userList[(int)Const.UserInfoIndex.IDm1 + i], "^[0-9A-F]*$"))
                {
                    System.Windows.Forms.MessageBox.Show(string.Format("IDm{0}が正しくありません。半角大文字のアルファベットと数値のみ入力が可能です。\nご確認の上再度お試しください。[{1}行目] {2}", i + 1, rowInExcel, userList[(int)Const.UserInfoIndex.IDm1 + i]));
                    return false;
                }
                if (userList[(int)Const.UserInfoIndex.IDm1 + i].Length >= 17)
                {
                    System.Windows.Forms.MessageBox.Show(string.Format("IDmは最大16文字の16進数で入力してください。\n16進数の表記は半角大文字のアルファベットと数値のみ入力が可能です。[{0}行目] {1}", rowInExcel, userList[(int)Const.UserInfoIndex.IDm1 + i]));
                    return false;
                }
            }
            // The boxes address and box number must both be given or both be empty. Only one of
            // them filled is rejected.
            if ((!string.IsNullOrEmpty(userList[(int)Const.UserInfoIndex.BoxesAddress]) && string.IsNullOrEmpty(userList[(int)Const.UserInfoIndex.UseBoxId])) || (string.IsNullOrEmpty(userList[(int)Const.UserInfoIndex.BoxesAddress]) && !string.IsNullOrEmpty(userList[(int)Const.UserInfoIndex.UseBoxId])))
            {
                System.Windows.Forms.MessageBox.Show(string.Format("ボックス群アドレス、ボックス番号のどちらかが未入力です。ボックス割り当てる場合はどちらも入力してください。\nご確認の上再度お試しください。[{0}行目] ボックス群アドレス:{1}、ボックス番号:{2}", rowInExcel, userList[(int)Const.UserInfoIndex.BoxesAddress], userList[(int)Const.UserInfoIndex.UseBoxId]));
                return false;
            }
            // Stays -1 when no box is given. In that case the location and mapping lookups below
            // are skipped.
            int locationId = -1;
            if (!string.IsNullOrEmpty(userList[(int)Const.UserInfoIndex.BoxesAddress]) && !string.IsNullOrEmpty(userList[(int)Const.UserInfoIndex.UseBoxId]))
            {
                // The || short-circuit means int.Parse only runs after the 3-digit check has
                // passed. "250" passes the format check and fails the 0 to 199 range.
                if (!validateInputboxesAddress(userList[(int)Const.UserInfoIndex.BoxesAddress]) || !validateInputboxesAddress(int.Parse(userList[(int)Const.UserInfoIndex.BoxesAddress])))
                {
                    System.Windows.Forms.MessageBox.Show(string.Format("ボックス群アドレスが正しくありません。0～199までの半角数値を入力してください。\nご確認の上再度お試しください。[{0}行目] {1}", rowInExcel, userList[(int)Const.UserInfoIndex.BoxesAddress]));
                    return false;
                }
                // From this result, column 0 is used as the location id, 1 as its name, 2 as its
                // box height and 3 as its box width.
                var locationDt = locationService.searchLocationByBoxesAddress(userList[(int)Const.UserInfoIndex.BoxesAddress]);
                if (locationDt.Rows.Count <= 0)
                {
                    System.Windows.Forms.MessageBox.Show(string.Format("存在しないボックス群アドレスが入力されています。\nご確認の上再度お試しください。[{0}行目] {1}", rowInExcel, userList[(int)Const.UserInfoIndex.BoxesAddress]));
                    return false;
                }
                if (!Regex.IsMatch(userList[(int)Const.UserInfoIndex.UseBoxId], @"^[0-9]+$"))
                {
                    System.Windows.Forms.MessageBox.Show(string.Format("ボックス番号が数値ではありません。\nご確認の上再度お試しください。[{0}行目] {1}", rowInExcel, userList[(int)Const.UserInfoIndex.UseBoxId]));
                    return false;
                }
                // The first digit is the height and the rest is the width: "312" gives height 3
                // and width 12. "3" leaves "", so TryParse fails and the row is rejected.
                int height = int.Parse(userList[(int)Const.UserInfoIndex.UseBoxId].Substring(0, 1));
                int width;
                if (!int.TryParse(userList[(int)Const.UserInfoIndex.UseBoxId].Substring(1), out width) || !validateInputLocationNumber(height, width))
                {
                    System.Windows.Forms.MessageBox.Show(string.Format("ボックス番号が正しくありません。1桁目は縦位置（1～8）、2～3桁目は横位置(1～24)を表します。\nご確認の上再度お試しください。[{0}行目] {1}", rowInExcel, userList[(int)Const.UserInfoIndex.UseBoxId]));
                    return false;
                }
                locationId = int.Parse(locationDt.Rows[0].ItemArray[0].ToString());
                int maxHeight = int.Parse(locationDt.Rows[0].ItemArray[2].ToString());
                int maxWidth = int.Parse(locationDt.Rows[0].ItemArray[3].ToString());
                // The box must also fit inside this location's own grid, which may be smaller than
                // 8 by 24.
                if (maxHeight < height || maxWidth < width)
                {
                    System.Windows.Forms.MessageBox.Show(string.Format("ボックス番号が存在しない位置を示しています。{0}:{1}のボックス個数（縦）は{2}、ボックス個数（横）は{3}です。\nご確認の上再度お試しください。[{4}行目] {5}", userList[(int)Const.UserInfoIndex.BoxesAddress], locationDt.Rows[0].ItemArray[1].ToString(), maxHeight, maxWidth, rowInExcel, userList[(int)Const.UserInfoIndex.BoxesAddress]));
                    return false;
                }
                // The whole box number is parsed as one int ("312" gives 312). A box already
                // mapped to another employee (column 6) is rejected, and the same employee is
                // allowed through.
                var searchMapping = mappingService.searchMappingByUseBoxIdAndLocationId(int.Parse(userList[(int)Const.UserInfoIndex.UseBoxId]), locationId);
                if (searchMapping.Rows.Count >= 1)
                {
                    if (!searchMapping.Rows[0].ItemArray[6].ToString().Equals(userList[(int)Const.UserInfoIndex.EmployeeNo]))
                    {
                        System.Windows.Forms.MessageBox.Show(string.Format("このボックスには既にユーザーが割り当てられています。\nご確認の上再度お試しください。[{0}行目] {1}", rowInExcel, userList[(int)Const.UserInfoIndex.UseBoxId]));
                        return false;
                    }
                }
            }
            // Only when no user row matches this employee number and boxes address, the import is
            // rejected if it would mix an assigned and an unassigned record for the same employee.
            if (userService.searchUserByEmployeeNo(userList[(int)Const.UserInfoIndex.EmployeeNo], userList[(int)Const.UserInfoIndex.BoxesAddress]).Rows.Count <= 0)
            {
                if (string.IsNullOrEmpty(userList[(int)Const.UserInfoIndex.BoxesAddress]))
                {
                    if (mappingService.searchAllocation(userList[(int)Const.UserInfoIndex.EmployeeNo], true).Rows.Count >= 1)
                    {
                        System.Windows.Forms.MessageBox.Show(string.Format("この社員番号は重複しています。DB内に割り当て済みのデータが存在する為、未割り当てのデータをインポートできません。\nご確認の上再度お試しください。[{0}行目] {1}", rowInExcel, userList[(int)Const.UserInfoIndex.EmployeeNo]));
                        return false;
                    }
                }
                else
                {
                    if (mappingService.searchAllocation(userList[(int)Const.UserInfoIndex.EmployeeNo], false).Rows.Count >= 1)
                    {
                        System.Windows.Forms.MessageBox.Show(string.Format("この社員番号は重複しています。DB内に未割り当てのデータが存在する為、割り当て済みのデータをインポートできません\nご確認の上再度お試しください。[{0}行目] {1}", rowInExcel, userList[(int)Const.UserInfoIndex.EmployeeNo]));
                        return false;
                    }
                }
            }
            // Reached only when every check above has passed.
            return true;
        }

        /// <summary>
        /// IDmいずれかの入力チェック
        /// </summary>
        /// <param name="userListView">ユーザー一覧画面</param>
        /// <param name="row">対象行(-1の場合は全行)</param>
        /// <returns>true:エラー無し/false:エラー有り</returns>
        public bool validateRequireIdm(DataGridView userListView, int row = -1)
        {
            // The last grid row is excluded from the loop.
            for (int i = 0; i < userListView.RowCount - 1; i += 1)
            {
                // When row is not -1, only that row is checked.
                if (row != -1 && i != row)
                {
                    continue;
                }
                // The master row needs no IDm, the same as in validateUserData.
                if (userListView.Rows[i].Cells[(int)Const.UserListViewIndex.EmployeeNo].Value.ToString() == Const.MasterEmployeeNo)
                {
                    continue;
                }
                //1行を配列に移す
                List<string> userData = new List<string>();
                // Copying from the Name column makes list indexes match UserInfoIndex. Null cell
                // values would throw at ToString.
                for (int j = (int)Const.UserListViewIndex.Name; j < (int)Const.UserListViewIndex.MaxCount; j += 1)
                {
                    userData.Add(userListView.Rows[i].Cells[j].Value.ToString());
                }
                //IDが1個も入力されていない行はエラー
                int index = 0;
                for (int j = (int)Const.UserInfoIndex.IDm1; j <= (int)Const.UserInfoIndex.IDm10; j += 1)
                {
                    if (!userData[j].Equals(""))
                    {
                        index += 1;
                    }
                }
                // Only IDm1 of the first failing row is tinted, and the method returns at once, so
                // later rows are not checked.
                if (index < 1)
                {
                    userListView.Rows[i].Cells[(int)Const.UserListViewIndex.IDm1].Style.BackColor = System.Drawing.Color.FromArgb(255, 226, 243);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// 単一レコードの入力チェック
        /// </summary>
        /// <param name="userListView">表示しているDataGridView</param>
        /// <returns>true:エラー無し/false:エラー有り</returns>
        public bool validateInputUserData(DataGridView userListView, int locationId, bool isCheckMaster = false)
        {
            // isValid collects results across all rows. The loop continues after a failure so that
            // every bad cell gets tinted.
            bool isValid = true;

            // Fetched once before the loop. It is only used for the master check below.
            var userData = userService.searchMappingUser(locationId, "");
            for (int i = 0; i < userListView.RowCount - 1; i += 1)
            {
                List<string> validate = new List<string>();
                List<string> addUserList = new List<string>();
                for (int j = (int)Const.UserListViewIndex.Name; j < (int)Const.UserListViewIndex.MaxCount; j += 1)
                {
                    // The cleaned value is written back to the cell, so the grid itself changes
                    // even if validation later fails.
                    var inputData = deleteInvalidChars(userListView.Rows[i].Cells[j].Value.ToString());
                    userListView.Rows[i].Cells[j].Value = inputData;
                    addUserList.Add(inputData);
                }
                validate = validateUserData(i, addUserList.ToArray(), userListView);
                // Counts the rows, other than the new-entry row, that have this employee number.
                // The row itself is included, so a count above 1 means a duplicate.
                if (userListView.Rows.Cast<DataGridViewRow>().Count(row => !row.IsNewRow && userListView.Rows[i].Cells[(int)Const.UserListViewIndex.EmployeeNo].Value.ToString().Equals(row.Cells[(int)Const.UserListViewIndex.EmployeeNo].Value?.ToString())) > 1)
                {
                    userListView.Rows[i].Cells[(int)Const.UserListViewIndex.EmployeeNo].Style.BackColor = System.Drawing.Color.FromArgb(255, 226, 243);
                    validate.Add("社員番号に重複があります。");
                }
                if (validate.Count > 0)
                {
                    isValid = false;
                }
            }

            // The master check runs before the general error message, so a missing master shows
            // only its own message.
            if (isCheckMaster)
            {
                // DataTable.Select filter: it needs a row for the master employee number that has
                // a use_box_id.
                if (userData.Select("employee_no = '"+Const.MasterEmployeeNo+"' AND use_box_id IS NOT NULL").Length == 0)
                {
                    System.Windows.Forms.MessageBox.Show("マスタとなるボックスが登録されていません。");
                    return false;
                }
            }
            if (!isValid)
            {
                System.Windows.Forms.MessageBox.Show("登録者名、社員番号、IDmのいずれかの入力に誤りがあるか、社員番号が重複しています。\n対象となる項目を修正後に再度お試しください。");
                return false;
            }
            return true;
        }

        /// <summary>
        /// ユーザー一覧画面の移動や保存操作が発生した時に、入力されている値に対して改行などが入っていた場合に除去する
        /// </summary>
        /// <param name="value">ユーザー一覧画面のセルの値</param>
        /// <returns>cell.Valueから改行コードを除いた値</returns>
        public string deleteInvalidChars(string value)
        {
            // Removes commas, LF and CR: "a,b\r\n" becomes "ab".
            return Regex.Replace(Regex.Replace(Regex.Replace(value, @",", String.Empty), "\n", String.Empty), "\r", String.Empty);
        }

        /// <summary>
        /// Returns whether a COM type is registered for the configured Excel ProgID. The message is
        /// shown only when isShowMessage is true.
        /// </summary>
        public bool IsExcelExists(bool isShowMessage = false)
        {
            const string ERROR_INSTALLED_EXCEL =
                "大変申し訳ございません。本アプリはMicrosoftOfficeがインストールされている環境でのみご利用が可能となっております。\n" +
                "大変お手数ですが、MicrosoftOfficeのインストール状況をご確認いただいた後に、再度実行をお願いいたします。";

            Type excelType;
            try
            {
                // GetTypeFromProgID returns null for a ProgID that is not registered, and this
                // falls into the false branch.
                excelType = Type.GetTypeFromProgID(Properties.Settings.Default.ExcelProgID);
            }
            catch (NotImplementedException)
            {
                // Mono は COM を扱えないため、Excel が無い環境として扱う
                excelType = null;
            }
            if (excelType != null)
            {
                return true;
            }
            else
            {
                if (isShowMessage)
                {
                    System.Windows.Forms.MessageBox.Show(ERROR_INSTALLED_EXCEL);
                }
                return false;
            }
        }
    }
}
