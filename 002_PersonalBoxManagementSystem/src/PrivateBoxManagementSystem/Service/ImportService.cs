/*
 * Imports a list of user rows into the SQLite database inside one transaction. Each row updates an
 * existing user or creates a new one. When the row carries a numeric box group address and box
 * number, it also creates or updates that user's box mapping. GetUserMap supplies the field table
 * that describes which import fields exist and where each one lands in a user row. ImportUserList
 * walks the rows in order, reports progress to the main menu, commits once at the end, and rolls
 * back and rethrows on an SQLite error.
 */
using PrivateBoxManagementSystem;
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Linq;
using System.Text.Json;

namespace PrivateBoxManagementSystem.Service
{
    class ImportService
    {
        /// <summary>
        /// One import field: Value is its key, Name its display label, ImportFileIndex the source
        /// column (-1 until assigned), UserInfoIndex the slot it fills in a user row (-1 for
        /// ignore), and Required whether it must be mapped.
        /// </summary>
        public class UserMapItem
        {
            public string Value { get; set; }
            public string Name { get; set; }
            public int ImportFileIndex { get; set; }
            public int UserInfoIndex { get; set; }
            public Boolean Required { get; set; }
        }
        public class UserMap
        {
            public List<UserMapItem> List { get; set; }

        }


        /// <summary>
        /// Every entry starts with ImportFileIndex -1, and the two entries with Required true are
        /// the ones whose labels end in an asterisk.
        /// </summary>
        const string mappingInfo = @"
{
    ""List"":[
        {""Value"":""ignore"", ""Name"":"""",""ImportFileIndex"":-1,""Required"":false,""UserInfoIndex"":-1},
        {""Value"":""boxes_address"", ""Name"":""ボックス群アドレス"",""ImportFileIndex"":-1,""Required"":false,""UserInfoIndex"":14},
        {""Value"":""use_box_id"", ""Name"":""ボックス番号"",""ImportFileIndex"":-1,""Required"":false,""UserInfoIndex"":13},
        {""Value"":""user_name"", ""Name"":""登録者名*"",""ImportFileIndex"":-1,""Required"":true,""UserInfoIndex"":0},
        {""Value"":""employee_no"", ""Name"":""社員番号*"",""ImportFileIndex"":-1,""Required"":true,""UserInfoIndex"":1},
        {""Value"":""idm1"", ""Name"":""IDm1"",""ImportFileIndex"":-1,""Required"":false,""UserInfoIndex"":2},
        {""Value"":""idm2"", ""Name"":""IDm2"",""ImportFileIndex"":-1,""Required"":false,""UserInfoIndex"":3},
        {""Value"":""idm3"", ""Name"":""IDm3"",""ImportFileIndex"":-1,""Required"":false,""UserInfoIndex"":4},
        {""Value"":""idm4"", ""Name"":""IDm4"",""ImportFileIndex"":-1,""Required"":false,""UserInfoIndex"":5},
        {""Value"":""idm5"", ""Name"":""IDm5"",""ImportFileIndex"":-1,""Required"":false,""UserInfoIndex"":6},
        {""Value"":""idm6"", ""Name"":""IDm6"",""ImportFileIndex"":-1,""Required"":false,""UserInfoIndex"":7},
        {""Value"":""idm7"", ""Name"":""IDm7"",""ImportFileIndex"":-1,""Required"":false,""UserInfoIndex"":8},
        {""Value"":""idm8"", ""Name"":""IDm8"",""ImportFileIndex"":-1,""Required"":false,""UserInfoIndex"":9},
        {""Value"":""idm9"", ""Name"":""IDm9"",""ImportFileIndex"":-1,""Required"":false,""UserInfoIndex"":10},
        {""Value"":""idm10"", ""Name"":""IDm10"",""ImportFileIndex"":-1,""Required"":false,""UserInfoIndex"":11}
    ]
}";

        /// <summary>
        /// Deserializes the constant again on each call, so every caller gets its own map to fill
        /// in without affecting other callers.
        /// </summary>
        public static UserMap GetUserMap()
        {
            return JsonSerializer.Deserialize<UserMap>(mappingInfo);
        }
        /// <summary>
        /// Each row is an array indexed by Const.UserInfoIndex and is changed in place: its UserId
        /// slot receives the database id. Every DAO call gets the same connection, so all writes
        /// share the one transaction.
        /// </summary>
        public static bool ImportUserList(List<string[]> userlist, MappingMasterDAO mappingService, UserMasterDAO userService, LocationMasterDAO locationService,
            MainMenu mainMenu, List<UserMapItem> userMapItems)
        {
            using (SQLiteConnection connection = new SQLiteConnection(CommonConst.CONNECT_STRING))
            {
                connection.Open();
                using (SQLiteTransaction transaction = connection.BeginTransaction())
                {
                    try
                    {
                        mainMenu.progressBarInitialization(userlist.Count, "名簿をインポートしています。");
                        int i = 0;
                        foreach (string[] user in userlist)
                        {
                            i += 1;
                            mainMenu.progressBarUpdate(i, userlist.Count, "名簿をインポートしています。");

                            // The user is matched on employee number together with the row's box
                            // group address. An existing user's id is taken from the first column
                            // of the first result row.
                            var result = userService.searchUserByEmployeeNo(user[(int)Const.UserInfoIndex.EmployeeNo], user[(int)Const.UserInfoIndex.BoxesAddress], connection);
                            if (result.Rows.Count > 0)
                            {
                                user[(int)Const.UserInfoIndex.UserId] = result.Rows[0].ItemArray[0].ToString();
                                userService.editUserData(user, connection, userMapItems);
                            }
                            else
                            {
                                userService.createUser(user, connection);
                                // Once the insert is done, the new id is read back with GetLastSeq
                                // on the same connection.
                                user[(int)Const.UserInfoIndex.UserId] = userService.GetLastSeq(connection).Rows[0].ItemArray[0].ToString();
                            }
                            // The mapping step runs only when both the address and the box number
                            // parse as integers. Blank or non-numeric values skip it without
                            // error.
                            if (int.TryParse(user[(int)Const.UserInfoIndex.BoxesAddress], out int boxesAddress) && int.TryParse(user[(int)Const.UserInfoIndex.UseBoxId], out int useBoxId))
                            {
                                int userId = int.Parse(user[(int)Const.UserInfoIndex.UserId]);
                                // The location id is read from the first matching row. If no
                                // location matches the address, Rows[0] throws.
                                int locationId = int.Parse(locationService.searchLocationByBoxesAddress(user[(int)Const.UserInfoIndex.BoxesAddress], connection).Rows[0].ItemArray[0].ToString());
                                // The first digit of the box number gives the vertical position
                                // and the rest gives the horizontal one. For example, "305" gives
                                // vertical 3 and horizontal 5.
                                int verticalPosition = int.Parse(user[(int)Const.UserInfoIndex.UseBoxId].Substring(0, 1));
                                int horizontalPosition = int.Parse(user[(int)Const.UserInfoIndex.UseBoxId].Substring(1));

                                // A mapping that already exists for this user and location is
                                // updated; otherwise a new one is created. The two calls take
                                // their arguments in different orders.
                                if (mappingService.searchMappingByUserId(userId, locationId, connection).Rows.Count > 0)
                                {
                                    mappingService.editMapping(userId, useBoxId, locationId, horizontalPosition, verticalPosition, connection);
                                }
                                else
                                {
                                    mappingService.createMapping(userId, locationId, useBoxId, horizontalPosition, verticalPosition, connection);
                                }
                            }
                        }
                        // There is only one commit, after all rows are processed, so an SQLite
                        // error partway through leaves none of the rows imported.
                        transaction.Commit();
                        connection.Close();
                        return true;
                    }
                    catch (SQLiteException)
                    {
                        transaction.Rollback();
                        // Rethrowing passes the original exception to the caller after the
                        // rollback.
                        throw;
                    }
                    finally
                    {
                        // Runs on success and on failure, so the progress bar never stays visible.
                        mainMenu.progressBarHide();
                    }
                }
            }
        }
    }
}
