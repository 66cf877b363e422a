/*
 * Tests the UserSettings grid against a fresh database. Rows are typed straight into the grid and
 * saved, invalid cells are checked for the error background, and checked rows are deleted. The
 * sort dialog is driven by a timer, and a card read without a reader is expected to fail. Results
 * are confirmed by reopening the form and by reading rows through the DAOs.
 */
using PrivateBoxManagementSystem.Properties;
using PrivateBoxManagementSystem.UI;
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace PrivateBoxManagementSystem.Tests
{
    public class UserSettingsTests : FormTestBase
    {
        private readonly UserMasterDAO userService = new UserMasterDAO();
        private readonly MappingMasterDAO mappingService = new MappingMasterDAO();
        /// <summary>
        /// The background the tests expect on each cell that fails validation.
        /// </summary>
        private static readonly Color ErrorColor = Color.FromArgb(255, 226, 243);

        public UserSettingsTests()
        {
            userService.CreateTable();
            new LocationMasterDAO().CreateTable();
            mappingService.CreateTable();
        }

        private UserSettings OpenUserSettings()
        {
            UserSettings userSettings = new UserSettings();
            userSettings.Show();
            return userSettings;
        }

        private static DataGridView Grid(UserSettings userSettings)
        {
            return Find<DataGridView>(userSettings, "userListView");
        }

        /// <summary>新規行に登録者名、社員番号、IDm1だけを入力した行を追加する（他のセルは未入力のまま）</summary>
        private static DataGridViewRow AddRow(UserSettings userSettings, string name, string employeeNo, string idm1)
        {
            // Rows.Add() returns the new row's index. Column 0 is the delete check box the
            // deletion test sets.
            DataGridViewRow row = Grid(userSettings).Rows[Grid(userSettings).Rows.Add()];
            row.Cells[3].Value = name;
            row.Cells[4].Value = employeeNo;
            row.Cells[5].Value = idm1;
            return row;
        }

        private static string[] EmployeeNumbers(UserSettings userSettings)
        {
            // Skips the grid's placeholder new row. ToString throws if an employee number cell is
            // still null.
            return Grid(userSettings).Rows.Cast<DataGridViewRow>().Where(r => !r.IsNewRow).Select(r => r.Cells[4].Value.ToString()).ToArray();
        }

        [Fact]
        public void SavedUsersAreListedAgain()
        {
            UserSettings userSettings = OpenUserSettings();
            AddRow(userSettings, "山田太郎", "12345", "0123456789ABCDEF");
            // Employee number 00000 is saved with no IDm here, while a later test expects 20004
            // with no IDm to be refused.
            AddRow(userSettings, "マスター", "00000", "");
            Click(userSettings, "saveButton");
            // Disposing and reopening makes the grid reload from the database instead of showing
            // the typed rows.
            userSettings.Dispose();

            userSettings = OpenUserSettings();
            DataGridViewRow yamada = Grid(userSettings).Rows.Cast<DataGridViewRow>().Single(r => !r.IsNewRow && r.Cells[4].Value.ToString() == "12345");
            Assert.Equal("山田太郎", yamada.Cells[3].Value);
            Assert.Equal("0123456789ABCDEF", yamada.Cells[5].Value);
            yamada.Cells[3].Value = "山田一郎";
            Click(userSettings, "saveButton");
            userSettings.Dispose();

            userSettings = OpenUserSettings();
            // Rows return in ascending employee-number order, so the edited user is row 1.
            Assert.Equal(new[] { "00000", "12345" }, EmployeeNumbers(userSettings));
            Assert.Equal("山田一郎", Grid(userSettings).Rows[1].Cells[3].Value);
            Assert.Equal(new[] { "ユーザー情報を保存しました。", "ユーザー情報を保存しました。" }, Messages);
        }

        [Fact]
        public void InvalidRowsAreRefusedWithTheirCellsMarked()
        {
            MainMenuTests.CreateUser(userService, "山田太郎", "12345");
            UserSettings userSettings = OpenUserSettings();
            // Each row breaks one rule: lower-case hex, seventeen characters, an empty name, and
            // an employee number already stored.
            DataGridViewRow lowerCase = AddRow(userSettings, "小文字", "20001", "0123456789abcdef");
            DataGridViewRow tooLong = AddRow(userSettings, "十七桁", "20002", "0123456789ABCDEF0");
            DataGridViewRow noName = AddRow(userSettings, "", "20003", "0123456789ABCDEF");
            DataGridViewRow duplicate = AddRow(userSettings, "重複", "12345", "0123456789ABCDEF");
            Click(userSettings, "saveButton");

            Assert.Equal(ErrorColor, lowerCase.Cells[5].Style.BackColor);
            Assert.Equal(ErrorColor, tooLong.Cells[5].Style.BackColor);
            Assert.Equal(ErrorColor, noName.Cells[3].Style.BackColor);
            Assert.Equal(ErrorColor, duplicate.Cells[4].Style.BackColor);
            // Both copies of the duplicate number are marked, including the stored user in row 0.
            Assert.Equal(ErrorColor, Grid(userSettings).Rows[0].Cells[4].Style.BackColor);
            Assert.StartsWith("登録者名、社員番号、IDmのいずれかの入力に誤りがあるか、社員番号が重複しています。", Messages.Single());
            // None of the new rows is saved.
            Assert.Single(userService.searchMappingUser().Rows);

            // 正しい値に直しても、IDmが1件も無い行は拒否
            userSettings.Dispose();
            userSettings = OpenUserSettings();
            DataGridViewRow noIdm = AddRow(userSettings, "IDmなし", "20004", "");
            Click(userSettings, "saveButton");
            Assert.Equal(ErrorColor, noIdm.Cells[5].Style.BackColor);
            Assert.Single(userService.searchMappingUser().Rows);
        }

        [Fact]
        public void CheckedUsersAreDeletedWithTheirBoxes_MasterUserIsNot()
        {
            int master = MainMenuTests.CreateUser(userService, "マスター", "00000");
            int yamada = MainMenuTests.CreateUser(userService, "山田太郎", "12345");
            MainMenuTests.CreateUser(userService, "佐藤花子", "12346");
            // The mapping names location ID 1 although no location row exists. The test expects it
            // to go away with its user.
            mappingService.createMapping(yamada, 1, 105, 5, 1);
            UserSettings userSettings = OpenUserSettings();

            Click(userSettings, "deleteButton");
            Grid(userSettings).Rows[0].Cells[0].Value = true;
            Grid(userSettings).Rows[1].Cells[0].Value = true;
            Click(userSettings, "deleteButton");
            // Checking 00000 together with 12345 refuses the whole deletion, so all three users
            // remain.
            Assert.Equal(3, userService.searchMappingUser().Rows.Count);

            Grid(userSettings).Rows[0].Cells[0].Value = false;
            Click(userSettings, "deleteButton");

            Assert.Equal(new[] { "削除するユーザーを選択してください。", "社員番号：00000のユーザーが選択されています。\nこのユーザーは削除できません。",
                "ユーザー情報を削除しました。" }, Messages);
            Assert.Equal(new[] { "00000", "12346" }, EmployeeNumbers(userSettings));
            Assert.Empty(mappingService.searchMapping().Rows);
            Assert.Empty(userService.searchUserById(yamada).Rows);
            Assert.Single(userService.searchUserById(master).Rows);
            // 削除・検索の後にデータベースファイルを開いたままにしない
            Assert.Equal(0, OpenDatabaseHandles());
        }

        [Fact]
        public void SortOrderIsAppliedAndKept()
        {
            MainMenuTests.CreateUser(userService, "あ", "10002");
            MainMenuTests.CreateUser(userService, "い", "10003");
            MainMenuTests.CreateUser(userService, "う", "10001");
            UserSettings userSettings = OpenUserSettings();
            // Users are created out of order but listed by ascending employee number.
            Assert.Equal(new[] { "10001", "10002", "10003" }, EmployeeNumbers(userSettings));

            Timer chooser = new Timer { Interval = 30 };
            // The assertion right after clicking sortButton expects the new order, so that click
            // must not return while SortItem is open. This timer drives the dialog from inside its
            // modal loop.
            chooser.Tick += (sender, e) =>
            {
                SortItem sortItem = Application.OpenForms.OfType<SortItem>().FirstOrDefault(f => f.Visible);
                if (sortItem == null)
                {
                    return;
                }
                // Stopping first keeps the timer from firing again while the dialog's buttons run.
                chooser.Stop();
                Click(sortItem, "buttonSortClear");
                Find<ListBox>(sortItem, "listSortItems").SelectedItem = "社員番号(降順)";
                Call(sortItem, "listSortItems_DoubleClick", null, EventArgs.Empty);
                Click(sortItem, "buttonSortOK");
            };
            try
            {
                chooser.Start();
                Click(userSettings, "sortButton");
                Assert.Equal(new[] { "10003", "10002", "10001" }, EmployeeNumbers(userSettings));

                // Reload reads the persisted values, showing the order was saved and not only
                // applied.
                Settings.Default.Reload();
                Assert.Equal("u.employee_no DESC", Settings.Default.SortItems);
                Assert.Equal("社員番号(降順)", Settings.Default.SortLavels);
            }
            finally
            {
                chooser.Dispose();
                // Reset restores the persisted sort settings so later tests list users in
                // ascending order again.
                Settings.Default.Reset();
            }
        }

        [Fact]
        public void ReadingACardWithoutAReaderShowsTheReadFailure()
        {
            MainMenuTests.CreateUser(userService, "山田太郎", "12345", "");
            UserSettings userSettings = OpenUserSettings();
            Grid(userSettings).CurrentCell = Grid(userSettings).Rows[0].Cells[3];

            Click(userSettings, "readCardButton");

            Assert.Equal(new[] { "IDmの読み込みに失敗しました。再度読み取りをお試しください。" }, Messages);
            // The test takes the first created user's ID to be 1, and the failed read leaves its
            // idm1 empty.
            Assert.Equal("", userService.searchUserById(1).Rows[0]["idm1"].ToString());
        }
    }
}
