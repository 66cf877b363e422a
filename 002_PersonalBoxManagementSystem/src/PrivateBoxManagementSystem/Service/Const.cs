/*
 * Holds shared constants: a fixed employee-number string and enums of list-view column positions.
 * Each enum starts at zero, so the later members take consecutive values in declaration order, and
 * the final MaxCount equals the number of columns before it.
 */
namespace PrivateBoxManagementSystem.Service
{
    static class Const
    {
        /// <summary>
        /// マスター登録ユーザの社員番号
        /// </summary>
        public static string MasterEmployeeNo = "00000";

        /// <summary>
        /// 利用者割当画面の登録済みユーザーリストのカラムenum
        /// </summary>
        public enum UserAllocatedListViewIndex
        {
            UseBoxId = 0,
            Name,
            EmployeeNo,
            UserId,
        }

        /// <summary>
        /// 利用者割当画面のユーザーリストのカラムenum
        /// </summary>
        public enum UserInfoIndex
        {
            Name = 0,
            EmployeeNo,
            /// <summary>
            /// IDm1 through IDm10 take the values 2 to 11, so UserId is 12, BoxesAddress is 14 and
            /// MaxCount is 15.
            /// </summary>
            IDm1 , IDm2 , IDm3 , IDm4 , IDm5 , IDm6 , IDm7 , IDm8 , IDm9 , IDm10,
            UserId,
            UseBoxId,
            BoxesAddress,

            /// <summary>
            /// 利用者割当画面に表示する項目数
            /// </summary>
            MaxCount 
        }

        /// <summary>
        /// 社員一覧画面のユーザーリストのカラムenum
        /// </summary>
        public enum UserListViewIndex
        {
            CheckBox = 0,
            UserId,
            UseBoxId,
            Name,
            EmployeeNo,
            /// <summary>
            /// Here IDm1 is 5 and IDm10 is 14, so MaxCount is also 15.
            /// </summary>
            IDm1 , IDm2 , IDm3 , IDm4 , IDm5 , IDm6 , IDm7 , IDm8 , IDm9 , IDm10,
            /// <summary>
            /// 社員一覧画面に表示する項目数
            /// </summary>
            MaxCount
        }
    }
}
