/*
 * Stores management user credentials (a login ID, a hash string and a salt byte array) in a SQLite
 * table whose rows get an auto-incremented ID. Each method opens its own connection from
 * CommonConst.CONNECT_STRING and disposes it before returning, so calls share no connection or
 * transaction state. CreateTable must have run before the insert, update or search methods can
 * find the table. Writes run in a transaction that is committed only after the statement succeeds.
 * A SQLiteException is rethrown rather than turned into false, so the bool results are only ever
 * true.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Text;
using System.Data.SQLite;

namespace PrivateBoxManagementSystem
{
    class ManagementUserMasterDAO
    {
        /// <summary>
        /// Uses IF NOT EXISTS, so calling this on every start leaves an existing table and its rows
        /// untouched.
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
                        sb.Append($"    {CommonConst.MANAGEMENT_USER_TABLE_NAME} ");
                        sb.Append("( ");
                        sb.Append($"    {CommonConst.MANAGEMENT_USER_ID} integer,");
                        sb.Append($"    {CommonConst.LOGIN_ID} text,");
                        sb.Append($"    {CommonConst.HASH} text,");
                        sb.Append($"    {CommonConst.SALT} bytes[],");
                        // With AUTOINCREMENT, SQLite assigns the id and never hands out an id that
                        // an earlier row used. This is why the insert lists no id column.
                        sb.Append($"    PRIMARY KEY({CommonConst.MANAGEMENT_USER_ID} AUTOINCREMENT)");
                        sb.Append(");");
                        cmd.CommandText = sb.ToString();
                        cmd.ExecuteNonQuery();
                    }
                }
                catch (SQLiteException)
                {
                    // Closes the connection and then rethrows with a bare throw, so the caller
                    // receives the original exception and stack trace.
                    con.Close();
                    throw;
                }
            }
        }

        /// <summary>
        /// Adds one user row and lets the table generate its id. It returns true after the commit;
        /// any failure propagates as an exception instead.
        /// </summary>
        public bool InsertManagementUser(string loginId, string hash, byte[] salt)
        {
            using (SQLiteConnection conn = new SQLiteConnection(CommonConst.CONNECT_STRING))
            {
                conn.Open();
                using (SQLiteTransaction transaction = conn.BeginTransaction())
                {
                    try
                    {
                        using SQLiteCommand cmd = conn.CreateCommand();
                        // The values are bound as parameters rather than formatted into the SQL,
                        // so the login ID text is never parsed as part of the statement.
                        cmd.CommandText = $@"INSERT INTO {CommonConst.MANAGEMENT_USER_TABLE_NAME} ({CommonConst.LOGIN_ID}, {CommonConst.HASH}, {CommonConst.SALT}) VALUES (@login_id, @hash, @salt)";
                        cmd.Parameters.Add($"{CommonConst.LOGIN_ID}", DbType.String);
                        cmd.Parameters.Add($"{CommonConst.HASH}", DbType.String);
                        cmd.Parameters.Add($"{CommonConst.SALT}", DbType.Binary);
                        cmd.Parameters[$"{CommonConst.LOGIN_ID}"].Value = loginId;
                        cmd.Parameters[$"{CommonConst.HASH}"].Value = hash;
                        cmd.Parameters[$"{CommonConst.SALT}"].Value = salt;
                        cmd.ExecuteNonQuery();
                        // Commit runs only after ExecuteNonQuery succeeds. If the statement
                        // throws, the transaction is disposed without a commit and the insert is
                        // discarded.
                        transaction.Commit();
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
        /// Returns every row, including the hash and salt columns. An empty table gives a DataTable
        /// with zero rows, not null.
        /// </summary>
        public DataTable searchManagementUser()
        {
            using (SQLiteConnection conn = new SQLiteConnection(CommonConst.CONNECT_STRING))
            {
                try
                {
                    var cmd = conn.CreateCommand();
                    var selectTable = new DataTable();
                    string selectQuery = $"SELECT * FROM {CommonConst.MANAGEMENT_USER_TABLE_NAME}";

                    using SQLiteDataAdapter adapter = new SQLiteDataAdapter(selectQuery, conn);
                    // The connection is never opened here. Fill opens a closed connection itself
                    // and closes it again when it is done.
                    adapter.Fill(selectTable);

                    return selectTable;
                }
                catch (SQLiteException)
                {
                    conn.Close();
                    throw;
                }
            }
        }

        /// <summary>
        /// Replaces the hash and salt of the row with the matching id and leaves the login ID
        /// unchanged. An unknown id changes zero rows and still returns true.
        /// </summary>
        public bool updateManagementUser(int managementUserId, string hash, byte[] salt)
        {
            using (SQLiteConnection conn = new SQLiteConnection(CommonConst.CONNECT_STRING))
            {
                conn.Open();
                using (SQLiteTransaction transaction = conn.BeginTransaction())
                {
                    try
                    {
                        using SQLiteCommand cmd = conn.CreateCommand();
                        cmd.CommandText = $@"UPDATE {CommonConst.MANAGEMENT_USER_TABLE_NAME} SET {CommonConst.HASH} = @hash, {CommonConst.SALT} = @salt WHERE {CommonConst.MANAGEMENT_USER_ID} = @management_user_id";
                        cmd.Parameters.Add($"{CommonConst.MANAGEMENT_USER_ID}", DbType.Int32);
                        cmd.Parameters.Add($"{CommonConst.HASH}", DbType.String);
                        cmd.Parameters.Add($"{CommonConst.SALT}", DbType.Binary);
                        cmd.Parameters[$"{CommonConst.MANAGEMENT_USER_ID}"].Value = managementUserId;
                        cmd.Parameters[$"{CommonConst.HASH}"].Value = hash;
                        cmd.Parameters[$"{CommonConst.SALT}"].Value = salt;
                        cmd.ExecuteNonQuery();
                        transaction.Commit();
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
        /// 管理ユーザ情報検索
        /// </summary>
        public DataTable searchManagementUserById(int managementUserId)
        {
            using (SQLiteConnection conn = new SQLiteConnection(CommonConst.CONNECT_STRING))
            {
                try 
                {
                    using SQLiteCommand cmd = conn.CreateCommand();
                    DataTable selectTable = new DataTable();
                    cmd.CommandText = $"SELECT * FROM {CommonConst.MANAGEMENT_USER_TABLE_NAME} WHERE {CommonConst.MANAGEMENT_USER_ID} = @management_user_id";
                    // The int id is bound as Int64, which is the width SQLite uses for integer
                    // columns.
                    cmd.Parameters.Add($"{CommonConst.MANAGEMENT_USER_ID}", DbType.Int64);
                    cmd.Parameters[$"{CommonConst.MANAGEMENT_USER_ID}"].Value = managementUserId;

                    using SQLiteDataAdapter adapter = new SQLiteDataAdapter(cmd);
                    adapter.Fill(selectTable);

                    // The id is the primary key, so this holds zero or one row. Zero rows means
                    // there is no user with that id.
                    return selectTable;
                }
                catch (SQLiteException)
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// 管理ユーザ情報検索
        /// </summary>
        public DataTable searchManagementUserByLoginId(string loginId)
        {
            using (SQLiteConnection conn = new SQLiteConnection(CommonConst.CONNECT_STRING))
            {
                try {
                    using SQLiteCommand cmd = conn.CreateCommand();
                    DataTable selectTable = new DataTable();
                    // CreateTable puts no UNIQUE constraint on the login ID column. A lookup can
                    // therefore return zero, one or several rows, and callers must handle each
                    // case.
                    cmd.CommandText = $"SELECT * FROM {CommonConst.MANAGEMENT_USER_TABLE_NAME} WHERE {CommonConst.LOGIN_ID} = @login_id";
                    cmd.Parameters.Add($"{CommonConst.LOGIN_ID}", DbType.String);
                    cmd.Parameters[$"{CommonConst.LOGIN_ID}"].Value = loginId;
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
    }
}
