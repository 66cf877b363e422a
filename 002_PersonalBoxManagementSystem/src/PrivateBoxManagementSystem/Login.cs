/*
 * Runs the login screen. A button click first checks that the password is not empty, then makes
 * sure the management-user table exists. If that table has no rows, it adds an "admin" account
 * with a random salt. It then looks up the entered login ID, rebuilds a PBKDF2 hash from the
 * entered password and that row's stored salt, and compares it with the stored Base64 hash. On a
 * match it hides this form and opens MainMenu. Closing this form ends the whole application, and
 * the checkbox switches password masking on and off.
 */
using PrivateBoxManagementSystem.Validation;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Security.Cryptography;
using System.Windows.Forms;

/// <summary>
/// ログイン画面クラス
/// </summary>
namespace PrivateBoxManagementSystem
{
    public partial class Login : Form
    {
        /// <summary>
        /// Every database step of the click handler goes through this DAO: table creation, the
        /// empty-table check, seeding and the lookup by login ID.
        /// </summary>
        ManagementUserMasterDAO managementUserMasterService = new ManagementUserMasterDAO();

        SelectedValidator validator = new SelectedValidator();

        InputValidator inputValidator = new InputValidator();
        public Login()
        {
            InitializeComponent();
        }

        /// <summary>
        /// ログインボタンクリック時の処理
        /// </summary>
        /// <param name="sender">イベントを送信したオブジェクト</param>
        /// <param name="e">イベントデータ</param>
        private void loginButtonClick(object sender, EventArgs e)
        {
            try
            {
                // Seeding and verifying both use these two constants. If either changes, hashes
                // already stored can no longer match a newly computed one.
                const int HASH_SIZE = 32;
                const int ITERATIONS = 10000;
                // Only the password is checked here. An empty login ID reaches the lookup below
                // and fails there with the general login error.
                List<string> validate = inputValidator.validateInputLoginData(passwordText.Text);
                if (validate.Count != 0)
                {
                    errorMessage.Visible = true;
                    errorMessage.Text = string.Join("\n", validate);
                    return;
                }
                // This must run before the searches below, so that a fresh database has a table to
                // query.
                managementUserMasterService.CreateTable();

                // This only runs while the table is empty. The new account gets a 24-byte salt
                // from the cryptographic random generator, and the hash is stored as Base64.
                if (managementUserMasterService.searchManagementUser().Rows.Count == 0)
                {
                    byte[] salt = new byte[24];
                    using (var rng = new RNGCryptoServiceProvider())
                    {
                        rng.GetBytes(salt);
                    }
                    string hash = Convert.ToBase64String(CreatePBKDF2Hash("password!", salt, HASH_SIZE, ITERATIONS));
                    managementUserMasterService.InsertManagementUser("admin", hash, salt);
                }
                // An unknown ID shows the same message as a wrong password, so the two failures
                // look alike to the user.
                if (managementUserMasterService.searchManagementUserByLoginId(userIdText.Text).Rows.Count == 0)
                {
                    errorMessage.Visible = true;
                    errorMessage.Text = "ログインに失敗しました。ログインIDかパスワードに誤りがあります。\n大変お手数ですが、再度ご入力をお願いいたします。";
                    return;
                }
                // Column 3 of the found row holds the salt as a byte array, and it is cast back to
                // byte[] to rebuild the hash. The row is fetched again for each use.
                string inputHash = Convert.ToBase64String(CreatePBKDF2Hash(passwordText.Text, (byte[])managementUserMasterService.searchManagementUserByLoginId(userIdText.Text).Rows[0][3], HASH_SIZE, ITERATIONS));
                // Column 2 holds the stored Base64 hash, so two Base64 strings are compared. 32
                // bytes always encode to 44 characters.
                if (!managementUserMasterService.searchManagementUserByLoginId(userIdText.Text).Rows[0][2].ToString().Equals(inputHash))
                {
                    errorMessage.Visible = true;
                    errorMessage.Text = "ログインに失敗しました。ログインIDかパスワードに誤りがあります。\n大変お手数ですが、再度ご入力をお願いいたします。";
                    return;
                }
                // The form is hidden rather than closed, because closing fires LoginFormClosed,
                // which would exit the application.
                this.Visible = false;
                MainMenu mainMenuForm = new MainMenu();
                mainMenuForm.Show();
            }
            catch (SQLiteException)
            {
                // Only SQLiteException is caught here. Any other exception from the DAO or the
                // hashing leaves this handler.
                MessageBox.Show("データベースへの接続に失敗しました。");
                return;
            }
        }

        /// <summary>
        /// パスワードをハッシュ化する
        /// </summary>
        /// <param name="password">パスワード</param>
        /// <param name="salt">ソルト</param>
        /// <param name="size">サイズ</param>
        /// <param name="iteration">反復回数</param>
        /// <returns>ハッシュ化したバイト列</returns>
        static byte[] CreatePBKDF2Hash(string password, byte[] salt, int size, int iteration)
        {
            // This Rfc2898DeriveBytes constructor uses HMAC-SHA1. The same password, salt and
            // iteration count always give the same bytes, which is what makes the comparison work.
            using (var deriveBytes = new Rfc2898DeriveBytes(password, salt, iteration))
            {
                return deriveBytes.GetBytes(size);
            }
        }

        /// <summary>
        /// ログイン画面を閉じるときの処理
        /// </summary>
        /// <param name="sender">イベントを送信したオブジェクト</param>
        /// <param name="e">イベントデータ</param>
        private void LoginFormClosed(object sender, FormClosedEventArgs e)
        {
            // Login is not the form passed to Application.Run, so closing it alone would leave the
            // hidden TopMenu running. Exit ends the message loop.
            System.Windows.Forms.Application.Exit();
        }

        /// <summary>
        /// パスワード表示ボタンクリック時の処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void checkShowPassword_CheckedChanged(object sender, EventArgs e)
        {
            // A PasswordChar of '\0' turns masking off and shows the text as typed. Unchecking the
            // box puts the mask character back.
            char value = checkShowPassword.Checked ? '\0' : '・';
            this.passwordText.PasswordChar = value;
        }
    }
}
