namespace PrivateBoxManagementSystem
{
    partial class TopMenu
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TopMenu));
            this.backGround = new System.Windows.Forms.Panel();
            this.activateButton = new System.Windows.Forms.Button();
            this.backGround.SuspendLayout();
            this.SuspendLayout();
            // 
            // backGround
            // 
            this.backGround.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("backGround.BackgroundImage")));
            this.backGround.Controls.Add(this.activateButton);
            this.backGround.Location = new System.Drawing.Point(1, -73);
            this.backGround.Name = "backGround";
            this.backGround.Size = new System.Drawing.Size(849, 430);
            this.backGround.TabIndex = 0;
            // 
            // activateButton
            // 
            this.activateButton.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.activateButton.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(108, 155, 210);
            this.activateButton.FlatAppearance.BorderSize = 2;
            this.activateButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.activateButton.Font = new System.Drawing.Font("游ゴシック", 12F, System.Drawing.FontStyle.Bold);
            this.activateButton.ForeColor = System.Drawing.SystemColors.ButtonHighlight;
            this.activateButton.Location = new System.Drawing.Point(383, 365);
            this.activateButton.Name = "activateButton";
            this.activateButton.Size = new System.Drawing.Size(127, 39);
            this.activateButton.TabIndex = 0;
            this.activateButton.Text = "起動";
            this.activateButton.UseVisualStyleBackColor = false;
            this.activateButton.Click += new System.EventHandler(this.activateButtonClick);
            // 
            // TopMenu
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 348);
            this.Controls.Add(this.backGround);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "TopMenu";
            this.Text = "パーソナルボックス管理システム\u3000TOP画面";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.TopMenuFormClosed);
            this.backGround.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Panel backGround;
        private System.Windows.Forms.Button activateButton;
    }
}
