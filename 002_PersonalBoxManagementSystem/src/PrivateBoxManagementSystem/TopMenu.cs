using System;
using System.Windows.Forms;

/// <summary>
/// TOP画面クラス
/// </summary>
namespace PrivateBoxManagementSystem
{
    public partial class TopMenu : Form
    {
        /// <summary>
        /// TopMenuのコンストラクタ
        /// </summary>
        public TopMenu()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 起動ボタンクリック時の処理
        /// </summary>
        /// <param name="sender">イベントを送信したオブジェクト</param>
        /// <param name="e">イベントデータ</param>
        private void activateButtonClick(object sender, EventArgs e)
        {
            // Hide rather than close: this is the form Application.Run waits on, so closing it
            // would end the message loop and the login form with it.
            this.Visible = false;
            Login loginForm = new Login();
            loginForm.Show();
        }

        /// <summary>
        /// TOP画面を閉じるときの処理
        /// </summary>
        /// <param name="sender">イベントを送信したオブジェクト</param>
        /// <param name="e">イベントデータ</param>
        private void TopMenuFormClosed(object sender, FormClosedEventArgs e)
        {
            // Closes every open form, not just this one, and ends the message loop.
            System.Windows.Forms.Application.Exit();
        }
    }
}
