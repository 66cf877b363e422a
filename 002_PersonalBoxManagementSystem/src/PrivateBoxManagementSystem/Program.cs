/*
 * Starts the program and allows only one copy to run at a time. A named mutex is tried without
 * waiting; if another process owns it, a message is shown and Main returns. Otherwise TopMenu
 * becomes the main form of the message loop. The finally block releases the mutex only if this
 * process acquired it, and closes the handle in every case.
 */
using System;
using System.Threading;
using System.Windows.Forms;

/// <summary>
/// プロジェクトのメイン
/// </summary>
namespace PrivateBoxManagementSystem
{
    static class Program
    {
        /// <summary>
        /// アプリケーションのメイン エントリ ポイントです。
        /// </summary>
        [STAThread]
        static void Main()
        {
            // Mutex名
            string productName = "PersonalBoxManagementSystem";

            // initiallyOwned is false, so ownership comes only from the WaitOne below. The name is
            // what lets separate processes share the same mutex.
            Mutex mutex = new Mutex(false, productName);

            // 多重起動時の動作
            bool hasHandle = false;
            try
            {
                // Mutexのロック取得を試みる
                // タイムアウト時間を0に指定しているため、即時結果が返ってくる
                try
                {
                    // A timeout of 0 returns at once: true if this process now owns the mutex,
                    // false if another instance holds it.
                    hasHandle = mutex.WaitOne(0, false);
                }
                catch (AbandonedMutexException)
                {
                    // 前回のアプリケーション実行時にMutexのリリースがされなかった場合
                    hasHandle = true;
                }

                // 多重起動しているかどうかはMutexのロック取得の可否で判定する
                if (!hasHandle)
                {
                    // The finally block still runs after this return, and with hasHandle false it
                    // only closes the handle.
                    MessageBox.Show(
                        "パーソナルボックス管理システムはすでに起動しています。",
                        productName,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Information
                        );
                    // 多重起動ならば抜ける
                    return;
                }

                System.Windows.Forms.Application.EnableVisualStyles();
                System.Windows.Forms.Application.SetCompatibleTextRenderingDefault(false);

                // This blocks until the application exits. Login.cs and TopMenu.cs call
                // Application.Exit on close, which ends this call.
                System.Windows.Forms.Application.Run(new TopMenu());
            }
            finally
            {
                // ReleaseMutex throws if the calling thread does not own the mutex, so it is
                // guarded by hasHandle.
                if (hasHandle == true)
                {
                    // Mutexのロック解除
                    mutex.ReleaseMutex();
                }
                // Mutexの終了
                mutex.Close();
            }
        }
    }
}
