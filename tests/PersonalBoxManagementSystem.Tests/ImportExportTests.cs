using PrivateBoxManagementSystem.UI;
using System;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Xunit;

namespace PrivateBoxManagementSystem.Tests
{
    /// <summary>
    /// Tests CSV import into the main menu, export of the user list, the box output file, and an
    /// Excel failure case, using the work directory, message capture and control helpers from
    /// FormTestBase. Each test instance creates the user, location and mapping tables, adds one
    /// location with address "001", and shows MainMenu. Imports go through ImportItemMapping: the
    /// dialog is built from the file path and shown, its automatic column choices are read, and OK
    /// is clicked. The resulting Userlist and UserMapItems are then passed to importUserList. Files
    /// are written in UTF-8 or Shift_JIS to check both encodings.
    /// </summary>
    public class ImportExportTests : FormTestBase
    {
        /// <summary>
        /// Code page 932 is Shift_JIS.
        /// </summary>
        private static readonly Encoding ShiftJis = Encoding.GetEncoding(932);
        private readonly UserMasterDAO userService = new UserMasterDAO();
        private readonly LocationMasterDAO locationService = new LocationMasterDAO();
        private readonly MappingMasterDAO mappingService = new MappingMasterDAO();
        private readonly MainMenu main = new MainMenu();

        public ImportExportTests()
        {
            userService.CreateTable();
            locationService.CreateTable();
            mappingService.CreateTable();
            // The tests depend on this location: boxes 105 and 203 are accepted in it, while box
            // 305 is rejected as outside it.
            locationService.createLocation("1階", 2, 10, "001");
            main.Show();
        }

        private string WriteFile(string name, Encoding encoding, params string[] lines)
        {
            string path = Path.Combine(WorkDirectory, name);
            // Lines are joined with CRLF and end with a trailing line break.
            File.WriteAllText(path, string.Join("\r\n", lines) + "\r\n", encoding);
            return path;
        }

        /// <summary>マッピング画面を開いてOKを押す</summary>
        private ImportItemMapping Map(string path)
        {
            return Map(path, out string[] mapped);
        }

        /// <summary>マッピング画面を開き、自動で選ばれた項目を読んでからOKを押す</summary>
        private ImportItemMapping Map(string path, out string[] mapped)
        {
            ImportItemMapping mapping = new ImportItemMapping(path);
            mapping.Show();
            // Reads every cell in the first row of dataGridView2, which holds the columns chosen
            // automatically. This must happen before OK is clicked.
            mapped = Find<DataGridView>(mapping, "dataGridView2").Rows[0].Cells.Cast<DataGridViewCell>().Select(c => c.Value.ToString()).ToArray();
            Click(mapping, "okButton");
            return mapping;
        }

        private bool Import(string path)
        {
            ImportItemMapping mapping = Map(path);
            // Fails the test if the dialog refused the mapping, so importUserList only ever
            // receives an accepted mapping.
            Assert.Equal(DialogResult.OK, mapping.DialogResult);
            return main.importUserList(mapping.Userlist, mapping.UserMapItems);
        }

        private string[] AllUsers()
        {
            // Each user becomes one comma-joined string of all its columns, so a name that
            // contains a comma appears unescaped.
            return userService.GetAllUser().Rows.Cast<DataRow>().Select(r => string.Join(",", r.ItemArray)).ToArray();
        }

        [Fact]
        public void ImportAddsAndUpdatesUsersAndBoxes_FromUtf8AndShiftJis()
        {
            // The first file updates this existing user by employee number. Its empty IDm column
            // clears the stored "1111", and its quoted name keeps its comma.
            MainMenuTests.CreateUser(userService, "旧姓", "12345", "1111");
            string utf8 = WriteFile("utf8.csv", new UTF8Encoding(false),
                "ボックス群アドレス,ボックス番号,社員番号,登録者名,ＩＤｍ１",
                "1,105,23456,佐藤花子,0123456789ABCDEF",
                ",,12345,\"山田, 太郎\",");
            string sjis = WriteFile("sjis.csv", ShiftJis,
                "社員番号,登録者名,ＩＤｍ２",
                "345,鈴木一郎,ABCDEF0123456789");

            ImportItemMapping mapping = Map(utf8, out string[] mapped);
            // The full-width header "ＩＤｍ１" is still mapped to idm1.
            Assert.Equal(new[] { "boxes_address", "use_box_id", "employee_no", "user_name", "idm1" }, mapped);
            Assert.True(main.importUserList(mapping.Userlist, mapping.UserMapItems));
            mapping = Map(sjis, out mapped);
            Assert.Equal(new[] { "employee_no", "user_name", "idm2" }, mapped);
            Assert.True(main.importUserList(mapping.Userlist, mapping.UserMapItems));

            // The expected values show the imported "345" padded to "00345" and address "1" stored
            // as "001". The rows are listed in ascending employee-number order.
            Assert.Equal(new[] { ",,00345,鈴木一郎,,ABCDEF0123456789,,,,,,,,", ",,12345,山田, 太郎,,,,,,,,,,",
                "001,105,23456,佐藤花子,0123456789ABCDEF,,,,,,,,," }, AllUsers());
            Assert.Equal("105\n佐藤花子", Find<DataGridView>(main, "boxTable").Rows[0].Cells[4].Value);
            Assert.Empty(Messages);
        }

        [Fact]
        public void InvalidRowsAndMappingsAreRefused()
        {
            string header = "ボックス群アドレス,ボックス番号,社員番号,登録者名,IDm1";
            Assert.False(Import(WriteFile("address.csv", ShiftJis, header, "001,101,10001,甲,", "009,101,10002,乙,")));
            Assert.False(Import(WriteFile("size.csv", ShiftJis, header, "001,305,10003,丙,")));
            Assert.False(Import(WriteFile("idm.csv", ShiftJis, header, "001,101,10004,丁,", "001,102,10005,戊,", "001,103,10006,己,012345678g")));
            Assert.False(Import(WriteFile("range.csv", ShiftJis, header, "250,101,10007,庚,")));
            Assert.Equal(4, Messages.Count);
            Assert.StartsWith("存在しないボックス群アドレスが入力されています。", Messages[0]);
            Assert.EndsWith("[3行目] 009", Messages[0]);
            Assert.StartsWith("ボックス番号が存在しない位置を示しています。", Messages[1]);
            Assert.Contains("[2行目]", Messages[1]);
            Assert.StartsWith("IDm1が正しくありません。", Messages[2]);
            Assert.Contains("[4行目]", Messages[2]);
            Assert.StartsWith("ボックス群アドレスが正しくありません。0～199までの半角数値を入力してください。", Messages[3]);
            // None of the four rejected files left any user behind.
            Assert.Empty(AllUsers());

            Messages.Clear();
            ImportItemMapping noEmployeeNo = Map(WriteFile("noemployee.csv", ShiftJis, "登録者名,番号", "甲,1"));
            // Two columns headed 登録者名 map to the same item, so the mapping dialog refuses OK.
            ImportItemMapping twice = Map(WriteFile("twice.csv", ShiftJis, "社員番号,登録者名,登録者名", "1,甲,乙"));
            Assert.Equal(new[] { "社員番号が選択されていません。*のある項目は必ず選択してください。",
                "登録者名が複数選択されています。マッピングする項目は重複しないようにしてください。" }, Messages);
            Assert.NotEqual(DialogResult.OK, noEmployeeNo.DialogResult);
            Assert.NotEqual(DialogResult.OK, twice.DialogResult);
        }

        [Fact]
        public void ExportedUserListImportsBackUnchanged()
        {
            int yamada = MainMenuTests.CreateUser(userService, "山田太郎", "12345", "0123456789ABCDEF");
            MainMenuTests.CreateUser(userService, "佐藤, 花子", "00001", "");
            mappingService.createMapping(yamada, 1, 203, 3, 2);
            string[] before = AllUsers();
            string path = Path.Combine(WorkDirectory, "名簿.csv");

            Assert.True(main.exportUserList(path, false));
            string[] lines = File.ReadAllLines(path, ShiftJis);
            Assert.Equal("ボックス群アドレス,ボックス番号,社員番号,登録者名,IDm1,IDm2,IDm3,IDm4,IDm5,IDm6,IDm7,IDm8,IDm9,IDm10", lines[0]);
            // One header line plus one line per user.
            Assert.Equal(3, lines.Length);

            using (SQLiteConnection connection = new SQLiteConnection(CommonConst.CONNECT_STRING))
            {
                connection.Open();
                // Mappings are deleted before users, which leaves an empty database for the
                // re-import.
                mappingService.deleteAllMapping(connection);
                userService.deleteAllUser(connection);
            }
            Assert.True(Import(path));
            // The re-imported users, including the box address and number of the mapped user, must
            // equal the state before export.
            Assert.Equal(before, AllUsers());
        }

        [Fact]
        public void ExcelFailureKeepsTheOriginalException()
        {
            // Mono は COM を起動できないため、Excel の操作は元の例外を内側に持って失敗する
            Exception ex = Assert.ThrowsAny<Exception>(() => new Service.ExcelService(Path.Combine(WorkDirectory, "名簿.xlsx")));
            // The wrapper's message prefix is checked, and the original exception must be kept as
            // the inner exception.
            Assert.StartsWith("ExcelService:New(path)", ex.Message);
            Assert.NotNull(ex.InnerException);
        }

        [Fact]
        public void OutputWritesOneLinePerAssignedBoxInBoxOrder()
        {
            locationService.createLocation("2階", 2, 10, "000");
            int a = MainMenuTests.CreateUser(userService, "甲", "10001", "AAAA");
            int b = MainMenuTests.CreateUser(userService, "乙", "10002", "BBBB");
            int c = MainMenuTests.CreateUser(userService, "丙", "10003", "CCCC");
            // This user has no box mapping, so no output line is expected for it.
            MainMenuTests.CreateUser(userService, "丁", "10004", "DDDD");
            mappingService.createMapping(a, 1, 203, 3, 2);
            mappingService.createMapping(b, 1, 105, 5, 1);
            mappingService.createMapping(c, 2, 110, 10, 1);
            string path = Path.Combine(WorkDirectory, "output.csv");

            Assert.True(main.outputBoxes(path));

            // The expected order puts the "000" group first, then box 105 before box 203 within
            // group "001". Each line starts with the group address, then two numbers taken from
            // the mapping, then the IDm columns.
            Assert.Equal(new[] { "000,1,10,CCCC,,,,,,,,,", "001,1,5,BBBB,,,,,,,,,", "001,2,3,AAAA,,,,,,,,," }, File.ReadAllLines(path));
        }
    }
}
