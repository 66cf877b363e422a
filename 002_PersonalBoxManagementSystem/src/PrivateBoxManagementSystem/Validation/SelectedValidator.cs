/*
 * Holds selection checks that the forms call before acting on a grid or combo box, each returning
 * false when the needed row, value or id is absent. Most of them only inspect state, but
 * validateIdmReadResult and validateDeleteUserId also show the warning message themselves when
 * they fail.
 */
using AlnoNex.Ari;
using PrivateBoxManagementSystem.Service;
using System.Windows.Forms;

namespace PrivateBoxManagementSystem
{
    class SelectedValidator
    {
        /// <summary>
        /// ボック管理画面において、ユーザー情報、ボックス情報がどちらも選択されているか確認する
        /// </summary>
        public bool validateSelectedRequiredData(DataGridView userList, ComboBox locationList, int useBoxId)
        {
            //ユーザーが選択されているか
            if (userList.CurrentRow == null)
            {
                return false;
            }
            //ボックスが選択されているか
            if (locationList.SelectedValue == null)
            {
                return false;
            }
            //ボックス群番号が正しく取得できているか
            if (useBoxId == 0)
            {
                // A useBoxId of 0 is taken to mean that no box was resolved.
                return false;
            }
            return true;
        }

        /// <summary>
        /// ボック管理画面において、ユーザー情報が選択されているか確認する
        /// </summary>
        public bool validateSelectedUserData(DataGridView userList)
        {
            //ユーザーが選択されているか
            if (userList.CurrentRow == null)
            {
                return false;
            }
            return true;
        }
        
        /// <summary>
        /// ユーザー管理画面において、新規作成行が選択されていないか、編集したいIDに文字が入力されているか
        /// </summary>
        public bool validateSelectedUserId(DataGridView userList)
        {//ユーザーが選択されているか
            if (userList.CurrentRow == null)
            {
                return false;
            }
            // The placeholder row for new entries has no saved user yet, so it fails even when
            // selected.
            if (userList.CurrentRow.IsNewRow)
            {//IDを変更できるのは編集時のみ
                return false;
            }
            // The ID cell is compared as text, so an empty string fails. The index comes from
            // Const.UserListViewIndex, which has to match the grid's column order.
            if (userList.CurrentRow.Cells[(int)Const.UserListViewIndex.UserId].Value.ToString() == "")
            {//ユーザーIDが空になっているか
                return false;
            }
            return true;
        }

        /// <summary>
        /// 設置場所設定画面において、設置場所の情報が選択されているか確認する
        /// </summary>
        public bool validateSelectedLocationData(DataGridView locationList)
        {
            //設置場所が選択されているか
            if (locationList.CurrentRow == null)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// UserSettingsクラスのリーダーライター制御メソッドから返値を確認し、エラーメッセージを表示する
        /// </summary>
        public bool validateIdmReadResult(long result, DataGridView userList)
        {
            //遷移先の変数の値が1でないなら、リーダーライターと通信できなかったというエラーメッセージを出して終了
            if (result != (long)AriReturn.POLLING_FIND)
            {
                // Any result other than AriReturn.POLLING_FIND counts as a failed read, and the
                // user-selection check is reached only after a successful read.
                MessageBox.Show("IDmの読み込みに失敗しました。再度読み取りをお試しください。");
                return false;
            }

            //ユーザー情報が入った列が選択されているか確認
            if (!validateSelectedUserData(userList))
            {
                MessageBox.Show("IDmを登録するユーザーを選択してください。");
                return false;
            }
            return true;
        }

        /// <summary>
        /// ユーザー情報を削除した際、チェックが一つでも入っているか確認
        /// </summary>
        public bool validateDeleteSelected(DataGridView userList)
        {
            // Uses EditedFormattedValue, so a checkbox that is ticked but not yet committed still
            // counts. It returns on the first checked row, and an empty grid gives false.
            for (int i = 0; i < userList.RowCount; i++)
            {
                //一列づつ内容を確認し、チェックが入っているか確認する
                if (System.Convert.ToBoolean(userList.Rows[i].Cells[(int)Const.UserListViewIndex.CheckBox].EditedFormattedValue))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Refuses the deletion and shows a warning if any checked row's employee number equals
        /// Const.MasterEmployeeNo. With no such row, or with an empty grid, it returns true, so it
        /// does not by itself ensure that anything is checked.
        /// </summary>
        public bool validateDeleteUserId(DataGridView userList)
        {
            for (int i = 0; i < userList.RowCount; i++)
            {
                if (System.Convert.ToBoolean(userList.Rows[i].Cells[(int)Const.UserListViewIndex.CheckBox].EditedFormattedValue) && userList.Rows[i].Cells[(int)Const.UserListViewIndex.EmployeeNo].Value.ToString() == Const.MasterEmployeeNo)
                {
                    MessageBox.Show("社員番号：00000のユーザーが選択されています。\nこのユーザーは削除できません。");
                    return false;
                }
            }
            return true;
        }
        
    }
}
