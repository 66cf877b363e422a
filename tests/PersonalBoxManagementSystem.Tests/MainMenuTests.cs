/*
 * Exercises MainMenu's box allocation and the LocationSettings and ChangePassword screens it
 * opens. Each test seeds data through the DAOs, acts on the form through grid cells, a private
 * click handler and named buttons, then checks both the controls and the rows read back. Box
 * numbers follow vertical×100+horizontal: 105 is row 1, column 5, and 203 is row 2, column 3.
 * createMapping takes them as box number, horizontal, vertical.
 */
using PrivateBoxManagementSystem.UI;
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace PrivateBoxManagementSystem.Tests
{
    public class MainMenuTests : FormTestBase
    {
        private readonly UserMasterDAO userService = new UserMasterDAO();
        private readonly LocationMasterDAO locationService = new LocationMasterDAO();
        private readonly MappingMasterDAO mappingService = new MappingMasterDAO();

        public MainMenuTests()
        {
            // This runs after FormTestBase has switched the current directory, so the three tables
            // land in this test's empty folder. The management user table is left to the login
            // code or to the test that needs it.
            userService.CreateTable();
            locationService.CreateTable();
            mappingService.CreateTable();
        }

        /// <summary>ユーザーを登録してユーザーIDを返す</summary>
        internal static int CreateUser(UserMasterDAO userService, string name, string employeeNo, string idm1 = "0123456789ABCDEF")
        {
            // createUser takes twelve strings, with name, employee number and IDm1 first and the
            // rest empty. The default IDm1 is sixteen upper-case hex digits, the form
            // UserSettingsTests expects to be accepted.
            userService.createUser(new[] { name, employeeNo, idm1, "", "", "", "", "", "", "", "", "" });
            // The first cell of GetLastSeq's result is taken as the new user's ID, and
            // Convert.ToInt32 accepts whatever numeric type comes back.
            return Convert.ToInt32(userService.GetLastSeq().Rows[0][0]);
        }

        private MainMenu OpenMainMenu()
        {
            MainMenu main = new MainMenu();
            main.Show();
            return main;
        }

        private static void SelectBox(MainMenu main, int vertical, int horizontal)
        {
            // DataGridViewCellEventArgs takes (columnIndex, rowIndex), so the 1-based positions
            // are swapped and shifted. SelectBox(main, 1, 5) reaches row 0, column 4, the cell
            // later checked for 105.
            Call(main, "boxTableCellClick", null, new DataGridViewCellEventArgs(horizontal - 1, vertical - 1));
        }

        private static void SelectUser(MainMenu main, string employeeNo)
        {
            DataGridView userList = Find<DataGridView>(main, "userList");
            // Picks the one row whose column 2 holds the employee number (Single throws on none or
            // several) and makes its column 1 cell current. Allocate and release read the chosen
            // user from that current cell.
            userList.CurrentCell = userList.Rows.Cast<DataGridViewRow>().Single(r => r.Cells[2].Value.ToString() == employeeNo).Cells[1];
        }

        [Fact]
        public void AllocateAndReleaseBox()
        {
            locationService.createLocation("1階", 2, 10, "001");
            CreateUser(userService, "山田太郎", "12345");
            MainMenu main = OpenMainMenu();
            DataGridView boxTable = Find<DataGridView>(main, "boxTable");
            DataGridView userList = Find<DataGridView>(main, "userList");
            Assert.Equal("2", main.boxTypeHeight.Text);
            Assert.Equal("10", main.boxTypeWidth.Text);
            Assert.Equal("001", main.boxesAddressLabel.Text);
            // The grid has one row per box of height and one column per box of width.
            Assert.Equal(2, boxTable.RowCount);
            Assert.Equal(10, boxTable.ColumnCount);

            SelectBox(main, 1, 5);
            SelectUser(main, "12345");
            Click(main, "allocateButton");

            Assert.Empty(Messages);
            // The box cell shows the number and the user name on two lines, and column 0 of the
            // user list shows the box number.
            Assert.Equal("105\n山田太郎", boxTable.Rows[0].Cells[4].Value);
            Assert.Equal("105", userList.Rows[0].Cells[0].Value.ToString());
            DataRow mapping = mappingService.searchMapping().Rows.Cast<DataRow>().Single();
            // Positions come back as long, so the expected values must be 1L and 5L. Boxed int and
            // long never compare equal.
            Assert.Equal(1L, mapping["vertical_position"]);
            Assert.Equal(5L, mapping["horizontal_position"]);

            SelectUser(main, "12345");
            Click(main, "releaseButton");

            Assert.Equal("105", boxTable.Rows[0].Cells[4].Value);
            // Release puts the bare number back in the box cell and leaves DBNull, not an empty
            // string, in the user's box column.
            Assert.IsType<DBNull>(userList.Rows[0].Cells[0].Value);
            Assert.Empty(mappingService.searchMapping().Rows);
        }

        [Fact]
        public void AllocateIsRefusedWithoutUserOrBox_OrWhenTheBoxIsTaken()
        {
            locationService.createLocation("1階", 2, 10, "001");
            int locationId = Convert.ToInt32(locationService.searchLocationData().Rows[0]["location_id"]);
            CreateUser(userService, "山田太郎", "12345");
            int otherId = CreateUser(userService, "佐藤花子", "12346");
            mappingService.createMapping(otherId, locationId, 203, 3, 2);
            MainMenu main = OpenMainMenu();

            // Three refused attempts: a user but no box clicked yet, a box but no current user
            // cell, and box 203, already held by the other user.
            SelectUser(main, "12345");
            Click(main, "allocateButton");
            SelectBox(main, 1, 5);
            Find<DataGridView>(main, "userList").CurrentCell = null;
            Click(main, "allocateButton");
            SelectBox(main, 2, 3);
            SelectUser(main, "12345");
            Click(main, "allocateButton");

            Assert.Equal(new[] { "割り当てるユーザーとボックスを選択してください。", "割り当てるユーザーとボックスを選択してください。",
                "このボックスには既にユーザーが割り当てられています。" }, Messages);
            Assert.Single(mappingService.searchMapping().Rows);
        }

        [Fact]
        public void LocationSettings_RegisterRefusalsEditAndDelete()
        {
            int userId = CreateUser(userService, "山田太郎", "12345");
            MainMenu main = OpenMainMenu();
            Click(main, "locationSettingsButton");
            LocationSettings settings = LocationSettings.GetInstance();
            Assert.True(settings.Visible);
            // Fills the four LocationSettings text boxes and presses the named button, so one
            // input drives register, edit and delete.
            Action<string, string, string, string, string> input = (address, name, height, width, button) =>
            {
                Find<TextBox>(settings, "boxesAddressText").Text = address;
                Find<TextBox>(settings, "locationNameText").Text = name;
                Find<TextBox>(settings, "boxHeightText").Text = height;
                Find<TextBox>(settings, "boxWidthText").Text = width;
                Click(settings, button);
            };

            // Only the first registration succeeds. The next three are refused for a duplicate
            // address, a four-digit address, and a height of 9, above the 1–8 range.
            input("001", "1階", "8", "10", "locationRegistrationButton");
            input("001", "2階", "8", "10", "locationRegistrationButton");
            input("1234", "2階", "8", "10", "locationRegistrationButton");
            input("002", "2階", "9", "10", "locationRegistrationButton");
            Assert.Equal(new[] { "設置場所情報の登録に成功しました。", "既に登録されているボックス群アドレスです。ご確認の上再度ご入力をお願いいたします。",
                "ボックス群アドレスは3桁の半角数値で入力してください。", "ボックスの個数は縦の個数が1から8、横の個数が1から24までの半角数値で入力してください。" }, Messages);
            Assert.Single(locationService.searchLocationData().Rows);

            // 戻ると設置場所一覧に反映される
            Click(settings, "backToMainMenuButton");
            Assert.Equal("001", main.boxesAddressLabel.Text);
            Assert.Equal(8, Find<DataGridView>(main, "boxTable").RowCount);

            // 割当済みのボックス105（横5）が外れる編集と、割当のある削除は拒否
            int locationId = Convert.ToInt32(locationService.searchLocationData().Rows[0]["location_id"]);
            mappingService.createMapping(userId, locationId, 105, 5, 1);
            // The test goes on using settings, so it relies on GetInstance handing back the same
            // form.
            Click(main, "locationSettingsButton");
            DataGridView locationDataList = Find<DataGridView>(settings, "locationDataList");
            locationDataList.CurrentCell = locationDataList.Rows[0].Cells[1];
            Messages.Clear();
            // Width 4 would drop column 5, where box 105 is mapped, so the edit is refused. The
            // delete is refused while the mapping exists, and box_width stays 10.
            input("001", "1階", "8", "4", "locationEditButton");
            input("001", "1階", "8", "5", "locationDeleteButton");
            Assert.Equal(new[] { "変更前のボックスに割り当てられているデータが存在します。ご確認の上再度ご入力をお願いいたします。",
                "この場所には割り当てされたデータが存在します。ご確認の上再度ご入力をお願いいたします。" }, Messages);
            Assert.Equal(10L, locationService.searchLocationData().Rows[0]["box_width"]);

            // Width 5 still keeps column 5, so this edit goes through. deleteMappingById is then
            // given the user ID to free the location.
            input("001", "1階", "8", "5", "locationEditButton");
            mappingService.deleteMappingById(userId);
            input("001", "1階", "8", "5", "locationDeleteButton");
            Assert.Equal("設置場所に関する情報の削除に成功しました。", Messages.Last());
            Assert.Empty(locationService.searchLocationData().Rows);
            // Deleting the only location clears MainMenu's labels and empties its box grid while
            // settings is still open.
            Assert.Equal("", main.boxTypeHeight.Text);
            Assert.Equal("", main.boxesAddressLabel.Text);
            Assert.Equal(0, Find<DataGridView>(main, "boxTable").ColumnCount);

            // 他の設置場所と同じ名前への編集は拒否
            input("001", "1階", "8", "10", "locationRegistrationButton");
            input("002", "2階", "8", "10", "locationRegistrationButton");
            // Row 0 is taken to be the first location, and renaming it to the second location's
            // name is refused.
            locationDataList.CurrentCell = locationDataList.Rows[0].Cells[1];
            input("001", "2階", "8", "10", "locationEditButton");
            Assert.Equal("既に同じ名前の設置個所が登録されています。", Messages.Last());
            Assert.Equal("1階", locationService.searchLocationData().Rows[0]["location_name"]);
            Click(settings, "backToMainMenuButton");
        }

        [Fact]
        public void ChangePassword_WrongCurrentPasswordIsRefused_NewPasswordLogsIn()
        {
            // 管理ユーザーがまだ無い
            new ManagementUserMasterDAO().CreateTable();
            ChangePassword noAdmin = ChangePassword.GetInstance();
            noAdmin.Show();
            Find<TextBox>(noAdmin, "currentPasswordText").Text = "password!";
            Find<TextBox>(noAdmin, "newPasswordText").Text = "newpass";
            Find<TextBox>(noAdmin, "passwordConfirmText").Text = "newpass";
            Click(noAdmin, "changePasswordButton");
            Assert.Equal("管理ユーザーが見つかりませんでした。管理者へお問い合わせください", Find<Label>(noAdmin, "errorMessage").Text);

            Login login = new Login();
            login.Show();
            // The login succeeds although the table was empty, so the admin row with the old
            // password comes from the login path.
            LoginTests.LogIn(login, "admin", "password!");
            // Single needs exactly one open MainMenu, which holds because FormTestBase.Dispose
            // disposes the MainMenu forms of earlier tests.
            Click(Application.OpenForms.Cast<Form>().OfType<MainMenu>().Single(), "changePasswordButton");
            ChangePassword changePassword = ChangePassword.GetInstance();
            // Types the same value into the new and confirm boxes, so only the current-password
            // check can fail.
            Action<string, string> change = (current, next) =>
            {
                Find<TextBox>(changePassword, "currentPasswordText").Text = current;
                Find<TextBox>(changePassword, "newPasswordText").Text = next;
                Find<TextBox>(changePassword, "passwordConfirmText").Text = next;
                Click(changePassword, "changePasswordButton");
            };

            change("wrong", "newpass");
            Assert.Contains("・現在使用しているパスワードが異なります。", Find<Label>(changePassword, "errorMessage").Text);
            change("password!", "newpass");
            Assert.Equal(new[] { "パスワードの変更が完了しました。" }, Messages);
            Click(changePassword, "backButton");

            Login again = new Login();
            again.Show();
            // With a fresh Login, the old password now brings up the error label, and only the new
            // one hides the form.
            LoginTests.LogIn(again, "admin", "password!");
            Assert.True(Find<Label>(again, "errorMessage").Visible);
            LoginTests.LogIn(again, "admin", "newpass");
            Assert.False(again.Visible);
        }
    }
}
