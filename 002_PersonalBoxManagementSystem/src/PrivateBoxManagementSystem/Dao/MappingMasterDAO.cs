/*
 * Keeps track of which user holds which box position at which location, as mapping rows of user
 * id, use-box id, location id and horizontal and vertical positions. Searches return DataTables,
 * and most of them join the user table to add the employee number. Writes come in pairs: a public
 * wrapper opens a connection and transaction, and an overload taking a SQLiteConnection runs the
 * statement, so a caller can group several writes under its own transaction. deleteMapping and
 * searchMismatch both compare stored positions with a location's size: the first removes mappings
 * that no longer fit, and the second lists those that would not fit a given size.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Windows.Forms;
using System.Text;
using System.Data.SQLite;

namespace PrivateBoxManagementSystem
{
    class MappingMasterDAO
    {
        /// <summary>
        /// マッピングテーブル作成
        /// </summary>
        public void CreateTable()
        {
            using (SQLiteConnection con = new SQLiteConnection(CommonConst.CONNECT_STRING))
            {
                try
                {
                    con.Open();
                    using (SQLiteCommand cmd = con.CreateCommand())
                    {
                        StringBuilder sb = new StringBuilder();
                        sb.Append($"CREATE TABLE IF NOT EXISTS ");
                        sb.Append($"    {CommonConst.MAPPING_TABLE_NAME} ");
                        sb.Append("( ");
                        sb.Append($"    {CommonConst.MAPPING_ID} integer,");
                        sb.Append($"    {CommonConst.USER_ID} integer,");
                        sb.Append($"    {CommonConst.USE_BOX_ID} integer,");
                        sb.Append($"    {CommonConst.LOCATION_ID} integer,");
                        sb.Append($"    {CommonConst.HORIZONTAL_POSITION} integer,");
                        sb.Append($"    {CommonConst.VERTICAL_POSITION} integer,");
                        // The insert and update below never write this column. The joined searches
                        // take the employee number from the user table instead.
                        sb.Append($"    {CommonConst.EMPLOYEE_NO} text,");
                        // AUTOINCREMENT makes SQLite generate the mapping id, so inserts leave it
                        // out.
                        sb.Append($"    PRIMARY KEY({CommonConst.MAPPING_ID} AUTOINCREMENT)");
                        sb.Append(");");
                        cmd.CommandText = sb.ToString();
                        cmd.ExecuteNonQuery();
                    }
                }
                catch (SQLiteException)
                {
                    // 接続エラー
                    con.Close();
                    throw;
                }
            }
        }

        /// <summary>
        /// マッピング情報検索
        /// </summary>
        public DataTable searchMapping(int locationId = -1)
        {
            // The default of -1 means no location filter.
            using (SQLiteConnection conn = new SQLiteConnection(CommonConst.CONNECT_STRING))
            {
                try {

                    using var cmd = conn.CreateCommand();
                    var selectTable = new DataTable();
                    StringBuilder sb = new StringBuilder();
                    sb.Append($"SELECT * FROM {CommonConst.MAPPING_TABLE_NAME}");
                    // With locationId -1 no WHERE clause is appended and every mapping row is
                    // returned; the parameter bound below then goes unused. Any other value, such
                    // as 2, returns only the rows of location 2.
                    if (locationId != -1)
                    {
                        sb.Append($" WHERE location_id = @location_id");
                    }
                    cmd.CommandText = sb.ToString();
                    cmd.Parameters.Add("location_id", DbType.Int64);
                    cmd.Parameters["location_id"].Value = locationId;

                    using SQLiteDataAdapter adapter = new SQLiteDataAdapter(cmd);
                    // Fill opens the closed connection for the query and closes it again
                    // afterwards.
                    adapter.Fill(selectTable);

                    return selectTable;
                }
                catch (SQLiteException) 
                {
                    // 接続エラー
                    conn.Close();
                    throw;
                }
            }
        }

        /// <summary>
        /// ユーザIDとロケーションIDからマッピング情報を取得
        /// </summary>
        public DataTable searchMappingByUserId(int userId, int locationId)
        {
            // Creates a connection of its own and delegates to the overload, whose adapter opens
            // and closes it.
            using (SQLiteConnection conn = new SQLiteConnection(CommonConst.CONNECT_STRING))
            {
                try
                {
                    return searchMappingByUserId(userId, locationId, conn);
                }
                catch (SQLiteException)
                {
                    // 接続エラー
                    throw;
                }
            }
        }

        /// <summary>
        /// ユーザIDとロケーションIDからマッピング情報を取得（オーバーロード）
        /// </summary>
        public DataTable searchMappingByUserId(int userId, int locationId, SQLiteConnection con)
        {
            // Runs on the caller's connection, so the read can see changes inside a caller's
            // transaction. If the connection is already open, Fill leaves it open.
            try
            {
                using (SQLiteCommand cmd = con.CreateCommand())
                {
                    var selectTable = new DataTable();
                    // The INNER JOIN drops mappings whose user id has no row in the user table.
                    // Such mappings are not returned even when user and location match.
                    cmd.CommandText = $@"
                    SELECT
                        m.{CommonConst.MAPPING_ID},
                        m.{CommonConst.USER_ID},
                        m.{CommonConst.USE_BOX_ID},
                        m.{CommonConst.LOCATION_ID},
                        m.{CommonConst.HORIZONTAL_POSITION},
                        m.{CommonConst.VERTICAL_POSITION},
                        u.{CommonConst.EMPLOYEE_NO}
                    FROM
                        {CommonConst.MAPPING_TABLE_NAME} AS m
                    INNER JOIN {CommonConst.USER_TABLE_NAME} AS u ON (m.{CommonConst.USER_ID} = u.{CommonConst.USER_ID})
                    WHERE m.{CommonConst.USER_ID} = @user_id 
                    AND {CommonConst.LOCATION_ID} = @location_id";

                    cmd.Parameters.Add("user_id", DbType.String);
                    cmd.Parameters.Add("location_id", DbType.Int64);
                    cmd.Parameters["user_id"].Value = userId;
                    cmd.Parameters["location_id"].Value = locationId;

                    using SQLiteDataAdapter adapter = new SQLiteDataAdapter(cmd);
                    adapter.Fill(selectTable);

                    return selectTable;
                }
            }
            catch (SQLiteException)
            {
                // 接続エラー
                throw;
            }
        }

        /// <summary>
        /// ロケーションIDと利用BOXIDからマッピング情報を取得
        /// </summary>
        public DataTable searchMappingByLocationId(int locationId, string useBoxId)
        {
            // Finds the mapping that holds a given box at a location. Here the box id arrives as a
            // string and is bound as String, while searchMappingByUseBoxIdAndLocationId takes it
            // as an int.
            using (SQLiteConnection conn = new SQLiteConnection(CommonConst.CONNECT_STRING))
            {
                try
                {
                    using var cmd = conn.CreateCommand();
                    var selectTable = new DataTable();
                    cmd.CommandText = $@"
                        SELECT
                            m.{CommonConst.MAPPING_ID},
                            m.{CommonConst.USER_ID},
                            m.{CommonConst.USE_BOX_ID},
                            m.{CommonConst.LOCATION_ID},
                            m.{CommonConst.HORIZONTAL_POSITION},
                            m.{CommonConst.VERTICAL_POSITION},
                            u.{CommonConst.EMPLOYEE_NO}
                        FROM
                            {CommonConst.MAPPING_TABLE_NAME} AS m
                        INNER JOIN {CommonConst.USER_TABLE_NAME} AS u ON (m.{CommonConst.USER_ID} = u.{CommonConst.USER_ID})
                        WHERE m.{CommonConst.LOCATION_ID} = @location_id
                          AND m.{CommonConst.USE_BOX_ID} = @use_box_id;";
                    cmd.Parameters.Add("location_id", DbType.Int64);
                    cmd.Parameters[$"{CommonConst.LOCATION_ID}"].Value = locationId;
                    cmd.Parameters.Add($"{CommonConst.USE_BOX_ID}", DbType.String);
                    cmd.Parameters[$"{CommonConst.USE_BOX_ID}"].Value = useBoxId;

                    using SQLiteDataAdapter adapter = new SQLiteDataAdapter(cmd);
                    // At most the matching rows that also have a user row come back; an unoccupied
                    // box gives an empty table.
                    adapter.Fill(selectTable);

                    return selectTable;
                }
                catch (SQLiteException)
                {
                    // 接続エラー
                    throw;
                }
            }

        }

        /// <summary>
        /// 利用BOXIDとロケーションIDからマッピング情報を取得
        /// </summary>
        public DataTable searchMappingByUseBoxIdAndLocationId(int useBoxId, int locationId)
        {
            using (SQLiteConnection conn = new SQLiteConnection(CommonConst.CONNECT_STRING))
            {
                try
                {
                    using var cmd = conn.CreateCommand();
                    var selectTable = new DataTable();
                    // Runs the same joined select as the string variant, but the box id is bound
                    // as Int64.
                    cmd.CommandText = $@"
                        SELECT 
                            m.{CommonConst.MAPPING_ID},
                            m.{CommonConst.USER_ID},
                            m.{CommonConst.USE_BOX_ID},
                            m.{CommonConst.LOCATION_ID},
                            m.{CommonConst.HORIZONTAL_POSITION},
                            m.{CommonConst.VERTICAL_POSITION},
                            u.{CommonConst.EMPLOYEE_NO}
                        FROM 
                            {CommonConst.MAPPING_TABLE_NAME} AS m
                        INNER JOIN
                            {CommonConst.USER_TABLE_NAME} AS u ON m.{CommonConst.USER_ID} = u.{CommonConst.USER_ID}
                        WHERE 
                            m.{CommonConst.USE_BOX_ID} = @use_box_id 
                        AND m.{CommonConst.LOCATION_ID} = @location_id";

                    cmd.Parameters.Add("use_box_id", DbType.Int64);
                    cmd.Parameters.Add("location_id", DbType.Int64);
                    cmd.Parameters[$"{CommonConst.USE_BOX_ID}"].Value = useBoxId;
                    cmd.Parameters[$"{CommonConst.LOCATION_ID}"].Value = locationId;

                    using SQLiteDataAdapter adapter = new SQLiteDataAdapter(cmd);
                    adapter.Fill(selectTable);

                    return selectTable;
                }
                catch (SQLiteException)
                {
                    // 接続エラー
                    throw;
                }
            }
        }

        /// <summary>
        /// マッピング新規登録
        /// </summary>
        public bool createMapping(int userId, int locationId, int useBoxId, int horizontalPosition, int verticalPosition)
        {
            // Wraps the connection overload in a transaction of its own and returns true once it
            // commits.
            using (SQLiteConnection conn = new SQLiteConnection(CommonConst.CONNECT_STRING))
            {
                conn.Open();
                using (SQLiteTransaction transaction = conn.BeginTransaction())
                {
                    try
                    {
                        createMapping(userId, locationId, useBoxId, horizontalPosition, verticalPosition, conn);
                        transaction.Commit();
                        return true;
                    }
                    catch (SQLiteException)
                    {
                        // 接続エラー
                        transaction.Rollback();
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// マッピング新規登録
        /// </summary>
        public bool createMapping(int userId, int locationId, int useBoxId, int horizontalPosition, int verticalPosition, SQLiteConnection con)
        {
            // Requires an already open connection and does not commit. Under a caller's
            // transaction, the row is kept only if that caller commits.
            try
            {
                using SQLiteCommand cmd = con.CreateCommand();
                // The mapping id is generated by the table and the employee number is not written.
                // Each call adds a new row, even for a user who already has one at this location.
                cmd.CommandText = $"INSERT INTO {CommonConst.MAPPING_TABLE_NAME} ({CommonConst.USER_ID}, {CommonConst.USE_BOX_ID}, {CommonConst.LOCATION_ID}, {CommonConst.HORIZONTAL_POSITION}, {CommonConst.VERTICAL_POSITION}) VALUES (@user_id, @use_box_id, @location_id, @horizontal_position, @vertical_position)";
                cmd.Parameters.Add($"{CommonConst.USER_ID}", DbType.String);
                cmd.Parameters.Add($"{CommonConst.USE_BOX_ID}", DbType.Int64);
                cmd.Parameters.Add($"{CommonConst.LOCATION_ID}", DbType.Int64);
                cmd.Parameters.Add($"{CommonConst.HORIZONTAL_POSITION}", DbType.Int64);
                cmd.Parameters.Add($"{CommonConst.VERTICAL_POSITION}", DbType.Int64);
                cmd.Parameters[$"{CommonConst.USER_ID}"].Value = userId;
                cmd.Parameters[$"{CommonConst.USE_BOX_ID}"].Value = useBoxId;
                cmd.Parameters[$"{CommonConst.LOCATION_ID}"].Value = locationId;
                cmd.Parameters[$"{CommonConst.HORIZONTAL_POSITION}"].Value = horizontalPosition;
                cmd.Parameters[$"{CommonConst.VERTICAL_POSITION}"].Value = verticalPosition;
                cmd.ExecuteNonQuery();
                return true;
            }
            catch (SQLiteException)
            {
                throw;
            }
        }

        /// <summary>
        /// マッピング情報編集
        /// </summary>
        public bool editMapping(int userId, int useBoxId, int locationId, int horizontalPosition, int verticalPosition)
        {
            // Wraps the connection overload in its own transaction. There is no explicit rollback:
            // if the update throws, leaving the transaction's using block without Commit discards
            // it.
            using (SQLiteConnection conn = new SQLiteConnection(CommonConst.CONNECT_STRING))
            {
                conn.Open();
                using (SQLiteTransaction transaction = conn.BeginTransaction())
                {
                    try
                    {
                        editMapping(userId, useBoxId, locationId, horizontalPosition, verticalPosition, conn);
                        transaction.Commit();
                        return true;
                    }
                    catch (SQLiteException) 
                    {
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// マッピング情報編集
        /// </summary>
        public bool editMapping(int userId, int useBoxId, int locationId, int horizontalPosition, int verticalPosition, SQLiteConnection con)
        {
            try
            {
                using (SQLiteCommand cmd = con.CreateCommand())
                {
                    // The location parameter appears both in SET and in WHERE, so the row is found
                    // by user and location and its location stays the same. Only the box id and
                    // the positions really change. Example: user 5 at location 2 with new position
                    // (3,1) updates the row for user 5 and location 2. If there is no such row,
                    // nothing changes and true is still returned.
                    cmd.CommandText = $"UPDATE {CommonConst.MAPPING_TABLE_NAME} SET {CommonConst.USE_BOX_ID} = @use_box_id, {CommonConst.LOCATION_ID} = @location_id, {CommonConst.HORIZONTAL_POSITION} = @horizontal_position,{CommonConst.VERTICAL_POSITION} = @vertical_position WHERE {CommonConst.USER_ID} = @user_id AND {CommonConst.LOCATION_ID} = @location_id";
                    cmd.Parameters.Add($"{CommonConst.USER_ID}", DbType.String);
                    cmd.Parameters.Add($"{CommonConst.USE_BOX_ID}", DbType.Int64);
                    cmd.Parameters.Add($"{CommonConst.LOCATION_ID}", DbType.Int64);
                    cmd.Parameters.Add($"{CommonConst.HORIZONTAL_POSITION}", DbType.Int64);
                    cmd.Parameters.Add($"{CommonConst.VERTICAL_POSITION}", DbType.Int64);
                    cmd.Parameters.Add($"{CommonConst.EMPLOYEE_NO}", DbType.String);
                    cmd.Parameters[$"{CommonConst.USER_ID}"].Value = userId;
                    cmd.Parameters[$"{CommonConst.USE_BOX_ID}"].Value = useBoxId;
                    cmd.Parameters[$"{CommonConst.LOCATION_ID}"].Value = locationId;
                    cmd.Parameters[$"{CommonConst.HORIZONTAL_POSITION}"].Value = horizontalPosition;
                    cmd.Parameters[$"{CommonConst.VERTICAL_POSITION}"].Value = verticalPosition;
                    cmd.ExecuteNonQuery();
                    return true;
                }
            }
            catch (SQLiteException)
            {
                throw;
            }
        }

        /// <summary>
        /// マッピング情報一括削除
        /// </summary>
        public bool deleteMapping()
        {
            // Removes mappings that are out of bounds for their location.
            using (SQLiteConnection conn = new SQLiteConnection(CommonConst.CONNECT_STRING))
            {
                conn.Open();
                using (SQLiteTransaction transaction = conn.BeginTransaction())
                {
                    try
                    {
                        using DbCommand cmd = conn.CreateCommand();
                        StringBuilder sb = new StringBuilder();
                        sb.Append($"DELETE FROM ");
                        sb.Append($"    {CommonConst.MAPPING_TABLE_NAME} AS mm ");
                        sb.Append($"WHERE ");
                        // A mapping survives only if its location row exists and both of its
                        // positions fit. Every other mapping is deleted, including those whose
                        // location was removed.
                        sb.Append($"    NOT EXISTS (");
                        sb.Append($"        SELECT ");
                        sb.Append($"            1 ");
                        sb.Append($"        FROM ");
                        sb.Append($"            {CommonConst.LOCATION_TABLE_NAME} AS lm");
                        sb.Append($"        WHERE");
                        sb.Append($"            mm.{CommonConst.LOCATION_ID} = lm.{CommonConst.LOCATION_ID}");
                        // Uses <=, so a position equal to the width or height is kept. Example:
                        // for a location 3 wide and 2 high, (3,2) stays and (4,1) is deleted
                        // because 4 > 3.
                        sb.Append($"        AND mm.{CommonConst.HORIZONTAL_POSITION} <= lm.{CommonConst.BOX_WIDTH}");
                        sb.Append($"        AND mm.{CommonConst.VERTICAL_POSITION} <= lm.{CommonConst.BOX_HEIGHT}");
                        sb.Append($"    )");
                        cmd.CommandText = sb.ToString();

                        // Any number of rows, including none, may be deleted; the result is true
                        // either way.
                        cmd.ExecuteNonQuery();
                        transaction.Commit();
                        conn.Close();
                        return true;
                    }
                    catch (SQLiteException)
                    {
                        conn.Close();
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// ユーザIDでマッピング情報削除
        /// </summary>
        public bool deleteMappingById(int userId)
        {
            // Deletes every mapping of the user across all locations. A user with no mappings
            // deletes nothing and still returns true.
            using (SQLiteConnection conn = new SQLiteConnection(CommonConst.CONNECT_STRING))
            {
                conn.Open();
                using (SQLiteTransaction transaction = conn.BeginTransaction())
                {
                    try
                    {
                        using SQLiteCommand cmd = conn.CreateCommand();
                        cmd.CommandText = $@"DELETE FROM {CommonConst.MAPPING_TABLE_NAME} WHERE {CommonConst.USER_ID} = @user_id";
                        cmd.Parameters.Add($"{CommonConst.USER_ID}", DbType.Int64);
                        cmd.Parameters[$"{CommonConst.USER_ID}"].Value = userId;
                        cmd.ExecuteNonQuery();
                        transaction.Commit();
                        conn.Close();
                        return true;
                    }
                    catch (SQLiteException)
                    {
                        conn.Close();
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// マッピング情報削除
        /// </summary>
        public bool deleteAllMapping(SQLiteConnection con)
        {
            // Deletes every mapping row without a filter. It has no transaction of its own: under
            // a caller's transaction it can still be rolled back, and otherwise the delete takes
            // effect at once.
            try
            {
                using (SQLiteCommand cmd = con.CreateCommand())
                {
                    cmd.CommandText = $@"DELETE FROM {CommonConst.MAPPING_TABLE_NAME}";
                    cmd.ExecuteNonQuery();
                    return true;
                }
            }
            catch (SQLiteException)
            {
                throw;
            }
        }

        /// <summary>
        /// 不整合チェック
        /// </summary>
        public DataTable searchMismatch(int locationId, int horizontalPosition, int verticalPosition)
        {
            using (SQLiteConnection conn = new SQLiteConnection(CommonConst.CONNECT_STRING))
            {
                try {
                    using var cmd = conn.CreateCommand();
                    var selectTable = new DataTable();
                    // Lists the mappings at a location that would fall outside the given size,
                    // using the opposite of deleteMapping's rule. Example: for width 3 and height
                    // 2, a mapping at (4,1) is returned because 4 > 3, and (3,2) is not. These are
                    // the rows deleteMapping would remove once the location holds that size.
                    cmd.CommandText = $@"
                        SELECT 
                            m.{CommonConst.MAPPING_ID},
                            m.{CommonConst.USER_ID},
                            m.{CommonConst.USE_BOX_ID},
                            m.{CommonConst.LOCATION_ID},
                            m.{CommonConst.HORIZONTAL_POSITION},
                            m.{CommonConst.VERTICAL_POSITION}
                        FROM 
                            {CommonConst.MAPPING_TABLE_NAME} AS m
                        WHERE 
                            m.{CommonConst.LOCATION_ID} = @location_id 
                        AND (m.{CommonConst.HORIZONTAL_POSITION} > @horizontal_position
                          OR m.{CommonConst.VERTICAL_POSITION} > @vertical_position)";

                    // The three values are bound as Int64 parameters, so the comparisons in the
                    // WHERE clause are numeric.
                    cmd.Parameters.Add($"{CommonConst.LOCATION_ID}", DbType.Int64);
                    cmd.Parameters.Add($"{CommonConst.HORIZONTAL_POSITION}", DbType.Int64);
                    cmd.Parameters.Add($"{CommonConst.VERTICAL_POSITION}", DbType.Int64);
                    cmd.Parameters[$"{CommonConst.LOCATION_ID}"].Value = locationId;
                    cmd.Parameters[$"{CommonConst.HORIZONTAL_POSITION}"].Value = horizontalPosition;
                    cmd.Parameters[$"{CommonConst.VERTICAL_POSITION}"].Value = verticalPosition;

                    using SQLiteDataAdapter adapter = new SQLiteDataAdapter(cmd);
                    adapter.Fill(selectTable);

                    return selectTable;
                }
                catch (SQLiteException)
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// 割当情報取得
        /// </summary>
        public DataTable searchAllocation(string employeeNo, bool isAllocation)
        {
            // Checks whether the user with the given employee number has any mapping, choosing
            // which case to return with isAllocation.
            using (SQLiteConnection conn = new SQLiteConnection(CommonConst.CONNECT_STRING))
            {
                try
                {
                    using var cmd = conn.CreateCommand();
                    var selectTable = new DataTable();
                    StringBuilder sb = new StringBuilder();
                    sb.Append($"SELECT ");
                    sb.Append($"    m.{CommonConst.MAPPING_ID}, ");
                    sb.Append($"    m.{CommonConst.USER_ID}, ");
                    sb.Append($"    m.{CommonConst.USE_BOX_ID}, ");
                    sb.Append($"    m.{CommonConst.LOCATION_ID}, ");
                    sb.Append($"    m.{CommonConst.HORIZONTAL_POSITION}, ");
                    sb.Append($"    m.{CommonConst.VERTICAL_POSITION} ");
                    sb.Append($"FROM ");
                    sb.Append($"    {CommonConst.USER_TABLE_NAME} AS u ");
                    // LEFT JOIN keeps the user row even without a mapping, and then every selected
                    // mapping column is null.
                    sb.Append($"LEFT JOIN ");
                    sb.Append($"    {CommonConst.MAPPING_TABLE_NAME} AS m ON (u.{CommonConst.USER_ID} = m.{CommonConst.USER_ID}) ");
                    sb.Append($"WHERE ");
                    // The placeholder is built from the same constant as the parameter name added
                    // below, so the two stay in step.
                    sb.Append($"    u.{CommonConst.EMPLOYEE_NO} = @{CommonConst.EMPLOYEE_NO} ");
                    // true returns the user's mapping rows, and false returns one all-null row
                    // only when the user exists with no mapping. Example: a user without mappings
                    // gives one row for false and zero rows for true. An unknown employee number
                    // gives zero rows either way.
                    if (isAllocation)
                    {
                        sb.Append($"AND m.{CommonConst.MAPPING_ID} IS NOT NULL ");
                    }
                    else
                    {
                        sb.Append($"AND m.{CommonConst.MAPPING_ID} IS NULL ");
                    }


                    cmd.CommandText = sb.ToString();
                    cmd.Parameters.Add($"{CommonConst.EMPLOYEE_NO}", DbType.String);
                    cmd.Parameters[$"{CommonConst.EMPLOYEE_NO}"].Value = employeeNo;

                    using SQLiteDataAdapter adapter = new SQLiteDataAdapter(cmd);
                    // Callers read the answer from the row count. The adapter opens and closes the
                    // connection for this query.
                    adapter.Fill(selectTable);

                    return selectTable;
                }
                catch (SQLiteException)
                {
                    throw;
                }
            }
        }
    }
}
