/*
 * Reads and writes the location_master SQLite table, which holds each storage location's name, box
 * height, box width and an address string. CreateTable creates the table if it is missing, using
 * its own connection. Every other method shares the single field connection: it opens it on entry
 * and closes it before returning, or before rethrowing a SQLiteException. Queries fill and return
 * a DataTable. Insert, update and delete each run one parameterized statement inside a transaction
 * and return true once it commits, so calls on one instance must run one at a time.
 */
using System;
using System.Text;
using System.Data;
using System.Data.SQLite;

namespace PrivateBoxManagementSystem
{
    class LocationMasterDAO
    {
        /// <summary>
        /// Shared by every method except CreateTable and the two-argument address lookup. Each
        /// method expects it closed on entry and leaves it closed, so one instance can serve
        /// successive calls.
        /// </summary>
        private SQLiteConnection con = new SQLiteConnection(CommonConst.CONNECT_STRING);

        /// <summary>
        /// 置き場所テーブルの作成
        /// </summary>
        public void CreateTable()
        {
                // Opens a separate connection in a using block instead of the shared field, so
                // this connection is disposed even when the statement fails.
                using (SQLiteConnection con = new SQLiteConnection(CommonConst.CONNECT_STRING))
                {

                    try
                    {
                        con.Open();
                        using (SQLiteCommand command = con.CreateCommand())
                        {
                            StringBuilder sb = new StringBuilder();//文字列を効率的に操作するクラス
                            // IF NOT EXISTS makes the call harmless to repeat, for example at
                            // every start, and leaves an existing table and its rows untouched.
                            sb.Append("CREATE TABLE IF NOT EXISTS ");
                            sb.Append("    location_master ");
                            sb.Append("( ");
                            sb.Append("    location_id integer,");
                            sb.Append("    location_name text,");
                            sb.Append("    box_height integer,");
                            sb.Append("    box_width integer,");
                            sb.Append("    boxes_address text,");
                            // AUTOINCREMENT makes SQLite assign location_id on insert and never
                            // reuse the id of a deleted row. This is why createLocation leaves the
                            // column out of its INSERT.
                            sb.Append("    PRIMARY KEY(location_id AUTOINCREMENT)");//主キー

                            sb.Append(");");

                            command.CommandText = sb.ToString();//目的のSQLクエリを文字列から生成
                            command.ExecuteNonQuery();//結果セットを返さないクエリ（INSET,UPDATE,DELETE,CREATE TABLE,DROP TABLE）を実行
                        }
                    }
                    catch (SQLiteException)
                    {
                        // Closes explicitly before rethrowing so the caller sees the original
                        // SQLiteException; the using block would dispose the connection anyway.
                        con.Close();
                        throw;
                    }

                }
        }

        /// <summary>
        /// locationテーブルからデータを取ります
        /// </summary>
        public DataTable searchLocationData()
        {
            try
            {
                con.Open();

                con.CreateCommand();

                DataTable locationList = new DataTable();
                using SQLiteDataAdapter adapter = new SQLiteDataAdapter("SELECT * FROM location_master", con);
                // SELECT * returns every location with columns in table order: location_id,
                // location_name, box_height, box_width, boxes_address. An empty table yields zero
                // rows, not an error.
                adapter.Fill(locationList);

                con.Close();

                return locationList;
            }
            catch (SQLiteException)
            {
                con.Close();
                throw;
            }
        }

        /// <summary>
        /// 指定したlocationテーブルの行を取ります
        /// </summary>
        public DataTable searchLocationByLocationId(int locationId)
        {
            try
            {
                con.Open();

                using SQLiteCommand command = con.CreateCommand();

                DataTable location = new DataTable();

                command.CommandText = "SELECT * FROM location_master WHERE location_id = @location_id";
                // Declared as Int64 because SQLite stores integers as 64-bit, so the int id widens
                // without loss. Binding the value as a parameter keeps it out of the SQL text.
                command.Parameters.Add("location_id", System.Data.DbType.Int64);
                command.Parameters["location_id"].Value = locationId;

                using SQLiteDataAdapter adapter = new SQLiteDataAdapter(command);
                // Returns at most one row, because location_id is the primary key. An unknown id
                // gives an empty table, which callers must check before reading row 0.
                adapter.Fill(location);

                con.Close();

                return location;
            }
            catch (SQLiteException)
            {
                con.Close();
                throw;
            }
        }
        /// <summary>
        /// 指定したlocationテーブルのアドレスの行を取ります
        /// </summary>
        public DataTable searchLocationByBoxesAddress(string boxesAddress)
        {
            try
            {
                con.Open();
                // Opens the shared connection and delegates to the overload that takes a
                // connection. That overload neither opens nor closes it, so the close stays here.
                DataTable location = searchLocationByBoxesAddress(boxesAddress, con);
                con.Close();
                return location;
            }
            catch (SQLiteException)
            {
                con.Close();
                throw;
            }
        }
        /// <summary>
        /// 指定したlocationテーブルのアドレスの行を取ります
        /// </summary>
        public DataTable searchLocationByBoxesAddress(string boxesAddress, SQLiteConnection con)
        {
            // The caller owns the connection: it must already be open, and it stays open
            // afterwards. This lets a caller run the lookup between its own Open and Close.
            try
            {
                using (SQLiteCommand command = con.CreateCommand())
                {
                    DataTable location = new DataTable();

                    command.CommandText = "SELECT * FROM location_master WHERE boxes_address = @boxes_address";
                    command.Parameters.Add("boxes_address", System.Data.DbType.String);
                    // Matches by exact string equality. Nothing in the table makes boxes_address
                    // unique, so several rows can match and all of them are returned.
                    command.Parameters["boxes_address"].Value = boxesAddress;

                    using SQLiteDataAdapter adapter = new SQLiteDataAdapter(command);
                    adapter.Fill(location);
                    return location;
                }
            }
            catch (SQLiteException)
            {
                // Rethrows without closing, leaving the connection in whatever state the caller
                // opened it.
                throw;
            }
        }

        /// <summary>
        /// 指定したlocationテーブルの行を取ります
        /// </summary>
        public DataTable searchLocationByLocationName(string locationName)
        {
            try
            {
                con.Open();

                using SQLiteCommand command = con.CreateCommand();

                DataTable location = new DataTable();

                command.CommandText = "SELECT * FROM location_master WHERE location_name = @location_name";
                command.Parameters.Add("location_name", System.Data.DbType.String);
                // Like the address lookup, this matches the exact name and may return more than
                // one row, since location_name has no uniqueness rule.
                command.Parameters["location_name"].Value = locationName;

                using SQLiteDataAdapter adapter = new SQLiteDataAdapter(command);
                adapter.Fill(location);

                con.Close();

                return location;
            }
            catch (SQLiteException)
            {
                con.Close();
                throw;
            }
        }

        /// <summary>
        /// 重複している置き場のデータを取ります
        /// </summary>
        /// <param name="locationId">指定したID</param>
        /// <param name="boxesAddress">アドレス</param>
        public DataTable searchLocationDuplicate(int locationId,string boxesAddress)
        {
            try
            {
                con.Open();

                using SQLiteCommand command = con.CreateCommand();

                DataTable location = new DataTable();

                // Finds other rows that already use an address, excluding the row being edited.
                // Example: editing id 3 with address "A1" returns id 5 if it also holds "A1", but
                // never id 3 itself; an empty result means the address is free. For a new
                // location, an id no row has (such as 0 under AUTOINCREMENT) checks every row.
                command.CommandText = "SELECT * FROM location_master WHERE (NOT (location_id = @location_id) AND boxes_address = @boxes_address)";
                command.Parameters.Add("location_id", System.Data.DbType.Int64);
                command.Parameters.Add("boxes_address", System.Data.DbType.String);
                command.Parameters["location_id"].Value = locationId;
                command.Parameters["boxes_address"].Value = boxesAddress;

                using SQLiteDataAdapter adapter = new SQLiteDataAdapter(command);
                adapter.Fill(location);

                con.Close();

                return location;
            }
            catch (SQLiteException)
            {
                con.Close();
                throw;
            }
        }

        /// <summary>
        /// locationテーブルにデータを登録します
        /// </summary>
        /// <param name="locationName">置き場所の名前</param>
        public bool createLocation(string locationName, int boxHeight, int boxWidth, string boxesAddress)
        {
            // Opened before the transaction starts, since BeginTransaction needs an open
            // connection.
            con.Open();
            using (SQLiteTransaction transaction = con.BeginTransaction())
            {

                try
                {
                    using SQLiteCommand command = con.CreateCommand();
                    // location_id is omitted so SQLite assigns the next id; the new id is not
                    // returned to the caller.
                    command.CommandText = "INSERT INTO location_master (location_name, box_height, box_width, boxes_address) VALUES (@location_name, @box_height, @box_width, @boxes_address)";
                    command.Parameters.Add("location_name", System.Data.DbType.String);
                    command.Parameters.Add("box_height", System.Data.DbType.Int64);
                    command.Parameters.Add("box_width", System.Data.DbType.Int64);
                    command.Parameters.Add("boxes_address", System.Data.DbType.String);
                    command.Parameters["location_name"].Value = locationName;
                    command.Parameters["box_height"].Value = boxHeight;
                    command.Parameters["box_width"].Value = boxWidth;
                    command.Parameters["boxes_address"].Value = boxesAddress;
                    command.ExecuteNonQuery();

                    // Commit runs only after the INSERT succeeds. If the INSERT throws, Commit is
                    // skipped and the using block disposes the transaction uncommitted, so no row
                    // is kept.
                    transaction.Commit();
                    con.Close();
                    // Success is reported as true, and failures surface as exceptions rather than
                    // false, so the return value is only ever true.
                    return true;
                }
                catch (SQLiteException)
                {
                    con.Close();
                    throw;
                }
            }
        }
        /// <summary>
        /// locationテーブルのデータを編集します
        /// </summary>
        public bool editLocation(string locationName, int boxHeight, int boxWidth, int locationId, string boxesAddress)
        {
            con.Open();
            using (SQLiteTransaction transaction = con.BeginTransaction())
            {

                try
                {
                    using SQLiteCommand command = con.CreateCommand();
                    // Overwrites all four data columns together, so callers must pass the current
                    // values for any field they do not mean to change.
                    command.CommandText = @"UPDATE
                            location_master
                         SET
                             location_name = @location_name,
                             box_height= @box_height,
                             box_width = @box_width,
                             boxes_address = @boxes_address
                         WHERE
                             location_id = @location_id";

                    command.Parameters.Add("location_name", System.Data.DbType.String);
                    command.Parameters.Add("box_height", System.Data.DbType.Int64);
                    command.Parameters.Add("box_width", System.Data.DbType.Int64);
                    command.Parameters.Add("boxes_address", System.Data.DbType.String);
                    command.Parameters.Add("location_id", System.Data.DbType.Int64);
                    command.Parameters["location_name"].Value = locationName;
                    command.Parameters["box_height"].Value = boxHeight;
                    command.Parameters["box_width"].Value = boxWidth;
                    command.Parameters["boxes_address"].Value = boxesAddress;
                    command.Parameters["location_id"].Value = locationId;
                    // Changes only the row with the given location_id. An unknown id updates
                    // nothing and the method still returns true, because the affected-row count is
                    // not read.
                    command.ExecuteNonQuery();

                    transaction.Commit();
                    con.Close();
                    return true;
                }
                catch (SQLiteException)
                {
                    con.Close();
                    throw;
                }
            }
        }
        /// <summary>
        /// locationテーブルのデータを削除します
        /// </summary>
        public bool deleteLocation(int locationId)
        {
            con.Open();
            using (SQLiteTransaction transaction = con.BeginTransaction())
            {

                try
                {
                    using SQLiteCommand command = con.CreateCommand();
                    command.CommandText = "DELETE FROM location_master WHERE location_id = @location_id";
                    command.Parameters.Add("location_id", System.Data.DbType.Int64);
                    command.Parameters["location_id"].Value = locationId;
                    // Deleting an id that does not exist affects no rows and still returns true.
                    // Because of AUTOINCREMENT, the deleted id is not given to a later insert.
                    command.ExecuteNonQuery();

                    transaction.Commit();
                    con.Close();
                    return true;
                }
                catch (SQLiteException)
                {
                    con.Close();
                    throw;
                }
            }
        }
    }
}
