namespace PrivateBoxManagementSystem
{
    partial class MainMenu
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
            this.backGround = new System.Windows.Forms.Panel();
            this.titleLabel = new System.Windows.Forms.Label();
            this.locationLabel = new System.Windows.Forms.Label();
            this.locationList = new System.Windows.Forms.ComboBox();
            this.boxesAddressCaption = new System.Windows.Forms.Label();
            this.boxesAddressLabel = new System.Windows.Forms.Label();
            this.boxTypeHeightCaption = new System.Windows.Forms.Label();
            this.boxTypeHeight = new System.Windows.Forms.Label();
            this.boxTypeWidthCaption = new System.Windows.Forms.Label();
            this.boxTypeWidth = new System.Windows.Forms.Label();
            this.boxTable = new System.Windows.Forms.DataGridView();
            this.conditionText = new System.Windows.Forms.TextBox();
            this.searchButton = new System.Windows.Forms.Button();
            this.userList = new System.Windows.Forms.DataGridView();
            this.allocateButton = new System.Windows.Forms.Button();
            this.releaseButton = new System.Windows.Forms.Button();
            this.locationSettingsButton = new System.Windows.Forms.Button();
            this.userSettingsButton = new System.Windows.Forms.Button();
            this.importButton = new System.Windows.Forms.Button();
            this.exportButton = new System.Windows.Forms.Button();
            this.outputButton = new System.Windows.Forms.Button();
            this.changePasswordButton = new System.Windows.Forms.Button();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.progressLabel = new System.Windows.Forms.Label();
            this.backGround.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.boxTable)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.userList)).BeginInit();
            this.SuspendLayout();
            // 
            // backGround
            // 
            this.backGround.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.backGround.Controls.Add(this.titleLabel);
            this.backGround.Controls.Add(this.locationLabel);
            this.backGround.Controls.Add(this.locationList);
            this.backGround.Controls.Add(this.boxesAddressCaption);
            this.backGround.Controls.Add(this.boxesAddressLabel);
            this.backGround.Controls.Add(this.boxTypeHeightCaption);
            this.backGround.Controls.Add(this.boxTypeHeight);
            this.backGround.Controls.Add(this.boxTypeWidthCaption);
            this.backGround.Controls.Add(this.boxTypeWidth);
            this.backGround.Controls.Add(this.boxTable);
            this.backGround.Controls.Add(this.conditionText);
            this.backGround.Controls.Add(this.searchButton);
            this.backGround.Controls.Add(this.userList);
            this.backGround.Controls.Add(this.allocateButton);
            this.backGround.Controls.Add(this.releaseButton);
            this.backGround.Controls.Add(this.locationSettingsButton);
            this.backGround.Controls.Add(this.userSettingsButton);
            this.backGround.Controls.Add(this.importButton);
            this.backGround.Controls.Add(this.exportButton);
            this.backGround.Controls.Add(this.outputButton);
            this.backGround.Controls.Add(this.changePasswordButton);
            this.backGround.Controls.Add(this.progressBar);
            this.backGround.Controls.Add(this.progressLabel);
            this.backGround.Location = new System.Drawing.Point(0, 0);
            this.backGround.Name = "backGround";
            this.backGround.Size = new System.Drawing.Size(1000, 620);
            this.backGround.TabIndex = 0;
            // 
            // titleLabel
            // 
            this.titleLabel.AutoSize = true;
            this.titleLabel.Font = new System.Drawing.Font("游ゴシック", 15F, System.Drawing.FontStyle.Bold);
            this.titleLabel.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            this.titleLabel.Location = new System.Drawing.Point(12, 9);
            this.titleLabel.Name = "titleLabel";
            this.titleLabel.Size = new System.Drawing.Size(200, 26);
            this.titleLabel.TabIndex = 1;
            this.titleLabel.Text = "ボックス管理画面";
            // 
            // locationLabel
            // 
            this.locationLabel.AutoSize = true;
            this.locationLabel.Location = new System.Drawing.Point(12, 50);
            this.locationLabel.Name = "locationLabel";
            this.locationLabel.Size = new System.Drawing.Size(60, 12);
            this.locationLabel.TabIndex = 2;
            this.locationLabel.Text = "設置場所";
            // 
            // locationList
            // 
            this.locationList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.locationList.Location = new System.Drawing.Point(80, 46);
            this.locationList.Name = "locationList";
            this.locationList.Size = new System.Drawing.Size(200, 20);
            this.locationList.TabIndex = 3;
            this.locationList.SelectedIndexChanged += new System.EventHandler(this.locationListSelectedIndexChanged);
            // 
            // boxesAddressCaption
            // 
            this.boxesAddressCaption.AutoSize = true;
            this.boxesAddressCaption.Location = new System.Drawing.Point(300, 50);
            this.boxesAddressCaption.Name = "boxesAddressCaption";
            this.boxesAddressCaption.Size = new System.Drawing.Size(110, 12);
            this.boxesAddressCaption.TabIndex = 4;
            this.boxesAddressCaption.Text = "ボックス群アドレス：";
            // 
            // boxesAddressLabel
            // 
            this.boxesAddressLabel.AutoSize = true;
            this.boxesAddressLabel.Location = new System.Drawing.Point(412, 50);
            this.boxesAddressLabel.Name = "boxesAddressLabel";
            this.boxesAddressLabel.Size = new System.Drawing.Size(40, 12);
            this.boxesAddressLabel.TabIndex = 5;
            this.boxesAddressLabel.Text = "";
            // 
            // boxTypeHeightCaption
            // 
            this.boxTypeHeightCaption.AutoSize = true;
            this.boxTypeHeightCaption.Location = new System.Drawing.Point(460, 50);
            this.boxTypeHeightCaption.Name = "boxTypeHeightCaption";
            this.boxTypeHeightCaption.Size = new System.Drawing.Size(110, 12);
            this.boxTypeHeightCaption.TabIndex = 6;
            this.boxTypeHeightCaption.Text = "ボックス個数（縦）：";
            // 
            // boxTypeHeight
            // 
            this.boxTypeHeight.AutoSize = true;
            this.boxTypeHeight.Location = new System.Drawing.Point(572, 50);
            this.boxTypeHeight.Name = "boxTypeHeight";
            this.boxTypeHeight.Size = new System.Drawing.Size(30, 12);
            this.boxTypeHeight.TabIndex = 7;
            this.boxTypeHeight.Text = "";
            // 
            // boxTypeWidthCaption
            // 
            this.boxTypeWidthCaption.AutoSize = true;
            this.boxTypeWidthCaption.Location = new System.Drawing.Point(610, 50);
            this.boxTypeWidthCaption.Name = "boxTypeWidthCaption";
            this.boxTypeWidthCaption.Size = new System.Drawing.Size(110, 12);
            this.boxTypeWidthCaption.TabIndex = 8;
            this.boxTypeWidthCaption.Text = "ボックス個数（横）：";
            // 
            // boxTypeWidth
            // 
            this.boxTypeWidth.AutoSize = true;
            this.boxTypeWidth.Location = new System.Drawing.Point(722, 50);
            this.boxTypeWidth.Name = "boxTypeWidth";
            this.boxTypeWidth.Size = new System.Drawing.Size(30, 12);
            this.boxTypeWidth.TabIndex = 9;
            this.boxTypeWidth.Text = "";
            // 
            // boxTable
            // 
            this.boxTable.AllowUserToAddRows = false;
            this.boxTable.AllowUserToDeleteRows = false;
            this.boxTable.AllowUserToResizeRows = false;
            this.boxTable.BackgroundColor = System.Drawing.SystemColors.Window;
            this.boxTable.ColumnHeadersDefaultCellStyle.BackColor = System.Drawing.Color.FromArgb(100, 155, 200);
            this.boxTable.ColumnHeadersDefaultCellStyle.ForeColor = System.Drawing.Color.White;
            this.boxTable.EnableHeadersVisualStyles = false;
            this.boxTable.MultiSelect = false;
            this.boxTable.ReadOnly = true;
            this.boxTable.DefaultCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.boxTable.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.boxTable.Location = new System.Drawing.Point(12, 80);
            this.boxTable.Name = "boxTable";
            this.boxTable.Size = new System.Drawing.Size(600, 440);
            this.boxTable.TabIndex = 10;
            this.boxTable.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.boxTableCellClick);
            // 
            // conditionText
            // 
            this.conditionText.Location = new System.Drawing.Point(630, 80);
            this.conditionText.Name = "conditionText";
            this.conditionText.Size = new System.Drawing.Size(250, 19);
            this.conditionText.TabIndex = 11;
            // 
            // searchButton
            // 
            this.searchButton.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.searchButton.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(108, 155, 210);
            this.searchButton.FlatAppearance.BorderSize = 2;
            this.searchButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.searchButton.Font = new System.Drawing.Font("游ゴシック", 9F, System.Drawing.FontStyle.Bold);
            this.searchButton.ForeColor = System.Drawing.SystemColors.ButtonHighlight;
            this.searchButton.Location = new System.Drawing.Point(890, 76);
            this.searchButton.Name = "searchButton";
            this.searchButton.Size = new System.Drawing.Size(98, 26);
            this.searchButton.TabIndex = 12;
            this.searchButton.Text = "検索";
            this.searchButton.UseVisualStyleBackColor = false;
            this.searchButton.Click += new System.EventHandler(this.searchButtonClick);
            // 
            // userList
            // 
            this.userList.AllowUserToAddRows = false;
            this.userList.AllowUserToDeleteRows = false;
            this.userList.AllowUserToResizeRows = false;
            this.userList.BackgroundColor = System.Drawing.SystemColors.Window;
            this.userList.ColumnHeadersDefaultCellStyle.BackColor = System.Drawing.Color.FromArgb(100, 155, 200);
            this.userList.ColumnHeadersDefaultCellStyle.ForeColor = System.Drawing.Color.White;
            this.userList.EnableHeadersVisualStyles = false;
            this.userList.MultiSelect = false;
            this.userList.ReadOnly = true;
            this.userList.RowHeadersVisible = false;
            this.userList.RowsDefaultCellStyle.BackColor = System.Drawing.Color.AliceBlue;
            this.userList.AlternatingRowsDefaultCellStyle.BackColor = System.Drawing.Color.White;
            this.userList.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.userList.Location = new System.Drawing.Point(630, 110);
            this.userList.Name = "userList";
            this.userList.Size = new System.Drawing.Size(358, 370);
            this.userList.TabIndex = 13;
            // 
            // allocateButton
            // 
            this.allocateButton.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.allocateButton.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(108, 155, 210);
            this.allocateButton.FlatAppearance.BorderSize = 2;
            this.allocateButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.allocateButton.Font = new System.Drawing.Font("游ゴシック", 9F, System.Drawing.FontStyle.Bold);
            this.allocateButton.ForeColor = System.Drawing.SystemColors.ButtonHighlight;
            this.allocateButton.Location = new System.Drawing.Point(630, 488);
            this.allocateButton.Name = "allocateButton";
            this.allocateButton.Size = new System.Drawing.Size(110, 32);
            this.allocateButton.TabIndex = 14;
            this.allocateButton.Text = "割当";
            this.allocateButton.UseVisualStyleBackColor = false;
            this.allocateButton.Click += new System.EventHandler(this.allocateButtonClick);
            // 
            // releaseButton
            // 
            this.releaseButton.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.releaseButton.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(108, 155, 210);
            this.releaseButton.FlatAppearance.BorderSize = 2;
            this.releaseButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.releaseButton.Font = new System.Drawing.Font("游ゴシック", 9F, System.Drawing.FontStyle.Bold);
            this.releaseButton.ForeColor = System.Drawing.SystemColors.ButtonHighlight;
            this.releaseButton.Location = new System.Drawing.Point(750, 488);
            this.releaseButton.Name = "releaseButton";
            this.releaseButton.Size = new System.Drawing.Size(110, 32);
            this.releaseButton.TabIndex = 15;
            this.releaseButton.Text = "割当解除";
            this.releaseButton.UseVisualStyleBackColor = false;
            this.releaseButton.Click += new System.EventHandler(this.releaseButtonClick);
            // 
            // locationSettingsButton
            // 
            this.locationSettingsButton.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.locationSettingsButton.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(108, 155, 210);
            this.locationSettingsButton.FlatAppearance.BorderSize = 2;
            this.locationSettingsButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.locationSettingsButton.Font = new System.Drawing.Font("游ゴシック", 9F, System.Drawing.FontStyle.Bold);
            this.locationSettingsButton.ForeColor = System.Drawing.SystemColors.ButtonHighlight;
            this.locationSettingsButton.Location = new System.Drawing.Point(12, 536);
            this.locationSettingsButton.Name = "locationSettingsButton";
            this.locationSettingsButton.Size = new System.Drawing.Size(150, 32);
            this.locationSettingsButton.TabIndex = 16;
            this.locationSettingsButton.Text = "設置場所登録";
            this.locationSettingsButton.UseVisualStyleBackColor = false;
            this.locationSettingsButton.Click += new System.EventHandler(this.locationSettingsButtonClick);
            // 
            // userSettingsButton
            // 
            this.userSettingsButton.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.userSettingsButton.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(108, 155, 210);
            this.userSettingsButton.FlatAppearance.BorderSize = 2;
            this.userSettingsButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.userSettingsButton.Font = new System.Drawing.Font("游ゴシック", 9F, System.Drawing.FontStyle.Bold);
            this.userSettingsButton.ForeColor = System.Drawing.SystemColors.ButtonHighlight;
            this.userSettingsButton.Location = new System.Drawing.Point(174, 536);
            this.userSettingsButton.Name = "userSettingsButton";
            this.userSettingsButton.Size = new System.Drawing.Size(150, 32);
            this.userSettingsButton.TabIndex = 17;
            this.userSettingsButton.Text = "社員一覧";
            this.userSettingsButton.UseVisualStyleBackColor = false;
            this.userSettingsButton.Click += new System.EventHandler(this.userSettingsButtonClick);
            // 
            // importButton
            // 
            this.importButton.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.importButton.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(108, 155, 210);
            this.importButton.FlatAppearance.BorderSize = 2;
            this.importButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.importButton.Font = new System.Drawing.Font("游ゴシック", 9F, System.Drawing.FontStyle.Bold);
            this.importButton.ForeColor = System.Drawing.SystemColors.ButtonHighlight;
            this.importButton.Location = new System.Drawing.Point(336, 536);
            this.importButton.Name = "importButton";
            this.importButton.Size = new System.Drawing.Size(150, 32);
            this.importButton.TabIndex = 18;
            this.importButton.Text = "インポート";
            this.importButton.UseVisualStyleBackColor = false;
            this.importButton.Click += new System.EventHandler(this.importButtonClick);
            // 
            // exportButton
            // 
            this.exportButton.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.exportButton.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(108, 155, 210);
            this.exportButton.FlatAppearance.BorderSize = 2;
            this.exportButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.exportButton.Font = new System.Drawing.Font("游ゴシック", 9F, System.Drawing.FontStyle.Bold);
            this.exportButton.ForeColor = System.Drawing.SystemColors.ButtonHighlight;
            this.exportButton.Location = new System.Drawing.Point(498, 536);
            this.exportButton.Name = "exportButton";
            this.exportButton.Size = new System.Drawing.Size(150, 32);
            this.exportButton.TabIndex = 19;
            this.exportButton.Text = "エクスポート";
            this.exportButton.UseVisualStyleBackColor = false;
            this.exportButton.Click += new System.EventHandler(this.exportButtonClick);
            // 
            // outputButton
            // 
            this.outputButton.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.outputButton.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(108, 155, 210);
            this.outputButton.FlatAppearance.BorderSize = 2;
            this.outputButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.outputButton.Font = new System.Drawing.Font("游ゴシック", 9F, System.Drawing.FontStyle.Bold);
            this.outputButton.ForeColor = System.Drawing.SystemColors.ButtonHighlight;
            this.outputButton.Location = new System.Drawing.Point(660, 536);
            this.outputButton.Name = "outputButton";
            this.outputButton.Size = new System.Drawing.Size(150, 32);
            this.outputButton.TabIndex = 20;
            this.outputButton.Text = "出力";
            this.outputButton.UseVisualStyleBackColor = false;
            this.outputButton.Click += new System.EventHandler(this.outputButtonClick);
            // 
            // changePasswordButton
            // 
            this.changePasswordButton.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.changePasswordButton.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(108, 155, 210);
            this.changePasswordButton.FlatAppearance.BorderSize = 2;
            this.changePasswordButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.changePasswordButton.Font = new System.Drawing.Font("游ゴシック", 9F, System.Drawing.FontStyle.Bold);
            this.changePasswordButton.ForeColor = System.Drawing.SystemColors.ButtonHighlight;
            this.changePasswordButton.Location = new System.Drawing.Point(838, 536);
            this.changePasswordButton.Name = "changePasswordButton";
            this.changePasswordButton.Size = new System.Drawing.Size(150, 32);
            this.changePasswordButton.TabIndex = 21;
            this.changePasswordButton.Text = "パスワード変更";
            this.changePasswordButton.UseVisualStyleBackColor = false;
            this.changePasswordButton.Click += new System.EventHandler(this.changePasswordButtonClick);
            // 
            // progressBar
            // 
            this.progressBar.Location = new System.Drawing.Point(12, 584);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(600, 20);
            this.progressBar.TabIndex = 22;
            this.progressBar.Visible = false;
            // 
            // progressLabel
            // 
            this.progressLabel.AutoSize = true;
            this.progressLabel.Location = new System.Drawing.Point(630, 588);
            this.progressLabel.Name = "progressLabel";
            this.progressLabel.Size = new System.Drawing.Size(358, 12);
            this.progressLabel.TabIndex = 23;
            this.progressLabel.Text = "";
            this.progressLabel.Visible = false;
            // 
            // MainMenu
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1000, 620);
            this.Controls.Add(this.backGround);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "MainMenu";
            this.Text = "パーソナルボックス管理システム\u3000ボックス管理画面";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.MainMenuFormClosed);
            this.Load += new System.EventHandler(this.MainMenuLoad);
            this.backGround.ResumeLayout(false);
            this.backGround.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.boxTable)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.userList)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Panel backGround;
        private System.Windows.Forms.Label titleLabel;
        private System.Windows.Forms.Label locationLabel;
        private System.Windows.Forms.ComboBox locationList;
        private System.Windows.Forms.Label boxesAddressCaption;
        public System.Windows.Forms.Label boxesAddressLabel;
        private System.Windows.Forms.Label boxTypeHeightCaption;
        public System.Windows.Forms.Label boxTypeHeight;
        private System.Windows.Forms.Label boxTypeWidthCaption;
        public System.Windows.Forms.Label boxTypeWidth;
        private System.Windows.Forms.DataGridView boxTable;
        private System.Windows.Forms.TextBox conditionText;
        private System.Windows.Forms.Button searchButton;
        private System.Windows.Forms.DataGridView userList;
        private System.Windows.Forms.Button allocateButton;
        private System.Windows.Forms.Button releaseButton;
        private System.Windows.Forms.Button locationSettingsButton;
        private System.Windows.Forms.Button userSettingsButton;
        private System.Windows.Forms.Button importButton;
        private System.Windows.Forms.Button exportButton;
        private System.Windows.Forms.Button outputButton;
        private System.Windows.Forms.Button changePasswordButton;
        private System.Windows.Forms.ProgressBar progressBar;
        private System.Windows.Forms.Label progressLabel;
    }
}
