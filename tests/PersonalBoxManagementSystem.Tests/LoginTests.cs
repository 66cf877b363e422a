/*
 * Drives the Login form in an empty work folder. A wrong password, an unknown ID and a blank
 * password each keep the form open with an error label. The right admin password hides the form
 * and opens a visible MainMenu with no message box.
 */
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace PrivateBoxManagementSystem.Tests
{
    public class LoginTests : FormTestBase
    {
        /// <summary>ログイン画面で入力してログインボタンを押す</summary>
        internal static void LogIn(Login login, string loginId, string password)
        {
            Find<TextBox>(login, "userIdText").Text = loginId;
            Find<TextBox>(login, "passwordText").Text = password;
            Click(login, "loginButton");
        }

        [Fact]
        public void FirstStartCreatesAdmin_WrongPasswordIsRefused_RightOneOpensMainMenu()
        {
            Login login = new Login();
            login.Show();

            LogIn(login, "admin", "wrong");
            Label errorMessage = Find<Label>(login, "errorMessage");
            Assert.True(errorMessage.Visible);
            Assert.StartsWith("ログインに失敗しました。", errorMessage.Text);
            // Even after a failed first try, exactly one management user row exists, so the login
            // path itself creates that user.
            Assert.Equal(1, new ManagementUserMasterDAO().searchManagementUser().Rows.Count);
            Assert.DoesNotContain(Application.OpenForms.Cast<Form>(), f => f is MainMenu);

            LogIn(login, "nobody", "password!");
            Assert.StartsWith("ログインに失敗しました。", errorMessage.Text);

            LogIn(login, "admin", "");
            Assert.Equal("パスワードを入力してください。", errorMessage.Text);

            LogIn(login, "admin", "password!");
            Assert.False(login.Visible);
            Assert.Contains(Application.OpenForms.Cast<Form>(), f => f is MainMenu && f.Visible);
            Assert.Empty(Messages);
        }
    }
}
