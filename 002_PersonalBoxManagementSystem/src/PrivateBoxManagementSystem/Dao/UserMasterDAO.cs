/*
 * Stores, reads, updates and deletes rows of the SQLite table user_master, where each user has a
 * name, an employee number and ten idm slots, and joins them with mapping_master and
 * location_master to place users at locations. Each method builds its SQL text in code and binds
 * named parameters. Read methods return a DataTable filled by a SQLiteDataAdapter, and write
 * methods use ExecuteNonQuery. Most operations come in two overloads: one opens its own connection
 * from CommonConst.CONNECT_STRING, and for writes its own transaction; the other runs on a
 * SQLiteConnection the caller passes in, so several calls can share one open connection and one
 * transaction. User rows travel as string arrays indexed by Const.UserInfoIndex.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using PrivateBoxManagementSystem.Service;
using static PrivateBoxManagementSystem.Service.ImportService;

namespace PrivateBoxManagementSystem
{
    /// <summary>
    /// Holds no fields, so every call works only with the connection it opens or is given and
    /// nothing is kept between calls.
    /// </summary>
    class UserMasterDAO
    {
        /// <summary>
        /// テーブル作成
        /// </summary>
        public void CreateTable()
        {
            // The using block disposes the connection on every exit path, including the rethrow in
            // the catch below.
            using (var conn = new SQLiteConnection(CommonConst.CONNECT_STRING))
            {
                try
                {
                    conn.Open();

                    // テーブル作成
                    using (SQLiteCommand command = conn.CreateCommand())
                    {
                        StringBuilder sql = new StringBuilder();
                        sql.Append("CREATE TABLE IF NOT EXISTS ");
                        sql.Append("    user_master ");
                        sql.Append("( ");
                        sql.Append("    user_id integer,");
                        sql.Append("    user_name text,");
                        sql.Append("    employee_no text,");
                        sql.Append("    idm1 text,");
                        sql.Append("    idm2 text,");
                        sql.Append("    idm3 text,");
                        sql.Append("    idm4 text,");
                        sql.Append("    idm5 text,");
                        sql.Append("    idm6 text,");
                        sql.Append("    idm7 text,");
                        sql.Append("    idm8 text,");
                        sql.Append("    idm9 text,");
                        sql.Append("    idm10 text,");
                        // AUTOINCREMENT makes SQLite record the highest user_id ever issued in
                        // sqlite_sequence under the name user_master, which GetLastSeq reads; ids
                        // of deleted rows are not reused.
                        sql.Append("    PRIMARY KEY(user_id AUTOINCREMENT)");
                        sql.Append(");");

                        command.CommandText = sql.ToString();
                        // IF NOT EXISTS makes repeated calls harmless: an existing table and its
                        // rows are left unchanged.
                        command.ExecuteNonQuery();
                    }
                }
                catch (SQLiteException) { conn.Close(); throw; }
                finally {}
            }
        }

        /// <summary>
        /// ユーザ情報検索（出力処理用）
        /// </summary>
        /// <returns></returns>
        public DataTable searchUserOutput()
        {
            // The connection is never opened here; SQLiteDataAdapter.Fill opens a closed
            // connection for the query and closes it again afterwards.
            using (var conn = new SQLiteConnection(CommonConst.CONNECT_STRING))
            {
                try
                {
                    using SQLiteCommand cmd = conn.CreateCommand();
                    DataTable dt = new DataTable();

                    StringBuilder sql = new StringBuilder();
                    // The query starts from mapping_master, so there is one row per mapping row.
                    // The LEFT JOINs keep a mapping even when its user or location row is missing,
                    // with nulls in those columns. Rows come sorted by boxes_address, then
                    // vertical and horizontal position.
                    sql.Append(@"SELECT
                             location_master.boxes_address,
                             mapping_master.vertical_position,
                             mapping_master.horizontal_position,
                             idm1,
                             idm2,
                             idm3,
                             idm4,
                             idm5,
                             idm6,
                             idm7,
                             idm8,
                             idm9,
                             idm10
                         FROM 
                            mapping_master
                         LEFT OUTER JOIN
                            user_master
                         ON
                            mapping_master.user_id = user_master.user_id
                         LEFT OUTER JOIN
                            location_master
                         ON
                            mapping_master.location_id = location_master.location_id
                         ORDER BY
                             location_master.boxes_address,
                             mapping_master.vertical_position,
                             mapping_master.horizontal_position
                         ");

                    cmd.CommandText = sql.ToString();
                    using SQLiteDataAdapter adapter = new SQLiteDataAdapter(cmd);
                    adapter.Fill(dt);

                    return dt;
                }
                catch (SQLiteException) { throw; }
                finally { }
            }
        }

        /// <summary>
        /// ユーザ対応情報検索
        /// </summary>
        /// <param name="locationId"></param>
        /// <param name="condition"></param>
        /// <returns></returns>
        public DataTable searchMappingUser(int locationId = -1, string condition = "")
        {
            // Returns the users that match as one table: mapped users come first, and after them
            // the users with no mapping row at all, united with UNION ALL.
            using (var conn = new SQLiteConnection(CommonConst.CONNECT_STRING))
            {
                try
                {
                    using SQLiteCommand cmd = conn.CreateCommand();
                    DataTable dt = new DataTable();
                    StringBuilder sql = new StringBuilder();
                    sql.Append("SELECT ");
                    sql.Append("    u.user_id, ");
                    sql.Append("    m.use_box_id, ");
                    sql.Append("    u.user_name, ");
                    sql.Append("    u.employee_no, ");
                    sql.Append("    u.idm1, ");
                    sql.Append("    u.idm2, ");
                    sql.Append("    u.idm3, ");
                    sql.Append("    u.idm4, ");
                    sql.Append("    u.idm5, ");
                    sql.Append("    u.idm6, ");
                    sql.Append("    u.idm7, ");
                    sql.Append("    u.idm8, ");
                    sql.Append("    u.idm9, ");
                    sql.Append("    u.idm10 ");
                    sql.Append("FROM ");
                    sql.Append("    user_master AS u ");
                    sql.Append("INNER JOIN ");
                    sql.Append("    mapping_master AS m ON m.user_id = u.user_id ");
                    sql.Append("WHERE ");
                    // The constant true condition lets each optional filter below start with AND,
                    // whichever filters are present.
                    sql.Append("    1 = 1 ");
                    // -1, the default, means no location filter. The filter applies only to the
                    // first, mapped part, so users with no mapping row are listed whatever
                    // locationId is.
                    if (locationId != -1)
                    {
                        sql.Append("AND m.location_id = @location_id ");
                    }
                    if (!String.IsNullOrEmpty(condition))
                    {
                        // One @condition placeholder appears twice here and again in the second
                        // SELECT, and the single parameter added further down binds all of them.
                        sql.Append(@"AND (u.employee_no LIKE @condition OR u.user_name LIKE @condition) ");
                    }
                    // Both SELECTs list the same fourteen columns in the same order, which UNION
                    // ALL requires. Mapped users are not repeated in the second part, because its
                    // WHERE keeps only users with no mapping row.
                    sql.Append("UNION ALL ");
                    sql.Append("SELECT ");
                    sql.Append("    u.user_id, ");
                    sql.Append("    m.use_box_id, ");
                    sql.Append("    u.user_name, ");
                    sql.Append("    u.employee_no, ");
                    sql.Append("    u.idm1, ");
                    sql.Append("    u.idm2, ");
                    sql.Append("    u.idm3, ");
                    sql.Append("    u.idm4, ");
                    sql.Append("    u.idm5, ");
                    sql.Append("    u.idm6, ");
                    sql.Append("    u.idm7, ");
                    sql.Append("    u.idm8, ");
                    sql.Append("    u.idm9, ");
                    sql.Append("    u.idm10 ");
                    sql.Append("FROM ");
                    sql.Append("    user_master AS u ");
                    sql.Append("LEFT JOIN ");
                    sql.Append("    mapping_master AS m ON m.user_id = u.user_id ");
                    sql.Append("WHERE ");
                    // A LEFT JOIN with m.user_id IS NULL keeps only users that have no
                    // mapping_master row; their use_box_id is null.
                    sql.Append("    m.user_id IS NULL ");
                    if (!String.IsNullOrEmpty(condition))
                    {
                        sql.Append(@"AND (u.employee_no LIKE @condition OR u.user_name LIKE @condition) ");
                    }
                    // The setting text goes into the SQL as written and sorts the whole UNION ALL
                    // result. It must name columns of the combined select, such as user_name or
                    // employee_no; otherwise the query fails with a SQLiteException.
                    if (!String.IsNullOrEmpty(Properties.Settings.Default.SortItems))
                    {
                        sql.Append("ORDER BY ");
                        sql.Append(Properties.Settings.Default.SortItems);
                    }


                    cmd.CommandText = sql.ToString();
                    if (locationId != -1)
                    {
                        cmd.Parameters.Add("location_id", DbType.Int64);
                        cmd.Parameters["location_id"].Value = locationId;
                    }
                    if (!String.IsNullOrEmpty(condition))
                    {
                        cmd.Parameters.Add("condition", DbType.String);
                        // Wrapping the text in % makes LIKE match anywhere in the value: "12"
                        // becomes "%12%" and finds employee number "A1203" as well as a name
                        // containing "12".
                        cmd.Parameters["condition"].Value = "%" + condition + "%";
                    }
                    using SQLiteDataAdapter adapter = new SQLiteDataAdapter(cmd);
                    adapter.Fill(dt);

                    return dt;
                }
                catch (SQLiteException) { throw; }
                finally { }

            }
        }

        /// <summary>
        /// ユーザー情報検索（ID）
        /// </summary>
        /// <param name="userId"></param>
        /// <returns></returns>
        public DataTable searchUserById(int userId)
        {
            // user_id is the primary key, so the result has one row for an existing id and no rows
            // otherwise.
            using (var conn = new SQLiteConnection(CommonConst.CONNECT_STRING))
            {
                try
                {
                    using SQLiteCommand command = conn.CreateCommand();
                    // SELECT * returns every user_master column: user_id, user_name, employee_no
                    // and idm1 to idm10.
                    command.CommandText = @"SELECT * FROM user_master WHERE user_id = @user_id";
                    command.Parameters.Add("user_id", DbType.Int64);
                    command.Parameters["user_id"].Value = userId;

                    using SQLiteDataAdapter adapter = new SQLiteDataAdapter(command);
                    DataTable dt = new DataTable();
                    adapter.Fill(dt);
                    return dt;
                }
                catch (SQLiteException) { throw; }
                finally { }
            }
        }

        /// <summary>
        /// ユーザー情報検索（社員番号）
        /// </summary>
        /// <param name="employeeNo"></param>
        /// <returns></returns>
        public DataTable searchUserByEmployeeNo(string employeeNo, string boxesAddress)
        {
            // Passes a connection that is not open to the overload below. It relies on the adapter
            // opening and closing it, because that overload runs only a query through Fill.
            using (var conn = new SQLiteConnection(CommonConst.CONNECT_STRING))
            {
                try
                {
                    return searchUserByEmployeeNo(employeeNo, boxesAddress, conn);
                }
                catch (SQLiteException) { throw; }
                finally { }
            }
        }

        /// <summary>
        /// ユーザー情報検索（社員番号）
        /// </summary>
        /// <param name="employeeNo"></param>
        /// <returns></returns>
        public DataTable searchUserByEmployeeNo(string employeeNo, string boxesAddress, SQLiteConnection con)
        {
            // Works on the caller's connection, which may already be open and in a transaction.
            // Only user_master columns are returned, but the two LEFT JOINs can return one row for
            // each mapping of the user.
            try
            {
                using(SQLiteCommand cmd = con.CreateCommand())
                {
                    StringBuilder sql = new StringBuilder();
                    sql.Append(@"SELECT ");
                    sql.Append(@"    u.* ");
                    sql.Append(@"FROM ");
                    sql.Append(@"    user_master AS u ");
                    sql.Append(@"LEFT JOIN ");
                    sql.Append(@"    mapping_master AS m ON u.user_id = m.user_id ");
                    sql.Append(@"LEFT JOIN ");
                    sql.Append(@"    location_master AS l ON m.location_id = l.location_id ");
                    sql.Append(@"WHERE ");
                    sql.Append(@"    u.employee_no = @employee_no ");
                    // With a boxes_address, only users whose mapping points at a location with
                    // that address match. For example, employee "E01" mapped to a location at
                    // address "B-1" is found with "B-1" and not with "B-2".
                    if (!String.IsNullOrEmpty(boxesAddress))
                    {
                        sql.Append(@"AND l.boxes_address = @boxes_address ");
                    }
                    else
                    {
                        // With no address, only rows whose location_id is null match: users with
                        // no mapping row, or with a mapping that has no location_id.
                        sql.Append(@"AND m.location_id IS NULL ");
                    }
                    cmd.CommandText = sql.ToString();

                    cmd.Parameters.Add("employee_no", DbType.String);
                    cmd.Parameters["employee_no"].Value = employeeNo;
                    if (!String.IsNullOrEmpty(boxesAddress))
                    {
                        cmd.Parameters.Add("boxes_address", DbType.String);
                        cmd.Parameters["boxes_address"].Value = boxesAddress;
                    }

                    using SQLiteDataAdapter adapter = new SQLiteDataAdapter(cmd);
                    DataTable dt = new DataTable();
                    adapter.Fill(dt);
                    return dt;

                }
            }
            catch (SQLiteException) { throw; }
            finally { }
        }

        /// <summary>
        /// ユーザー情報更新
        /// </summary>
        /// <param name="idm"></param>
        /// <param name="userId"></param>
        /// <param name="idmColumnNum"></param>
        /// <returns></returns>
        public bool editUser(int userId, string idm, int idmColumnNum)
        {
            // Writes one idm value, selected by idmColumnNum, into one user row and leaves the
            // other columns unchanged.
            using (var conn = new SQLiteConnection(CommonConst.CONNECT_STRING))
            {
                conn.Open();
                using (var tran = conn.BeginTransaction())
                {
                    try
                    {
                        // Slot 0 is a placeholder, so the valid range of idmColumnNum is 1 to 10
                        // and the number can index the array directly. For example, 3 selects "
                        // Idm3 = @Idm3 ", and the parameter name built below is "Idm3".
                        string[] setParameter = {"-",
                                                 " Idm1 = @Idm1 ",
                                                 " Idm2 = @Idm2 ",
                                                 " Idm3 = @Idm3 ",
                                                 " Idm4 = @Idm4 ",
                                                 " Idm5 = @Idm5 ",
                                                 " Idm6 = @Idm6 ",
                                                 " Idm7 = @Idm7 ",
                                                 " Idm8 = @Idm8 ",
                                                 " Idm9 = @Idm9 ",
                                                 " Idm10 = @Idm10 "};
                        using SQLiteCommand cmd = conn.CreateCommand();
                        // Only the fragment taken from the fixed array becomes part of the SQL;
                        // the idm value and the user id are bound as parameters.
                        cmd.CommandText = @"UPDATE " +
                                             " user_master" +
                                             " SET " +
                                             setParameter[idmColumnNum] +
                                             " WHERE " +
                                             " user_id = @user_id";
                        // The parameter name must match the placeholder in the selected fragment.
                        // Both are built from the same idmColumnNum, so they stay in step.
                        cmd.Parameters.Add("Idm" + idmColumnNum, DbType.String);
                        cmd.Parameters.Add("user_id", DbType.Int64);
                        cmd.Parameters["Idm" + idmColumnNum].Value = idm;
                        cmd.Parameters["user_id"].Value = userId;
                        cmd.ExecuteNonQuery();
                        // Returns true once the update is committed, even when no row has that
                        // user_id, because the row count from ExecuteNonQuery is not checked. On a
                        // SQLiteException the exception leaves the using block before Commit, and
                        // the transaction is disposed without being committed.
                        tran.Commit();
                        return true;
                    }
                    catch (SQLiteException) { throw; }
                    finally { }

                }
            }
        }

        /// <summary>
        /// ユーザー情報更新
        /// </summary>
        /// <param name="userData"></param>
        /// <returns></returns>
        public bool editUserData(string[] userData)
        {
            // Runs the three-argument overload with no UserMapItem list, so all ten idm columns
            // are overwritten, inside its own connection and transaction.
            try
            {
                using (var conn = new SQLiteConnection(CommonConst.CONNECT_STRING))
                {
                    conn.Open();
                    using (var tran = conn.BeginTransaction())
                    {
                        // The overload needs an open connection, which is why conn.Open comes
                        // first, and it runs inside tran, so Commit makes the update permanent.
                        editUserData(userData, conn);
                        tran.Commit();
                        conn.Close();
                        return true;
                    }
                }
            }
            catch (SQLiteException) { throw; }
            finally { }
        }

        /// <summary>
        /// ユーザー情報更新
        /// </summary>
        /// <param name="userData"></param>
        /// <returns></returns>
        public bool editUserData(string[] userData, SQLiteConnection con, List<UserMapItem> userMapItems = null)
        {
            // Updates one user row on the caller's open connection, within the caller's
            // transaction if it has one. The user_id, name and employee number come from userData
            // at the Const.UserInfoIndex positions. Without userMapItems, every idm column is
            // overwritten from userData. With a list, only the mapped idm columns change and all
            // the others keep their stored values.
            try
            {
                using (SQLiteCommand cmd = con.CreateCommand())
                {
                    StringBuilder sql = new StringBuilder();
                    sql.Append(@"UPDATE ");
                    sql.Append(@"    user_master ");
                    sql.Append(@"SET ");
                    sql.Append(@"    user_name = @user_name ");
                    sql.Append(@"    ,employee_no = @employee_no ");
                    // The clause order matters: user_name comes first without a comma, and each
                    // later clause starts with a comma, so the SET list stays valid whichever
                    // clauses are added.
                    if(userMapItems == null)
                    {
                        sql.Append(@"    ,idm1 = @idm1 ");
                        sql.Append(@"    ,idm2 = @idm2 ");
                        sql.Append(@"    ,idm3 = @idm3 ");
                        sql.Append(@"    ,idm4 = @idm4 ");
                        sql.Append(@"    ,idm5 = @idm5 ");
                        sql.Append(@"    ,idm6 = @idm6 ");
                        sql.Append(@"    ,idm7 = @idm7 ");
                        sql.Append(@"    ,idm8 = @idm8 ");
                        sql.Append(@"    ,idm9 = @idm9 ");
                        sql.Append(@"    ,idm10 = @idm10 ");
                        // Adds and fills the ten idm parameters that the clauses above refer to.
                        // The command is changed in place.
                        generateIdmParameter(cmd, userData);

                    }
                    else
                    {
                        // Each list item can add one SET clause. If no item qualifies, the
                        // statement still updates user_name and employee_no.
                        foreach (UserMapItem item in userMapItems)
                        {
                            // Skips items whose UserInfoIndex lies outside IDm1 to IDm10; name and
                            // employee number are handled separately below.
                            if (!(item.UserInfoIndex < (int)Const.UserInfoIndex.IDm1 || item.UserInfoIndex > (int)Const.UserInfoIndex.IDm10))
                            {
                                // An ImportFileIndex of -1 means the item has nothing mapped to
                                // it, so that idm column is left unchanged.
                                if (item.ImportFileIndex != -1)
                                {
                                    // item.Value serves as both the column name and the parameter
                                    // name, so it must be a user_master column name such as idm4.
                                    // The value comes from userData at the item's UserInfoIndex.
                                    sql.Append(@"    ," + item.Value + " = @" + item.Value + " ");
                                    cmd.Parameters.Add(item.Value, DbType.String);
                                    cmd.Parameters[item.Value].Value = userData[item.UserInfoIndex];
                                }
                            }
                        }
                    }
                    sql.Append("WHERE ");
                    sql.Append("    user_id = @user_id");

                    cmd.CommandText = sql.ToString();
                    cmd.Parameters.Add("user_id", DbType.Int64);
                    cmd.Parameters.Add("user_name", DbType.String);
                    cmd.Parameters.Add("employee_no", DbType.String);
                    // userData holds strings, so the user id goes in as text bound to an Int64
                    // parameter. Its position in userData is set by Const.UserInfoIndex.UserId.
                    cmd.Parameters["user_id"].Value = userData[(int)Const.UserInfoIndex.UserId];
                    cmd.Parameters["user_name"].Value = userData[(int)Const.UserInfoIndex.Name];
                    cmd.Parameters["employee_no"].Value = userData[(int)Const.UserInfoIndex.EmployeeNo];
                    // Needs an open connection; unlike the query methods, which go through the
                    // adapter, ExecuteNonQuery does not open the connection itself.
                    cmd.ExecuteNonQuery();

                    return true;
                }
            }
            catch (SQLiteException) { throw; }
            finally { }
        }

        /// <summary>
        /// SQLパラメータ作成
        /// </summary>
        /// <param name="cmd"></param>
        /// <param name="user"></param>
        /// <returns></returns>
        private SQLiteCommand generateIdmParameter(SQLiteCommand cmd, string[] user)
        {
            // Adds and fills the idm1 to idm10 parameters for the ten idm clauses of editUserData,
            // taking each value from the user array at its Const.UserInfoIndex position.
            cmd.Parameters.Add("idm1", DbType.String);
            cmd.Parameters.Add("idm2", DbType.String);
            cmd.Parameters.Add("idm3", DbType.String);
            cmd.Parameters.Add("idm4", DbType.String);
            cmd.Parameters.Add("idm5", DbType.String);
            cmd.Parameters.Add("idm6", DbType.String);
            cmd.Parameters.Add("idm7", DbType.String);
            cmd.Parameters.Add("idm8", DbType.String);
            cmd.Parameters.Add("idm9", DbType.String);
            cmd.Parameters.Add("idm10", DbType.String);
            cmd.Parameters["idm1"].Value = user[(int)Const.UserInfoIndex.IDm1];
            cmd.Parameters["idm2"].Value = user[(int)Const.UserInfoIndex.IDm2];
            cmd.Parameters["idm3"].Value = user[(int)Const.UserInfoIndex.IDm3];
            cmd.Parameters["idm4"].Value = user[(int)Const.UserInfoIndex.IDm4];
            cmd.Parameters["idm5"].Value = user[(int)Const.UserInfoIndex.IDm5];
            cmd.Parameters["idm6"].Value = user[(int)Const.UserInfoIndex.IDm6];
            cmd.Parameters["idm7"].Value = user[(int)Const.UserInfoIndex.IDm7];
            cmd.Parameters["idm8"].Value = user[(int)Const.UserInfoIndex.IDm8];
            cmd.Parameters["idm9"].Value = user[(int)Const.UserInfoIndex.IDm9];
            cmd.Parameters["idm10"].Value = user[(int)Const.UserInfoIndex.IDm10];

            return cmd;
        }

        /// <summary>
        /// ユーザー登録
        /// </summary>
        /// <param name="createUserData"></param>
        /// <returns></returns>
        public bool createUser(string[] createUserData)
        {
            // Inserts one user in its own connection and transaction and rolls back if SQLite
            // reports an error. Callers that need several inserts in one transaction use the
            // overload taking a connection.
            using (var conn = new SQLiteConnection(CommonConst.CONNECT_STRING))
            {
                conn.Open();
                using (var tran = conn.BeginTransaction())
                {
                    try
                    {
                        // Runs on this open connection, so the insert belongs to tran and becomes
                        // permanent only at Commit.
                        createUser(createUserData, conn);
                        tran.Commit();
                        conn.Close();
                        return true;
                    }
                    catch (SQLiteException) { tran.Rollback(); throw; }
                    finally { }
                }
            }
        }

        /// <summary>
        /// ユーザー登録
        /// </summary>
        /// <param name="createUserData"></param>
        /// <param name="con"></param>
        /// <returns></returns>
        public bool createUser(string[] createUserData, SQLiteConnection con)
        {
            // Inserts a row on the caller's open connection. user_id is left out, so AUTOINCREMENT
            // assigns the next id: if sqlite_sequence holds 41 for user_master, the new row gets
            // 42 and seq becomes 42.
            try 
            {
                using (SQLiteCommand cmd = con.CreateCommand())
                {
                    //パラメータを含むINSERT INTOコマンドを作成
                    cmd.CommandText = "INSERT INTO user_master (user_name, employee_no, idm1, idm2, idm3, idm4, idm5, idm6, idm7, idm8, idm9, idm10) " +
                                            "VALUES (@user_name, @employee_no, @idm1, @idm2, @idm3, @idm4, @idm5, @idm6, @idm7, @idm8, @idm9, @idm10)";
                    // Every column in the VALUES list gets a parameter, and each value is read
                    // from createUserData at its Const.UserInfoIndex position. A null array entry
                    // is sent as a null parameter value.
                    cmd.Parameters.Add("user_name", DbType.String);
                    cmd.Parameters.Add("employee_no", DbType.String);
                    cmd.Parameters.Add("idm1", DbType.String);
                    cmd.Parameters.Add("idm2", DbType.String);
                    cmd.Parameters.Add("idm3", DbType.String);
                    cmd.Parameters.Add("idm4", DbType.String);
                    cmd.Parameters.Add("idm5", DbType.String);
                    cmd.Parameters.Add("idm6", DbType.String);
                    cmd.Parameters.Add("idm7", DbType.String);
                    cmd.Parameters.Add("idm8", DbType.String);
                    cmd.Parameters.Add("idm9", DbType.String);
                    cmd.Parameters.Add("idm10", DbType.String);
                    cmd.Parameters["user_name"].Value = createUserData[(int)Const.UserInfoIndex.Name];
                    cmd.Parameters["employee_no"].Value = createUserData[(int)Const.UserInfoIndex.EmployeeNo];
                    cmd.Parameters["idm1"].Value = createUserData[(int)Const.UserInfoIndex.IDm1];
                    cmd.Parameters["idm2"].Value = createUserData[(int)Const.UserInfoIndex.IDm2];
                    cmd.Parameters["idm3"].Value = createUserData[(int)Const.UserInfoIndex.IDm3];
                    cmd.Parameters["idm4"].Value = createUserData[(int)Const.UserInfoIndex.IDm4];
                    cmd.Parameters["idm5"].Value = createUserData[(int)Const.UserInfoIndex.IDm5];
                    cmd.Parameters["idm6"].Value = createUserData[(int)Const.UserInfoIndex.IDm6];
                    cmd.Parameters["idm7"].Value = createUserData[(int)Const.UserInfoIndex.IDm7];
                    cmd.Parameters["idm8"].Value = createUserData[(int)Const.UserInfoIndex.IDm8];
                    cmd.Parameters["idm9"].Value = createUserData[(int)Const.UserInfoIndex.IDm9];
                    cmd.Parameters["idm10"].Value = createUserData[(int)Const.UserInfoIndex.IDm10];
                    cmd.ExecuteNonQuery();
                    // Returns true after the insert runs; failures surface only as the rethrown
                    // SQLiteException.
                    return true;
                }
            }
            catch (SQLiteException) { throw; }
            finally { }
        }

        /// <summary>
        /// ユーザー登録削除
        /// </summary>
        /// <param name="userId"></param>
        /// <returns></returns>
        public bool deleteUser(int userId)
        {
            // Deletes one user in its own transaction. This statement touches only user_master.
            try
            {
                using (var conn = new SQLiteConnection(CommonConst.CONNECT_STRING))
                {
                    conn.Open();
                    using (var tran = conn.BeginTransaction())
                    {
                        using SQLiteCommand cmd = conn.CreateCommand();
                        cmd.CommandText = @"DELETE FROM user_master WHERE user_id = @user_id";
                        cmd.Parameters.Add("user_id", DbType.Int64);
                        cmd.Parameters["user_id"].Value = userId;
                        cmd.ExecuteNonQuery();
                        tran.Commit();
                        conn.Close();
                        // Returns true even when no row had that user_id, because the affected row
                        // count is not checked.
                        return true;
                    }
                }
            }
            catch (SQLiteException) { throw; }
            finally { }

        }

        /// <summary>
        /// ユーザー情報全件削除
        /// </summary>
        /// <param name="con"></param>
        /// <returns></returns>
        public bool deleteAllUser(SQLiteConnection con)
        {
            // Empties user_master on the caller's open connection. The method has no transaction
            // of its own, so a transaction the caller opened can still roll the delete back.
            try
            {
                using (SQLiteCommand cmd = con.CreateCommand())
                {
                    // DELETE without WHERE does not reset sqlite_sequence, so users inserted
                    // afterwards get ids above the highest id issued before.
                    cmd.CommandText = @"DELETE FROM user_master";
                    cmd.ExecuteNonQuery();
                    return true;
                }
            }
            catch (SQLiteException) { throw; }
            finally { }

        }

        /// <summary>
        /// 最終連番取得
        /// </summary>
        /// <returns></returns>
        public DataTable GetLastSeq()
        {
            // Opens the connection explicitly and passes it to the overload; the using block
            // closes it once the result is returned.
            try 
            {
                using (var conn = new SQLiteConnection(CommonConst.CONNECT_STRING))
                {
                    conn.Open();
                    return GetLastSeq(conn);
                }
            
            }
            catch (SQLiteException) { throw; }
            finally {}
        }

        /// <summary>
        /// 最終連番取得
        /// </summary>
        /// <param name="con"></param>
        /// <returns></returns>
        public DataTable GetLastSeq(SQLiteConnection con)
        {
            try
            {
                using (SQLiteCommand cmd = con.CreateCommand())
                {
                    DataTable dt = new DataTable();
                    // Returns one row with the column seq, the highest user_id ever issued, or no
                    // rows if nothing has been inserted into user_master yet, because SQLite adds
                    // the table's sqlite_sequence row on its first insert.
                    cmd.CommandText = @"SELECT seq FROM sqlite_sequence WHERE name = 'user_master'";
                    using SQLiteDataAdapter sda = new SQLiteDataAdapter(cmd);
                    sda.Fill(dt);
                    return dt;
                }
            }
            catch (SQLiteException) { throw; }
            finally { }
        }

        /// <summary>
        /// 全件ユーザ情報検索
        /// </summary>
        /// <returns></returns>
        public DataTable GetAllUser()
        {
            // Lists every user with the address and use_box_id of each of their mappings, for all
            // locations.
            using (var conn = new SQLiteConnection(CommonConst.CONNECT_STRING))
            {
                using (SQLiteCommand cmd = conn.CreateCommand())
                {
                    try
                    {
                        DataTable dt = new DataTable();
                        StringBuilder sql = new StringBuilder();
                        sql.Append("SELECT ");
                        sql.Append("    l.boxes_address, ");
                        sql.Append("    m.use_box_id, ");
                        sql.Append("    u.employee_no, ");
                        sql.Append("    u.user_name, ");
                        sql.Append("    u.idm1, ");
                        sql.Append("    u.idm2, ");
                        sql.Append("    u.idm3, ");
                        sql.Append("    u.idm4, ");
                        sql.Append("    u.idm5, ");
                        sql.Append("    u.idm6, ");
                        sql.Append("    u.idm7, ");
                        sql.Append("    u.idm8, ");
                        sql.Append("    u.idm9, ");
                        sql.Append("    u.idm10 ");
                        sql.Append("FROM ");
                        sql.Append("    user_master AS u ");
                        // The LEFT JOINs keep users with no mapping, who appear with null
                        // boxes_address and use_box_id. A user with several mapping rows appears
                        // once per mapping.
                        sql.Append("LEFT JOIN ");
                        sql.Append("    mapping_master AS m ON u.user_id = m.user_id ");
                        sql.Append("LEFT JOIN ");
                        sql.Append("    location_master AS l ON m.location_id = l.location_id ");
                        // SQLite sorts nulls first in ascending order, so unmapped users come
                        // before mapped ones, ordered by employee number among themselves.
                        sql.Append("ORDER BY ");
                        sql.Append("    l.boxes_address, ");
                        sql.Append("    m.use_box_id, ");
                        sql.Append("    u.employee_no ");

                        cmd.CommandText = sql.ToString();
                        using SQLiteDataAdapter sda = new SQLiteDataAdapter(cmd);
                        sda.Fill(dt);
                        return dt;
                    }
                    catch (SQLiteException) { throw; }
                    finally { }
                }
            }
        }

        /// <summary>
        /// 重複社員番号検索
        /// </summary>
        /// <param name="employeeNo"></param>
        /// <returns></returns>
        public DataTable searchDuplicateEmployeeNo(string employeeNo, int locationId)
        {
            // Passes a connection that is not open; the overload queries only through Fill, which
            // opens and closes it.
            using (var conn = new SQLiteConnection(CommonConst.CONNECT_STRING))
            {
                try
                {
                    return searchDuplicateEmployeeNo(employeeNo, locationId, conn);
                }
                catch (SQLiteException) { throw; }
                finally { }
            }
        }

        /// <summary>
        /// 重複社員番号検索
        /// </summary>
        /// <param name="employeeNo"></param>
        /// <returns></returns>
        public DataTable searchDuplicateEmployeeNo(string employeeNo, int locationId, SQLiteConnection con)
        {
            // Looks for rows with the same employee_no outside the given location. A non-empty
            // result means the number is already used elsewhere. Because of the LEFT JOIN, a user
            // can appear once per mapping.
            try
            {
                using (SQLiteCommand cmd = con.CreateCommand())
                {
                    StringBuilder sql = new StringBuilder();
                    sql.Append(@"SELECT ");
                    sql.Append(@"    u.* ");
                    sql.Append(@"FROM ");
                    sql.Append(@"    user_master AS u ");
                    sql.Append(@"LEFT JOIN ");
                    sql.Append(@"    mapping_master AS m ON u.user_id = m.user_id ");
                    sql.Append(@"WHERE ");
                    sql.Append(@"    u.employee_no = @employee_no ");
                    // With a location, rows match if the user is mapped to another location or has
                    // no location. For example, "E01" mapped only at location 2 gives no row for
                    // locationId 2 but one row for locationId 5.
                    if (locationId != -1)
                    {
                        sql.Append(@"AND ((m.location_id <> @location_id) OR (m.location_id IS NULL)) ");
                    }
                    else 
                    {
                        // With -1, only users mapped to some location count as duplicates, and
                        // users with no location are ignored.
                        sql.Append(@"AND m.location_id IS NOT NULL ");
                    }
                    
                    cmd.CommandText = sql.ToString();

                    cmd.Parameters.Add("employee_no", DbType.String);
                    cmd.Parameters["employee_no"].Value = employeeNo;
                    // Adds the location parameter only when the SQL above contains @location_id,
                    // which happens under the same condition.
                    if (locationId != -1)
                    {
                        cmd.Parameters.Add("location_id", DbType.String);
                        cmd.Parameters["location_id"].Value = locationId;
                    }
                    using SQLiteDataAdapter adapter = new SQLiteDataAdapter(cmd);
                    DataTable dt = new DataTable();
                    adapter.Fill(dt);
                    return dt;

                }
            }
            catch (SQLiteException) { throw; }
            finally { }
        }
    }


}
