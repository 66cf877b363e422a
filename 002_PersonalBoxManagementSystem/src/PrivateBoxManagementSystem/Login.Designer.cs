namespace PrivateBoxManagementSystem
{
    partial class Login
    {
        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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

        /// <summary>
        /// デザイナー サポートに必要なメソッドです。
        /// </summary>
        private void InitializeComponent()
        {
            this.loginButton = new System.Windows.Forms.Button();
            this.passwordText = new System.Windows.Forms.TextBox();
            this.userIdText = new System.Windows.Forms.TextBox();
            this.userIdLabel = new System.Windows.Forms.Label();
            this.passwordLabel = new System.Windows.Forms.Label();
            this.titleLabel = new System.Windows.Forms.Label();
            this.backGround = new System.Windows.Forms.Panel();
            this.originMessage = new System.Windows.Forms.Label();
            this.errorMessage = new System.Windows.Forms.Label();
            this.loginFormBackGround = new System.Windows.Forms.Panel();
            this.checkShowPassword = new System.Windows.Forms.CheckBox();
            this.backGround.SuspendLayout();
            this.loginFormBackGround.SuspendLayout();
            this.SuspendLayout();
            // 
            // loginButton
            // 
            this.loginButton.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.loginButton.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(108, 155, 210);
            this.loginButton.FlatAppearance.BorderSize = 2;
            this.loginButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.loginButton.Font = new System.Drawing.Font("游ゴシック", 9F, System.Drawing.FontStyle.Bold);
            this.loginButton.ForeColor = System.Drawing.SystemColors.ButtonHighlight;
            this.loginButton.Location = new System.Drawing.Point(214, 78);
            this.loginButton.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.loginButton.Name = "loginButton";
            this.loginButton.Size = new System.Drawing.Size(97, 32);
            this.loginButton.TabIndex = 3;
            this.loginButton.Text = "ログイン";
            this.loginButton.UseVisualStyleBackColor = false;
            this.loginButton.Click += new System.EventHandler(this.loginButtonClick);
            // 
            // passwordText
            // 
            this.passwordText.Location = new System.Drawing.Point(87, 33);
            this.passwordText.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.passwordText.Name = "passwordText";
            this.passwordText.PasswordChar = '・';
            this.passwordText.Size = new System.Drawing.Size(224, 18);
            this.passwordText.TabIndex = 2;
            // 
            // userIdText
            // 
            this.userIdText.Location = new System.Drawing.Point(87, 11);
            this.userIdText.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.userIdText.Name = "userIdText";
            this.userIdText.Size = new System.Drawing.Size(224, 18);
            this.userIdText.TabIndex = 1;
            // 
            // userIdLabel
            // 
            this.userIdLabel.AutoSize = true;
            this.userIdLabel.BackColor = System.Drawing.SystemColors.Window;
            this.userIdLabel.Font = new System.Drawing.Font("游ゴシック", 7F, System.Drawing.FontStyle.Bold);
            this.userIdLabel.Location = new System.Drawing.Point(23, 13);
            this.userIdLabel.Name = "userIdLabel";
            this.userIdLabel.Size = new System.Drawing.Size(57, 13);
            this.userIdLabel.TabIndex = 3;
            this.userIdLabel.Text = "ログインID";
            // 
            // passwordLabel
            // 
            this.passwordLabel.AutoSize = true;
            this.passwordLabel.BackColor = System.Drawing.SystemColors.Window;
            this.passwordLabel.Font = new System.Drawing.Font("游ゴシック", 7F, System.Drawing.FontStyle.Bold);
            this.passwordLabel.Location = new System.Drawing.Point(24, 38);
            this.passwordLabel.Name = "passwordLabel";
            this.passwordLabel.Size = new System.Drawing.Size(57, 13);
            this.passwordLabel.TabIndex = 4;
            this.passwordLabel.Text = "パスワード";
            // 
            // titleLabel
            // 
            this.titleLabel.AutoSize = true;
            this.titleLabel.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.titleLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.titleLabel.Font = new System.Drawing.Font("游ゴシック", 15F, System.Drawing.FontStyle.Bold);
            this.titleLabel.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            this.titleLabel.Location = new System.Drawing.Point(97, 54);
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
            this.backGround.Size = new System.Drawing.Size(528, 274);
            this.backGround.TabIndex = 0;
            // 
            // originMessage
            // 
            this.originMessage.AutoSize = true;
            this.originMessage.Location = new System.Drawing.Point(94, 210);
            this.originMessage.Name = "originMessage";
            this.originMessage.Size = new System.Drawing.Size(0, 12);
            this.originMessage.TabIndex = 8;
            this.originMessage.Visible = false;
            // 
            // errorMessage
            // 
            this.errorMessage.AutoSize = true;
            this.errorMessage.ForeColor = System.Drawing.Color.Red;
            this.errorMessage.Location = new System.Drawing.Point(94, 193);
            this.errorMessage.Name = "errorMessage";
            this.errorMessage.Size = new System.Drawing.Size(0, 12);
            this.errorMessage.TabIndex = 7;
            this.errorMessage.Visible = false;
            // 
            // loginFormBackGround
            // 
            this.loginFormBackGround.BackColor = System.Drawing.SystemColors.Window;
            this.loginFormBackGround.Controls.Add(this.checkShowPassword);
            this.loginFormBackGround.Controls.Add(this.passwordText);
            this.loginFormBackGround.Controls.Add(this.userIdText);
            this.loginFormBackGround.Controls.Add(this.userIdLabel);
            this.loginFormBackGround.Controls.Add(this.passwordLabel);
            this.loginFormBackGround.Controls.Add(this.loginButton);
            this.loginFormBackGround.Font = new System.Drawing.Font("Yu Gothic UI", 6F);
            this.loginFormBackGround.Location = new System.Drawing.Point(94, 82);
            this.loginFormBackGround.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.loginFormBackGround.Name = "loginFormBackGround";
            this.loginFormBackGround.Size = new System.Drawing.Size(334, 118);
            this.loginFormBackGround.TabIndex = 6;
            // 
            // checkShowPassword
            // 
            this.checkShowPassword.AutoSize = true;
            this.checkShowPassword.Font = new System.Drawing.Font("Yu Gothic UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.checkShowPassword.Location = new System.Drawing.Point(198, 56);
            this.checkShowPassword.Name = "checkShowPassword";
            this.checkShowPassword.Size = new System.Drawing.Size(113, 17);
            this.checkShowPassword.TabIndex = 7;
            this.checkShowPassword.TabStop = false;
            this.checkShowPassword.Text = "パスワードを表示する";
            this.checkShowPassword.UseVisualStyleBackColor = true;
            this.checkShowPassword.CheckedChanged += new System.EventHandler(this.checkShowPassword_CheckedChanged);
            // 
            // Login
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(520, 255);
            this.Controls.Add(this.backGround);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.MaximizeBox = false;
            this.Name = "Login";
            this.Text = "パーソナルボックス管理システム\u3000ログイン画面";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.LoginFormClosed);
            this.backGround.ResumeLayout(false);
            this.backGround.PerformLayout();
            this.loginFormBackGround.ResumeLayout(false);
            this.loginFormBackGround.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Button loginButton;
        private System.Windows.Forms.TextBox passwordText;
        private System.Windows.Forms.TextBox userIdText;
        private System.Windows.Forms.Label userIdLabel;
        private System.Windows.Forms.Label passwordLabel;
        private System.Windows.Forms.Label titleLabel;
        private System.Windows.Forms.Panel backGround;
        private System.Windows.Forms.Panel loginFormBackGround;
        private System.Windows.Forms.Label errorMessage;
        private System.Windows.Forms.Label originMessage;
        private System.Windows.Forms.CheckBox checkShowPassword;
    }
}
