namespace PrivateBoxManagementSystem
{
    partial class LocationSettings
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.boxWidthLabel = new System.Windows.Forms.Label();
            this.locationRegistrationButton = new System.Windows.Forms.Button();
            this.locationDataList = new System.Windows.Forms.DataGridView();
            this.locationListViewLabel = new System.Windows.Forms.Label();
            this.backToMainMenuButton = new System.Windows.Forms.Button();
            this.locationEditButton = new System.Windows.Forms.Button();
            this.locationDeleteButton = new System.Windows.Forms.Button();
            this.backGround = new System.Windows.Forms.Panel();
            this.boxHeightLabel = new System.Windows.Forms.Label();
            this.boxWidthText = new System.Windows.Forms.TextBox();
            this.boxesAddressLabel = new System.Windows.Forms.Label();
            this.boxHeightText = new System.Windows.Forms.TextBox();
            this.boxesAddressText = new System.Windows.Forms.TextBox();
            this.locationNameText = new System.Windows.Forms.TextBox();
            this.installationLocationLabel = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.locationDataList)).BeginInit();
            this.backGround.SuspendLayout();
            this.SuspendLayout();
            // 
            // boxWidthLabel
            // 
            this.boxWidthLabel.AutoSize = true;
            this.boxWidthLabel.BackColor = System.Drawing.Color.AliceBlue;
            this.boxWidthLabel.Font = new System.Drawing.Font("游ゴシック", 9F, System.Drawing.FontStyle.Bold);
            this.boxWidthLabel.ForeColor = System.Drawing.SystemColors.GrayText;
            this.boxWidthLabel.Location = new System.Drawing.Point(66, 142);
            this.boxWidthLabel.Name = "boxWidthLabel";
            this.boxWidthLabel.Size = new System.Drawing.Size(128, 16);
            this.boxWidthLabel.TabIndex = 2;
            this.boxWidthLabel.Text = "ボックスの個数（横）";
            // 
            // locationRegistrationButton
            // 
            this.locationRegistrationButton.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            this.locationRegistrationButton.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(108, 155, 210);
            this.locationRegistrationButton.FlatAppearance.BorderSize = 2;
            this.locationRegistrationButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.locationRegistrationButton.Font = new System.Drawing.Font("游ゴシック", 7F, System.Drawing.FontStyle.Bold);
            this.locationRegistrationButton.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            this.locationRegistrationButton.Location = new System.Drawing.Point(167, 179);
            this.locationRegistrationButton.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.locationRegistrationButton.Name = "locationRegistrationButton";
            this.locationRegistrationButton.Size = new System.Drawing.Size(64, 26);
            this.locationRegistrationButton.TabIndex = 6;
            this.locationRegistrationButton.Text = "登録";
            this.locationRegistrationButton.UseVisualStyleBackColor = false;
            this.locationRegistrationButton.Click += new System.EventHandler(this.createLocation);
            // 
            // locationDataList
            // 
            this.locationDataList.AllowUserToAddRows = false;
            this.locationDataList.AllowUserToDeleteRows = false;
            this.locationDataList.AllowUserToResizeRows = false;
            this.locationDataList.Location = new System.Drawing.Point(25, 239);
            this.locationDataList.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.locationDataList.MultiSelect = false;
            this.locationDataList.Name = "locationDataList";
            this.locationDataList.ReadOnly = true;
            this.locationDataList.Size = new System.Drawing.Size(444, 160);
            this.locationDataList.TabIndex = 7;
            this.locationDataList.TabStop = false;
            this.locationDataList.Text = "dataGridView1";
            this.locationDataList.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.setLocation);
            // 
            // locationListViewLabel
            // 
            this.locationListViewLabel.AutoSize = true;
            this.locationListViewLabel.BackColor = System.Drawing.Color.AliceBlue;
            this.locationListViewLabel.Font = new System.Drawing.Font("游ゴシック", 9F, System.Drawing.FontStyle.Bold);
            this.locationListViewLabel.ForeColor = System.Drawing.SystemColors.GrayText;
            this.locationListViewLabel.Location = new System.Drawing.Point(25, 222);
            this.locationListViewLabel.Name = "locationListViewLabel";
            this.locationListViewLabel.Size = new System.Drawing.Size(92, 16);
            this.locationListViewLabel.TabIndex = 8;
            this.locationListViewLabel.Text = "場所データ一覧";
            // 
            // backToMainMenuButton
            // 
            this.backToMainMenuButton.BackColor = System.Drawing.Color.White;
            this.backToMainMenuButton.FlatAppearance.BorderColor = System.Drawing.SystemColors.ButtonShadow;
            this.backToMainMenuButton.FlatAppearance.BorderSize = 2;
            this.backToMainMenuButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.backToMainMenuButton.Font = new System.Drawing.Font("游ゴシック", 7F, System.Drawing.FontStyle.Bold);
            this.backToMainMenuButton.ForeColor = System.Drawing.SystemColors.ButtonShadow;
            this.backToMainMenuButton.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.backToMainMenuButton.Location = new System.Drawing.Point(69, 179);
            this.backToMainMenuButton.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.backToMainMenuButton.Name = "backToMainMenuButton";
            this.backToMainMenuButton.Size = new System.Drawing.Size(64, 26);
            this.backToMainMenuButton.TabIndex = 5;
            this.backToMainMenuButton.Text = "戻る";
            this.backToMainMenuButton.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.backToMainMenuButton.UseVisualStyleBackColor = false;
            this.backToMainMenuButton.Click += new System.EventHandler(this.backToMainMenu);
            // 
            // locationEditButton
            // 
            this.locationEditButton.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            this.locationEditButton.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(108, 155, 210);
            this.locationEditButton.FlatAppearance.BorderSize = 2;
            this.locationEditButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.locationEditButton.Font = new System.Drawing.Font("游ゴシック", 7F, System.Drawing.FontStyle.Bold);
            this.locationEditButton.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            this.locationEditButton.Location = new System.Drawing.Point(265, 179);
            this.locationEditButton.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.locationEditButton.Name = "locationEditButton";
            this.locationEditButton.Size = new System.Drawing.Size(64, 26);
            this.locationEditButton.TabIndex = 7;
            this.locationEditButton.Text = "編集";
            this.locationEditButton.UseVisualStyleBackColor = false;
            this.locationEditButton.Click += new System.EventHandler(this.editLocation);
            // 
            // locationDeleteButton
            // 
            this.locationDeleteButton.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            this.locationDeleteButton.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(108, 155, 210);
            this.locationDeleteButton.FlatAppearance.BorderSize = 2;
            this.locationDeleteButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.locationDeleteButton.Font = new System.Drawing.Font("游ゴシック", 7F, System.Drawing.FontStyle.Bold);
            this.locationDeleteButton.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            this.locationDeleteButton.Location = new System.Drawing.Point(363, 179);
            this.locationDeleteButton.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.locationDeleteButton.Name = "locationDeleteButton";
            this.locationDeleteButton.Size = new System.Drawing.Size(64, 26);
            this.locationDeleteButton.TabIndex = 8;
            this.locationDeleteButton.Text = "削除";
            this.locationDeleteButton.UseVisualStyleBackColor = false;
            this.locationDeleteButton.Click += new System.EventHandler(this.deleteLocation);
            // 
            // backGround
            // 
            this.backGround.BackColor = System.Drawing.Color.AliceBlue;
            this.backGround.Controls.Add(this.boxHeightLabel);
            this.backGround.Controls.Add(this.boxWidthText);
            this.backGround.Controls.Add(this.boxesAddressLabel);
            this.backGround.Controls.Add(this.boxHeightText);
            this.backGround.Controls.Add(this.boxesAddressText);
            this.backGround.Controls.Add(this.locationNameText);
            this.backGround.Controls.Add(this.installationLocationLabel);
            this.backGround.Controls.Add(this.backToMainMenuButton);
            this.backGround.Controls.Add(this.locationDeleteButton);
            this.backGround.Controls.Add(this.locationEditButton);
            this.backGround.Controls.Add(this.boxWidthLabel);
            this.backGround.Controls.Add(this.locationListViewLabel);
            this.backGround.Controls.Add(this.locationRegistrationButton);
            this.backGround.Location = new System.Drawing.Point(-3, -1);
            this.backGround.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.backGround.Name = "backGround";
            this.backGround.Size = new System.Drawing.Size(498, 457);
            this.backGround.TabIndex = 0;
            // 
            // boxHeightLabel
            // 
            this.boxHeightLabel.AutoSize = true;
            this.boxHeightLabel.BackColor = System.Drawing.Color.AliceBlue;
            this.boxHeightLabel.Font = new System.Drawing.Font("游ゴシック", 9F, System.Drawing.FontStyle.Bold);
            this.boxHeightLabel.ForeColor = System.Drawing.SystemColors.GrayText;
            this.boxHeightLabel.Location = new System.Drawing.Point(65, 105);
            this.boxHeightLabel.Name = "boxHeightLabel";
            this.boxHeightLabel.Size = new System.Drawing.Size(128, 16);
            this.boxHeightLabel.TabIndex = 8;
            this.boxHeightLabel.Text = "ボックスの個数（縦）";
            // 
            // boxWidthText
            // 
            this.boxWidthText.ImeMode = System.Windows.Forms.ImeMode.Alpha;
            this.boxWidthText.Location = new System.Drawing.Point(205, 141);
            this.boxWidthText.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.boxWidthText.MaxLength = 2;
            this.boxWidthText.Name = "boxWidthText";
            this.boxWidthText.Size = new System.Drawing.Size(47, 19);
            this.boxWidthText.TabIndex = 4;
            // 
            // boxesAddressLabel
            // 
            this.boxesAddressLabel.AutoSize = true;
            this.boxesAddressLabel.BackColor = System.Drawing.Color.AliceBlue;
            this.boxesAddressLabel.Font = new System.Drawing.Font("游ゴシック", 9F, System.Drawing.FontStyle.Bold);
            this.boxesAddressLabel.ForeColor = System.Drawing.SystemColors.GrayText;
            this.boxesAddressLabel.Location = new System.Drawing.Point(66, 31);
            this.boxesAddressLabel.Name = "boxesAddressLabel";
            this.boxesAddressLabel.Size = new System.Drawing.Size(116, 16);
            this.boxesAddressLabel.TabIndex = 13;
            this.boxesAddressLabel.Text = "ボックス群アドレス";
            // 
            // boxHeightText
            // 
            this.boxHeightText.ImeMode = System.Windows.Forms.ImeMode.Alpha;
            this.boxHeightText.Location = new System.Drawing.Point(205, 104);
            this.boxHeightText.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.boxHeightText.MaxLength = 1;
            this.boxHeightText.Name = "boxHeightText";
            this.boxHeightText.Size = new System.Drawing.Size(47, 19);
            this.boxHeightText.TabIndex = 3;
            // 
            // boxesAddressText
            // 
            this.boxesAddressText.ImeMode = System.Windows.Forms.ImeMode.Alpha;
            this.boxesAddressText.Location = new System.Drawing.Point(205, 30);
            this.boxesAddressText.MaxLength = 3;
            this.boxesAddressText.Name = "boxesAddressText";
            this.boxesAddressText.Size = new System.Drawing.Size(47, 19);
            this.boxesAddressText.TabIndex = 1;
            this.boxesAddressText.WordWrap = false;
            // 
            // locationNameText
            // 
            this.locationNameText.ImeMode = System.Windows.Forms.ImeMode.Hiragana;
            this.locationNameText.Location = new System.Drawing.Point(205, 67);
            this.locationNameText.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.locationNameText.MaxLength = 129;
            this.locationNameText.Name = "locationNameText";
            this.locationNameText.Size = new System.Drawing.Size(222, 19);
            this.locationNameText.TabIndex = 2;
            // 
            // installationLocationLabel
            // 
            this.installationLocationLabel.AutoSize = true;
            this.installationLocationLabel.BackColor = System.Drawing.Color.AliceBlue;
            this.installationLocationLabel.Font = new System.Drawing.Font("游ゴシック", 9F, System.Drawing.FontStyle.Bold);
            this.installationLocationLabel.ForeColor = System.Drawing.SystemColors.GrayText;
            this.installationLocationLabel.Location = new System.Drawing.Point(66, 68);
            this.installationLocationLabel.Name = "installationLocationLabel";
            this.installationLocationLabel.Size = new System.Drawing.Size(56, 16);
            this.installationLocationLabel.TabIndex = 8;
            this.installationLocationLabel.Text = "設置場所";
            // 
            // LocationSettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(494, 421);
            this.Controls.Add(this.locationDataList);
            this.Controls.Add(this.backGround);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.MaximizeBox = false;
            this.Name = "LocationSettings";
            this.Text = "パーソナルボックス管理システム\u3000設置個所登録";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.LocationSettingsFormClosed);
            this.Load += new System.EventHandler(this.locationSettingsLoad);
            ((System.ComponentModel.ISupportInitialize)(this.locationDataList)).EndInit();
            this.backGround.ResumeLayout(false);
            this.backGround.PerformLayout();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Label boxWidthLabel;
        private System.Windows.Forms.Button locationRegistrationButton;
        private System.Windows.Forms.DataGridView locationDataList;
        private System.Windows.Forms.Label locationListViewLabel;
        private System.Windows.Forms.Button backToMainMenuButton;
        private System.Windows.Forms.Button locationEditButton;
        private System.Windows.Forms.Button locationDeleteButton;
        private System.Windows.Forms.Panel backGround;
        private System.Windows.Forms.Label boxesAddressLabel;
        private System.Windows.Forms.TextBox boxesAddressText;
        private System.Windows.Forms.Label boxHeightLabel;
        private System.Windows.Forms.TextBox boxWidthText;
        private System.Windows.Forms.TextBox boxHeightText;
        private System.Windows.Forms.TextBox locationNameText;
        private System.Windows.Forms.Label installationLocationLabel;
    }
}
