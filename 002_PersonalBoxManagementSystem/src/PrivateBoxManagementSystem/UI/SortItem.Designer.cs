namespace PrivateBoxManagementSystem.UI
{
    partial class SortItem
    {
        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージド リソースを破棄する場合は true を指定します。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// デザイナー サポートに必要なメソッドです。
        /// </summary>
        private void InitializeComponent()
        {
            this.panelSort = new System.Windows.Forms.Panel();
            this.buttonSortBack = new System.Windows.Forms.Button();
            this.buttonSortClear = new System.Windows.Forms.Button();
            this.buttonSortOK = new System.Windows.Forms.Button();
            this.lblSortConditions = new System.Windows.Forms.Label();
            this.listSortItems = new System.Windows.Forms.ListBox();
            this.panelSort.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelSort
            // 
            this.panelSort.BackColor = System.Drawing.Color.AliceBlue;
            this.panelSort.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelSort.Controls.Add(this.buttonSortBack);
            this.panelSort.Controls.Add(this.buttonSortClear);
            this.panelSort.Controls.Add(this.buttonSortOK);
            this.panelSort.Controls.Add(this.lblSortConditions);
            this.panelSort.Controls.Add(this.listSortItems);
            this.panelSort.Location = new System.Drawing.Point(-1, -2);
            this.panelSort.Name = "panelSort";
            this.panelSort.Size = new System.Drawing.Size(331, 167);
            this.panelSort.TabIndex = 46;
            // 
            // buttonSortBack
            // 
            this.buttonSortBack.BackColor = System.Drawing.Color.White;
            this.buttonSortBack.FlatAppearance.BorderColor = System.Drawing.SystemColors.ButtonShadow;
            this.buttonSortBack.FlatAppearance.BorderSize = 2;
            this.buttonSortBack.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonSortBack.Font = new System.Drawing.Font("游ゴシック", 7F, System.Drawing.FontStyle.Bold);
            this.buttonSortBack.ForeColor = System.Drawing.SystemColors.ButtonShadow;
            this.buttonSortBack.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonSortBack.Location = new System.Drawing.Point(14, 125);
            this.buttonSortBack.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.buttonSortBack.Name = "buttonSortBack";
            this.buttonSortBack.Size = new System.Drawing.Size(54, 26);
            this.buttonSortBack.TabIndex = 47;
            this.buttonSortBack.Text = "戻る";
            this.buttonSortBack.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.buttonSortBack.UseVisualStyleBackColor = false;
            this.buttonSortBack.Click += new System.EventHandler(this.buttonSortBack_Click);
            // 
            // buttonSortClear
            // 
            this.buttonSortClear.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            this.buttonSortClear.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(108, 155, 210);
            this.buttonSortClear.FlatAppearance.BorderSize = 2;
            this.buttonSortClear.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonSortClear.Font = new System.Drawing.Font("游ゴシック", 7F, System.Drawing.FontStyle.Bold);
            this.buttonSortClear.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            this.buttonSortClear.Location = new System.Drawing.Point(128, 63);
            this.buttonSortClear.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.buttonSortClear.Name = "buttonSortClear";
            this.buttonSortClear.Size = new System.Drawing.Size(54, 26);
            this.buttonSortClear.TabIndex = 46;
            this.buttonSortClear.Text = "クリア";
            this.buttonSortClear.UseVisualStyleBackColor = false;
            this.buttonSortClear.Click += new System.EventHandler(this.buttonSortClear_Click);
            // 
            // buttonSortOK
            // 
            this.buttonSortOK.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            this.buttonSortOK.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(108, 155, 210);
            this.buttonSortOK.FlatAppearance.BorderSize = 2;
            this.buttonSortOK.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonSortOK.Font = new System.Drawing.Font("游ゴシック", 7F, System.Drawing.FontStyle.Bold);
            this.buttonSortOK.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            this.buttonSortOK.Location = new System.Drawing.Point(258, 125);
            this.buttonSortOK.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.buttonSortOK.Name = "buttonSortOK";
            this.buttonSortOK.Size = new System.Drawing.Size(54, 26);
            this.buttonSortOK.TabIndex = 45;
            this.buttonSortOK.Text = "OK";
            this.buttonSortOK.UseVisualStyleBackColor = false;
            this.buttonSortOK.Click += new System.EventHandler(this.buttonSortOK_Click);
            // 
            // lblSortConditions
            // 
            this.lblSortConditions.AutoSize = true;
            this.lblSortConditions.Font = new System.Drawing.Font("游ゴシック", 9F, System.Drawing.FontStyle.Bold);
            this.lblSortConditions.ForeColor = System.Drawing.SystemColors.GrayText;
            this.lblSortConditions.Location = new System.Drawing.Point(11, 101);
            this.lblSortConditions.Name = "lblSortConditions";
            this.lblSortConditions.Size = new System.Drawing.Size(202, 16);
            this.lblSortConditions.TabIndex = 43;
            this.lblSortConditions.Text = "登録者名（昇順）,社員番号（昇順）";
            // 
            // listSortItems
            // 
            this.listSortItems.FormattingEnabled = true;
            this.listSortItems.ItemHeight = 12;
            this.listSortItems.Items.AddRange(new object[] {
            "登録者名（昇順）",
            "登録者名（降順）",
            "社員番号（昇順）",
            "社員番号（降順）",
            "ボックス番号（昇順）",
            "ボックス番号（降順）"});
            this.listSortItems.Location = new System.Drawing.Point(14, 13);
            this.listSortItems.Name = "listSortItems";
            this.listSortItems.Size = new System.Drawing.Size(108, 76);
            this.listSortItems.TabIndex = 40;
            this.listSortItems.DoubleClick += new System.EventHandler(this.listSortItems_DoubleClick);
            // 
            // SortItem
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(325, 160);
            this.Controls.Add(this.panelSort);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(341, 199);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(341, 199);
            this.Name = "SortItem";
            this.Text = "並び順選択";
            this.Load += new System.EventHandler(this.SortItem_Load);
            this.panelSort.ResumeLayout(false);
            this.panelSort.PerformLayout();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Panel panelSort;
        private System.Windows.Forms.Button buttonSortBack;
        private System.Windows.Forms.Button buttonSortClear;
        private System.Windows.Forms.Button buttonSortOK;
        private System.Windows.Forms.Label lblSortConditions;
        private System.Windows.Forms.ListBox listSortItems;
    }
}
