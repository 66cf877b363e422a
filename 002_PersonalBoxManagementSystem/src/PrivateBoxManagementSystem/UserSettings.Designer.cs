namespace PrivateBoxManagementSystem
{
    partial class UserSettings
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
            this.sortLabel = new System.Windows.Forms.Label();
            this.userListView = new System.Windows.Forms.DataGridView();
            this.saveButton = new System.Windows.Forms.Button();
            this.deleteButton = new System.Windows.Forms.Button();
            this.sortButton = new System.Windows.Forms.Button();
            this.readCardButton = new System.Windows.Forms.Button();
            this.backButton = new System.Windows.Forms.Button();
            this.CheckBoxColumn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.UserIdColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.UseBoxIdColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.NameColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.EmployeeNoColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.IDm1Column = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.IDm2Column = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.IDm3Column = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.IDm4Column = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.IDm5Column = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.IDm6Column = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.IDm7Column = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.IDm8Column = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.IDm9Column = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.IDm10Column = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.backGround.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.userListView)).BeginInit();
            this.SuspendLayout();
            // 
            // backGround
            // 
            this.backGround.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.backGround.Controls.Add(this.titleLabel);
            this.backGround.Controls.Add(this.sortLabel);
            this.backGround.Controls.Add(this.userListView);
            this.backGround.Controls.Add(this.saveButton);
            this.backGround.Controls.Add(this.deleteButton);
            this.backGround.Controls.Add(this.sortButton);
            this.backGround.Controls.Add(this.readCardButton);
            this.backGround.Controls.Add(this.backButton);
            this.backGround.Location = new System.Drawing.Point(0, 0);
            this.backGround.Name = "backGround";
            this.backGround.Size = new System.Drawing.Size(1000, 560);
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
            this.titleLabel.Text = "社員一覧";
            // 
            // sortLabel
            // 
            this.sortLabel.AutoSize = true;
            this.sortLabel.Location = new System.Drawing.Point(230, 18);
            this.sortLabel.Name = "sortLabel";
            this.sortLabel.Size = new System.Drawing.Size(500, 12);
            this.sortLabel.TabIndex = 2;
            this.sortLabel.Text = "";
            // 
            // userListView
            // 
            this.userListView.AllowUserToDeleteRows = false;
            this.userListView.AllowUserToResizeRows = false;
            this.userListView.AlternatingRowsDefaultCellStyle.BackColor = System.Drawing.Color.White;
            this.userListView.BackgroundColor = System.Drawing.SystemColors.Window;
            this.userListView.ColumnHeadersDefaultCellStyle.BackColor = System.Drawing.Color.FromArgb(100, 155, 200);
            this.userListView.ColumnHeadersDefaultCellStyle.ForeColor = System.Drawing.Color.White;
            this.userListView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.CheckBoxColumn,
            this.UserIdColumn,
            this.UseBoxIdColumn,
            this.NameColumn,
            this.EmployeeNoColumn,
            this.IDm1Column,
            this.IDm2Column,
            this.IDm3Column,
            this.IDm4Column,
            this.IDm5Column,
            this.IDm6Column,
            this.IDm7Column,
            this.IDm8Column,
            this.IDm9Column,
            this.IDm10Column});
            this.userListView.EnableHeadersVisualStyles = false;
            this.userListView.MultiSelect = false;
            this.userListView.RowHeadersWidth = 24;
            this.userListView.RowsDefaultCellStyle.BackColor = System.Drawing.Color.AliceBlue;
            this.userListView.Location = new System.Drawing.Point(12, 44);
            this.userListView.Name = "userListView";
            this.userListView.Size = new System.Drawing.Size(976, 460);
            this.userListView.TabIndex = 3;
            // 
            // saveButton
            // 
            this.saveButton.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.saveButton.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(108, 155, 210);
            this.saveButton.FlatAppearance.BorderSize = 2;
            this.saveButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.saveButton.Font = new System.Drawing.Font("游ゴシック", 9F, System.Drawing.FontStyle.Bold);
            this.saveButton.ForeColor = System.Drawing.SystemColors.ButtonHighlight;
            this.saveButton.Location = new System.Drawing.Point(12, 516);
            this.saveButton.Name = "saveButton";
            this.saveButton.Size = new System.Drawing.Size(120, 32);
            this.saveButton.TabIndex = 4;
            this.saveButton.Text = "保存";
            this.saveButton.UseVisualStyleBackColor = false;
            this.saveButton.Click += new System.EventHandler(this.saveButtonClick);
            // 
            // deleteButton
            // 
            this.deleteButton.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.deleteButton.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(108, 155, 210);
            this.deleteButton.FlatAppearance.BorderSize = 2;
            this.deleteButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.deleteButton.Font = new System.Drawing.Font("游ゴシック", 9F, System.Drawing.FontStyle.Bold);
            this.deleteButton.ForeColor = System.Drawing.SystemColors.ButtonHighlight;
            this.deleteButton.Location = new System.Drawing.Point(144, 516);
            this.deleteButton.Name = "deleteButton";
            this.deleteButton.Size = new System.Drawing.Size(120, 32);
            this.deleteButton.TabIndex = 5;
            this.deleteButton.Text = "削除";
            this.deleteButton.UseVisualStyleBackColor = false;
            this.deleteButton.Click += new System.EventHandler(this.deleteButtonClick);
            // 
            // sortButton
            // 
            this.sortButton.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.sortButton.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(108, 155, 210);
            this.sortButton.FlatAppearance.BorderSize = 2;
            this.sortButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.sortButton.Font = new System.Drawing.Font("游ゴシック", 9F, System.Drawing.FontStyle.Bold);
            this.sortButton.ForeColor = System.Drawing.SystemColors.ButtonHighlight;
            this.sortButton.Location = new System.Drawing.Point(276, 516);
            this.sortButton.Name = "sortButton";
            this.sortButton.Size = new System.Drawing.Size(120, 32);
            this.sortButton.TabIndex = 6;
            this.sortButton.Text = "並び順";
            this.sortButton.UseVisualStyleBackColor = false;
            this.sortButton.Click += new System.EventHandler(this.sortButtonClick);
            // 
            // readCardButton
            // 
            this.readCardButton.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.readCardButton.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(108, 155, 210);
            this.readCardButton.FlatAppearance.BorderSize = 2;
            this.readCardButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.readCardButton.Font = new System.Drawing.Font("游ゴシック", 9F, System.Drawing.FontStyle.Bold);
            this.readCardButton.ForeColor = System.Drawing.SystemColors.ButtonHighlight;
            this.readCardButton.Location = new System.Drawing.Point(408, 516);
            this.readCardButton.Name = "readCardButton";
            this.readCardButton.Size = new System.Drawing.Size(120, 32);
            this.readCardButton.TabIndex = 7;
            this.readCardButton.Text = "カード読取";
            this.readCardButton.UseVisualStyleBackColor = false;
            this.readCardButton.Click += new System.EventHandler(this.readCardButtonClick);
            // 
            // backButton
            // 
            this.backButton.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.backButton.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(108, 155, 210);
            this.backButton.FlatAppearance.BorderSize = 2;
            this.backButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.backButton.Font = new System.Drawing.Font("游ゴシック", 9F, System.Drawing.FontStyle.Bold);
            this.backButton.ForeColor = System.Drawing.SystemColors.ButtonHighlight;
            this.backButton.Location = new System.Drawing.Point(868, 516);
            this.backButton.Name = "backButton";
            this.backButton.Size = new System.Drawing.Size(120, 32);
            this.backButton.TabIndex = 8;
            this.backButton.Text = "戻る";
            this.backButton.UseVisualStyleBackColor = false;
            this.backButton.Click += new System.EventHandler(this.backButtonClick);
            // 
            // CheckBoxColumn
            // 
            this.CheckBoxColumn.HeaderText = "";
            this.CheckBoxColumn.Name = "CheckBoxColumn";
            this.CheckBoxColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.CheckBoxColumn.Width = 40;
            // 
            // UserIdColumn
            // 
            this.UserIdColumn.HeaderText = "ユーザーID";
            this.UserIdColumn.Name = "UserIdColumn";
            this.UserIdColumn.ReadOnly = true;
            this.UserIdColumn.Visible = false;
            this.UserIdColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.UserIdColumn.Width = 60;
            // 
            // UseBoxIdColumn
            // 
            this.UseBoxIdColumn.HeaderText = "ボックス番号";
            this.UseBoxIdColumn.Name = "UseBoxIdColumn";
            this.UseBoxIdColumn.ReadOnly = true;
            this.UseBoxIdColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.UseBoxIdColumn.Width = 80;
            // 
            // NameColumn
            // 
            this.NameColumn.HeaderText = "登録者名";
            this.NameColumn.Name = "NameColumn";
            this.NameColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.NameColumn.Width = 120;
            // 
            // EmployeeNoColumn
            // 
            this.EmployeeNoColumn.HeaderText = "社員番号";
            this.EmployeeNoColumn.Name = "EmployeeNoColumn";
            this.EmployeeNoColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.EmployeeNoColumn.Width = 100;
            // 
            // IDm1Column
            // 
            this.IDm1Column.HeaderText = "IDm1";
            this.IDm1Column.Name = "IDm1Column";
            this.IDm1Column.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.IDm1Column.Width = 130;
            // 
            // IDm2Column
            // 
            this.IDm2Column.HeaderText = "IDm2";
            this.IDm2Column.Name = "IDm2Column";
            this.IDm2Column.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.IDm2Column.Width = 130;
            // 
            // IDm3Column
            // 
            this.IDm3Column.HeaderText = "IDm3";
            this.IDm3Column.Name = "IDm3Column";
            this.IDm3Column.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.IDm3Column.Width = 130;
            // 
            // IDm4Column
            // 
            this.IDm4Column.HeaderText = "IDm4";
            this.IDm4Column.Name = "IDm4Column";
            this.IDm4Column.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.IDm4Column.Width = 130;
            // 
            // IDm5Column
            // 
            this.IDm5Column.HeaderText = "IDm5";
            this.IDm5Column.Name = "IDm5Column";
            this.IDm5Column.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.IDm5Column.Width = 130;
            // 
            // IDm6Column
            // 
            this.IDm6Column.HeaderText = "IDm6";
            this.IDm6Column.Name = "IDm6Column";
            this.IDm6Column.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.IDm6Column.Width = 130;
            // 
            // IDm7Column
            // 
            this.IDm7Column.HeaderText = "IDm7";
            this.IDm7Column.Name = "IDm7Column";
            this.IDm7Column.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.IDm7Column.Width = 130;
            // 
            // IDm8Column
            // 
            this.IDm8Column.HeaderText = "IDm8";
            this.IDm8Column.Name = "IDm8Column";
            this.IDm8Column.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.IDm8Column.Width = 130;
            // 
            // IDm9Column
            // 
            this.IDm9Column.HeaderText = "IDm9";
            this.IDm9Column.Name = "IDm9Column";
            this.IDm9Column.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.IDm9Column.Width = 130;
            // 
            // IDm10Column
            // 
            this.IDm10Column.HeaderText = "IDm10";
            this.IDm10Column.Name = "IDm10Column";
            this.IDm10Column.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.IDm10Column.Width = 130;
            // 
            // UserSettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1000, 560);
            this.Controls.Add(this.backGround);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "UserSettings";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "パーソナルボックス管理システム\u3000社員一覧画面";
            this.Load += new System.EventHandler(this.UserSettingsLoad);
            this.backGround.ResumeLayout(false);
            this.backGround.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.userListView)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Panel backGround;
        private System.Windows.Forms.Label titleLabel;
        private System.Windows.Forms.Label sortLabel;
        private System.Windows.Forms.DataGridView userListView;
        private System.Windows.Forms.Button saveButton;
        private System.Windows.Forms.Button deleteButton;
        private System.Windows.Forms.Button sortButton;
        private System.Windows.Forms.Button readCardButton;
        private System.Windows.Forms.Button backButton;
        private System.Windows.Forms.DataGridViewCheckBoxColumn CheckBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn UserIdColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn UseBoxIdColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn NameColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn EmployeeNoColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn IDm1Column;
        private System.Windows.Forms.DataGridViewTextBoxColumn IDm2Column;
        private System.Windows.Forms.DataGridViewTextBoxColumn IDm3Column;
        private System.Windows.Forms.DataGridViewTextBoxColumn IDm4Column;
        private System.Windows.Forms.DataGridViewTextBoxColumn IDm5Column;
        private System.Windows.Forms.DataGridViewTextBoxColumn IDm6Column;
        private System.Windows.Forms.DataGridViewTextBoxColumn IDm7Column;
        private System.Windows.Forms.DataGridViewTextBoxColumn IDm8Column;
        private System.Windows.Forms.DataGridViewTextBoxColumn IDm9Column;
        private System.Windows.Forms.DataGridViewTextBoxColumn IDm10Column;
    }
}
