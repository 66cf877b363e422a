/*
 * Holds the SQL identifiers shared by the data-access code: the connection string and, grouped per
 * table, each table name with its column names for management users, users, box mappings and
 * installation locations.
 */
namespace PrivateBoxManagementSystem
{
    /// <summary>
    /// データベースの接続文字列、テーブル名、カラム名
    /// </summary>
    static class CommonConst
    {
        /// <summary>
        /// 接続文字列
        /// </summary>
        public const string CONNECT_STRING = "Data Source=privatebox.db";

        /// <summary>
        /// 管理ユーザテーブル
        /// </summary>
        public const string MANAGEMENT_USER_TABLE_NAME = "management_user_master";
        /// <summary>
        /// These strings are used as column names as they stand, so changing one here does not
        /// rename the column in an existing database; both must match.
        /// </summary>
        public const string MANAGEMENT_USER_ID = "management_user_id";
        public const string LOGIN_ID = "login_id";
        public const string HASH = "hash";
        public const string SALT = "salt";

        /// <summary>
        /// ユーザテーブル
        /// </summary>
        public const string USER_TABLE_NAME = "user_master";
        public const string USER_ID = "user_id";
        public const string EMPLOYEE_NO = "employee_no";

        /// <summary>
        /// マッピングテーブル
        /// </summary>
        public const string MAPPING_TABLE_NAME = "mapping_master";
        public const string MAPPING_ID = "mapping_id";
        public const string USE_BOX_ID = "use_box_id";
        public const string HORIZONTAL_POSITION = "horizontal_position";
        public const string VERTICAL_POSITION = "vertical_position";

        /// <summary>
        /// 設置場所テーブル
        /// </summary>
        public const string LOCATION_TABLE_NAME = "location_master";
        public const string LOCATION_ID = "location_id";
        public const string BOX_HEIGHT = "box_height";
        public const string BOX_WIDTH = "box_width";
    }
}
