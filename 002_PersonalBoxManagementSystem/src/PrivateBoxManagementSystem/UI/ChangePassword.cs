/*
 * A Windows Forms screen that changes the management user's password. The change button validates
 * the three text boxes, then loads user 1 and re-derives a PBKDF2 hash of the typed current
 * password with the stored salt. It compares that hash with the stored one. If no errors were
 * collected, it makes a fresh salt, hashes the new password and writes both back. A single
 * instance is created statically and reused: the back button, a successful change and the close
 * box all reset the fields, and closing only hides the form.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SQLite;
using System.Windows.Forms;
using System.Security.Cryptography;
using PrivateBoxManagementSystem.Validation;
using System.Drawing;

namespace PrivateBoxManagementSystem.UI
{
    /// <summary>
    /// パスワード変更画面
    /// </summary>
    public class ChangePassword : Form
    {
        // 管理ユーザ処理呼び出し用オブジェクト
        private ManagementUserMasterDAO managementUserMasterService = new ManagementUserMasterDAO();

        // 入力チェック用
        private InputValidator inputValidator = new InputValidator();

        // ログインパスワード
        private int saltSize = 32;
        /// <summary>
        /// Stored hashes can only be checked when hashSize and iteration match the values used to
        /// create them, so changing either makes every existing password fail the comparison.
        /// </summary>
        private int hashSize = 32;
        private int iteration = 10000;

        #region "画面の処理"
        /// <summary>
        /// 「戻る」ボタン押下時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void backButtonClick(System.Object sender, System.EventArgs e)
        {
            // Clearing the fields before hiding means the reused instance opens empty the next
            // time it is shown.
            formInitialization();
            this.Visible = false;
        }

        /// <summary>
        /// 「パスワード変更」ボタン押下時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void changePasswordButtonClick(System.Object sender, System.EventArgs e)
        {
            // Validation messages and the current-password mismatch go into one list so they are
            // shown together. A SQLiteException from the lookup or the update ends in the catch
            // below.
            try
            {
                // エラーメッセージ格納用リスト
                // 入力チェックメソッド呼び出し
                List<string> errorMessageList = inputValidator.validateInputPassword(currentPasswordText.Text, newPasswordText.Text, passwordConfirmText.Text);

                // DBから管理ユーザ情報取得
                System.Data.DataTable dt = managementUserMasterService.searchManagementUserById(1);
                // Row 0 holds the Base64 hash in column 2 and the salt bytes in column 3. The else
                // branch hashes the typed current password with that salt and compares the Base64
                // text, so a match needs the same password, salt, size and iteration count.
                if (dt.Rows.Count == 0)
                {
                    errorMessageList.Add("管理ユーザーが見つかりませんでした。管理者へお問い合わせください");
                }
                // 現在のパスワードと、入力されたパスワードを突き合わせる
                else if (!Convert.ToBase64String(CreatePBKDF2Hash(currentPasswordText.Text, (byte[])dt.Rows[0][3], hashSize, iteration)).Equals(dt.Rows[0][2].ToString()))
                {
                    errorMessageList.Add("・現在使用しているパスワードが異なります。再度ご確認をお願いします。");
                }

                // エラーメッセージがあった場合はイベント終了
                if (errorMessageList.Count != 0)
                {
                    // エラーメッセージ表示
                    errorMessage.Visible = true;
                    // Messages are joined with line breaks, so a validation error plus a wrong
                    // current password show as two lines.
                    errorMessage.Text = string.Join("\n", errorMessageList);
                    return;
                }

                // 管理ユーザ情報のパスワードを更新
                if (!updateManagementUser())
                {
                    // A false result from the update is reported the same way as a
                    // SQLiteException.
                    MessageBox.Show("データベースへの接続に失敗しました。");
                    return;
                }

                // パスワード変更完了を通知
                MessageBox.Show("パスワードの変更が完了しました。");
                // 変更成功時、戻るボタン押下時と同様の処理を行う
                formInitialization();
            }
            // データベースアクセスに失敗した場合
            catch (SQLiteException)
            {
                MessageBox.Show("データベースへの接続に失敗しました。");
            }
        }

        /// <summary>
        /// パスワードを管理ユーザに更新
        /// </summary>
        private Boolean updateManagementUser()
        {
            // ソルトを作成、ハスを計算
            byte[] salt = CreateSalt(saltSize);
            // A new salt is made on every change and stored beside the hash, so a later check can
            // re-derive the same bytes from it.
            String hash = Convert.ToBase64String(CreatePBKDF2Hash(newPasswordText.Text, salt, hashSize, iteration));
            // The fixed id 1 matches the one used for the lookup in changePasswordButtonClick.
            return managementUserMasterService.updateManagementUser(1, hash, salt);
        }

        /// <summary>
        /// ソルトを取得
        /// </summary>
        /// <param name="size"></param>
        /// <returns>salt</returns>
        public static byte[] CreateSalt(int size)
        {
            byte[] salt = new byte[size];
            // The cryptographic generator fills every byte of the array. With saltSize 32, this
            // gives a 32-byte salt.
            using (RNGCryptoServiceProvider provider = new RNGCryptoServiceProvider())
            {
                provider.GetBytes(salt);
            }
            return salt;
        }

        /// <summary>
        /// ログインパスワードをハッシュ化
        /// </summary>
        /// <param name="password"></param>
        /// <param name="salt"></param>
        /// <param name="size"></param>
        /// <param name="iteration"></param>
        /// <returns>hash</returns>
        static byte[] CreatePBKDF2Hash(string password, byte[] salt, int size, int iteration)
        {
            // Derivation is deterministic: equal password, salt, iteration count and size always
            // give equal bytes, which the comparison relies on.
            using (System.Security.Cryptography.Rfc2898DeriveBytes deriveBytes = new System.Security.Cryptography.Rfc2898DeriveBytes(password, salt, iteration))
            {
                return deriveBytes.GetBytes(size);
            }
        }

        /// <summary>
        /// パスワード変更画面「×」ボタン押下時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void changePasswordFormClosed(Object sender, FormClosingEventArgs e)
        {
            formInitialization();
            // Cancelling the close keeps the shared instance undisposed, so GetInstance can hand
            // it out again. Hiding it then stands in for closing.
            e.Cancel = true;
            this.Visible = false;
        }

        /// <summary>
        /// 初期化関数
        /// </summary>
        private void formInitialization()
        {
            // テキストボックス内を初期化
            currentPasswordText.Text = string.Empty;
            newPasswordText.Text = string.Empty;
            passwordConfirmText.Text = string.Empty;
            errorMessage.Text = string.Empty;
            checkShowPassword.Checked = false;

            // 初期フォーカスを現在のパスワードテキストボックスに設定
            currentPasswordText.Focus();
        }
        #endregion

        /// <summary>
        /// パスワード表示チェックボックス変更時
        /// </summary>
        private void checkShowPassword_CheckedChanged(object sender, EventArgs e)
        {
            // チェックボックスの値を見て、文字表示かどうかを判断
            char passwordChar = checkShowPassword.Checked ? '\0' : '・';
            // '\0' shows the typed characters; '・' masks them. The same setting is applied to all
            // three boxes.
            currentPasswordText.PasswordChar = passwordChar;
            newPasswordText.PasswordChar = passwordChar;
            passwordConfirmText.PasswordChar = passwordChar;
        }
        /// <summary>
        /// シングルトンパターン
        /// </summary>
        private static ChangePassword _changePassword = new ChangePassword();
        /// <summary>
        /// シングルトンパターン
        /// </summary>
        private ChangePassword()
        {
            // The constructor is private, so the static field is the only place an instance is
            // created.
            InitializeComponent();
        }
        /// <summary> 
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージド リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region Windows フォーム デザイナーで生成されたコード
        private Button changePasswordButton;
        private TextBox currentPasswordText;
        private Label currentPassword;
        private Label newPasswordLabel;
        private Label titleLabel;
        private IContainer components;
        private Panel backGround;
        private Panel loginFormBackGround;
        private Label errorMessage;
        private Label originMessage;
        private Button backButton;
        private TextBox newPasswordText;
        private Label passwordConfirm;
        private TextBox passwordConfirmText;
        private CheckBox checkShowPassword;

        /// <summary>
        /// The tab order runs through the three text boxes (1–3), then the change button (4) and
        /// the back button (5). The show-password checkbox is taken out of tabbing.
        /// </summary>
        private void InitializeComponent()
        {
            this.changePasswordButton = new System.Windows.Forms.Button();
            this.currentPasswordText = new System.Windows.Forms.TextBox();
            this.currentPassword = new System.Windows.Forms.Label();
            this.newPasswordLabel = new System.Windows.Forms.Label();
            this.titleLabel = new System.Windows.Forms.Label();
            this.backGround = new System.Windows.Forms.Panel();
            this.originMessage = new System.Windows.Forms.Label();
            this.errorMessage = new System.Windows.Forms.Label();
            this.loginFormBackGround = new System.Windows.Forms.Panel();
            this.passwordConfirmText = new System.Windows.Forms.TextBox();
            this.backButton = new System.Windows.Forms.Button();
            this.newPasswordText = new System.Windows.Forms.TextBox();
            this.passwordConfirm = new System.Windows.Forms.Label();
            this.checkShowPassword = new System.Windows.Forms.CheckBox();
            this.backGround.SuspendLayout();
            this.loginFormBackGround.SuspendLayout();
            this.SuspendLayout();
            // 
            // changePasswordButton
            // 
            this.changePasswordButton.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.changePasswordButton.FlatAppearance.BorderColor = Color.FromArgb(108, 155, 210);
            this.changePasswordButton.FlatAppearance.BorderSize = 2;
            this.changePasswordButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.changePasswordButton.Font = new System.Drawing.Font("游ゴシック", 9f, System.Drawing.FontStyle.Bold);
            this.changePasswordButton.ForeColor = System.Drawing.SystemColors.ButtonHighlight;
            this.changePasswordButton.Location = new System.Drawing.Point(227, 103);
            this.changePasswordButton.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.changePasswordButton.Name = "changePasswordButton";
            this.changePasswordButton.Size = new System.Drawing.Size(91, 32);
            this.changePasswordButton.TabIndex = 4;
            this.changePasswordButton.Text = "変更";
            this.changePasswordButton.UseVisualStyleBackColor = false;
            this.changePasswordButton.Click += new System.EventHandler(this.changePasswordButtonClick);
            // 
            // currentPasswordText
            // 
            this.currentPasswordText.Location = new System.Drawing.Point(94, 9);
            this.currentPasswordText.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.currentPasswordText.Name = "currentPasswordText";
            this.currentPasswordText.PasswordChar = '・';
            this.currentPasswordText.Size = new System.Drawing.Size(224, 18);
            this.currentPasswordText.TabIndex = 1;
            // 
            // currentPassword
            // 
            this.currentPassword.AutoSize = true;
            this.currentPassword.BackColor = System.Drawing.SystemColors.Window;
            this.currentPassword.Font = new System.Drawing.Font("游ゴシック", 7f, System.Drawing.FontStyle.Bold);
            this.currentPassword.Location = new System.Drawing.Point(4, 11);
            this.currentPassword.Name = "currentPassword";
            this.currentPassword.Size = new System.Drawing.Size(87, 13);
            this.currentPassword.TabIndex = 3;
            this.currentPassword.Text = "現在のパスワード";
            // 
            // newPasswordLabel
            // 
            this.newPasswordLabel.AutoSize = true;
            this.newPasswordLabel.BackColor = System.Drawing.SystemColors.Window;
            this.newPasswordLabel.Font = new System.Drawing.Font("游ゴシック", 7f, System.Drawing.FontStyle.Bold);
            this.newPasswordLabel.Location = new System.Drawing.Point(5, 33);
            this.newPasswordLabel.Name = "newPasswordLabel";
            this.newPasswordLabel.Size = new System.Drawing.Size(87, 13);
            this.newPasswordLabel.TabIndex = 4;
            this.newPasswordLabel.Text = "新しいパスワード";
            // 
            // titleLabel
            // 
            this.titleLabel.AutoSize = true;
            this.titleLabel.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.titleLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.titleLabel.Font = new System.Drawing.Font("游ゴシック", 15f, System.Drawing.FontStyle.Bold);
            this.titleLabel.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            this.titleLabel.Location = new System.Drawing.Point(96, 45);
            this.titleLabel.Name = "titleLabel";
            this.titleLabel.Size = new System.Drawing.Size(310, 26);
            this.titleLabel.TabIndex = 5;
            this.titleLabel.Text = "パーソナルボックス管理システム";
            // 
            // backGround
            // 
            this.backGround.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.backGround.Controls.Add(this.originMessage);
            this.backGround.Controls.Add(this.errorMessage);
            this.backGround.Controls.Add(this.loginFormBackGround);
            this.backGround.Controls.Add(this.titleLabel);
            this.backGround.Location = new System.Drawing.Point(-1, 0);
            this.backGround.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.backGround.Name = "backGround";
            this.backGround.Size = new System.Drawing.Size(534, 287);
            this.backGround.TabIndex = 0;
            // 
            // originMessage
            // 
            this.originMessage.AutoSize = true;
            this.originMessage.Location = new System.Drawing.Point(103, 237);
            this.originMessage.Name = "originMessage";
            this.originMessage.Size = new System.Drawing.Size(0, 12);
            this.originMessage.TabIndex = 8;
            this.originMessage.Visible = false;
            // 
            // errorMessage
            // 
            this.errorMessage.AutoSize = true;
            this.errorMessage.ForeColor = System.Drawing.Color.Red;
            this.errorMessage.Location = new System.Drawing.Point(103, 220);
            this.errorMessage.Name = "errorMessage";
            this.errorMessage.Size = new System.Drawing.Size(0, 12);
            this.errorMessage.TabIndex = 7;
            this.errorMessage.Visible = false;
            // 
            // loginFormBackGround
            // 
            this.loginFormBackGround.BackColor = System.Drawing.SystemColors.Window;
            this.loginFormBackGround.Controls.Add(this.checkShowPassword);
            this.loginFormBackGround.Controls.Add(this.passwordConfirmText);
            this.loginFormBackGround.Controls.Add(this.backButton);
            this.loginFormBackGround.Controls.Add(this.newPasswordText);
            this.loginFormBackGround.Controls.Add(this.passwordConfirm);
            this.loginFormBackGround.Controls.Add(this.currentPasswordText);
            this.loginFormBackGround.Controls.Add(this.changePasswordButton);
            this.loginFormBackGround.Controls.Add(this.currentPassword);
            this.loginFormBackGround.Controls.Add(this.newPasswordLabel);
            this.loginFormBackGround.Font = new System.Drawing.Font("Yu Gothic UI", 6F);
            this.loginFormBackGround.Location = new System.Drawing.Point(94, 73);
            this.loginFormBackGround.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.loginFormBackGround.Name = "loginFormBackGround";
            this.loginFormBackGround.Size = new System.Drawing.Size(334, 145);
            this.loginFormBackGround.TabIndex = 6;
            // 
            // passwordConfirmText
            // 
            this.passwordConfirmText.Location = new System.Drawing.Point(94, 57);
            this.passwordConfirmText.Name = "passwordConfirmText";
            this.passwordConfirmText.PasswordChar = '・';
            this.passwordConfirmText.Size = new System.Drawing.Size(224, 18);
            this.passwordConfirmText.TabIndex = 3;
            // 
            // backButton
            // 
            this.backButton.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            this.backButton.FlatAppearance.BorderColor = System.Drawing.SystemColors.ButtonShadow;
            this.backButton.FlatAppearance.BorderSize = 2;
            this.backButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.backButton.Font = new System.Drawing.Font("游ゴシック", 9F, System.Drawing.FontStyle.Bold);
            this.backButton.ForeColor = System.Drawing.SystemColors.ButtonShadow;
            this.backButton.Location = new System.Drawing.Point(11, 103);
            this.backButton.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.backButton.Name = "backButton";
            this.backButton.Size = new System.Drawing.Size(74, 32);
            this.backButton.TabIndex = 5;
            this.backButton.Text = "戻る";
            this.backButton.UseVisualStyleBackColor = false;
            this.backButton.Click += new System.EventHandler(this.backButtonClick);
            // 
            // newPasswordText
            // 
            this.newPasswordText.Location = new System.Drawing.Point(94, 33);
            this.newPasswordText.Name = "newPasswordText";
            this.newPasswordText.PasswordChar = '・';
            this.newPasswordText.Size = new System.Drawing.Size(224, 18);
            this.newPasswordText.TabIndex = 2;
            // 
            // passwordConfirm
            // 
            this.passwordConfirm.AutoSize = true;
            this.passwordConfirm.Font = new System.Drawing.Font("游ゴシック", 7f, System.Drawing.FontStyle.Bold);
            this.passwordConfirm.Location = new System.Drawing.Point(8, 57);
            this.passwordConfirm.Name = "passwordConfirm";
            this.passwordConfirm.Size = new System.Drawing.Size(77, 13);
            this.passwordConfirm.TabIndex = 5;
            this.passwordConfirm.Text = "パスワード確認";
            // 
            // checkShowPassword
            // 
            this.checkShowPassword.AutoSize = true;
            this.checkShowPassword.Font = new System.Drawing.Font("Yu Gothic UI", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.checkShowPassword.Location = new System.Drawing.Point(205, 81);
            this.checkShowPassword.Name = "checkShowPassword";
            this.checkShowPassword.Size = new System.Drawing.Size(113, 17);
            this.checkShowPassword.TabIndex = 6;
            this.checkShowPassword.TabStop = false;
            this.checkShowPassword.Text = "パスワードを表示する";
            this.checkShowPassword.UseVisualStyleBackColor = true;
            this.checkShowPassword.CheckedChanged += new System.EventHandler(this.checkShowPassword_CheckedChanged);
            // 
            // ChangePassword
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(520, 277);
            this.Controls.Add(this.backGround);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.MaximizeBox = false;
            this.Name = "ChangePassword";
            this.Text = "パーソナルボックス管理システム　パスワード変更画面";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.changePasswordFormClosed);
            this.backGround.ResumeLayout(false);
            this.backGround.PerformLayout();
            this.loginFormBackGround.ResumeLayout(false);
            this.loginFormBackGround.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Returns the shared instance made when the class is initialized. Callers show and hide it
        /// rather than constructing new forms.
        /// </summary>
        public static ChangePassword GetInstance()
        {
            return _changePassword;
        }
    }
}
