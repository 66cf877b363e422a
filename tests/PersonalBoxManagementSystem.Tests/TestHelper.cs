/*
 * A shared base for the form tests that points the current directory at a new temp folder. A 30 ms
 * timer records and closes message boxes into Messages. Helpers find controls by name, invoke
 * private members and click buttons. Dispose closes the main forms and deletes the folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PrivateBoxManagementSystem.Tests
{
    /// <summary>
    /// テストごとに空の作業フォルダー（privatebox.db の置き場所）を用意し、
    /// 表示された MessageBox の文言を記録して閉じる
    /// </summary>
    public abstract class FormTestBase : IDisposable
    {
        private readonly string previousDirectory = Environment.CurrentDirectory;
        /// <summary>
        /// A Windows Forms timer ticks on the UI message loop, which keeps running inside a modal
        /// MessageBox. That lets the timer close the box so the blocked Show call returns.
        /// </summary>
        private readonly Timer timer = new Timer { Interval = 30 };
        protected readonly string WorkDirectory = Path.Combine(Path.GetTempPath(), "pbms-" + Guid.NewGuid().ToString("N"));
        protected readonly List<string> Messages = new List<string>();

        protected FormTestBase()
        {
            Directory.CreateDirectory(WorkDirectory);
            Environment.CurrentDirectory = WorkDirectory;
            timer.Tick += (sender, e) =>
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
                {
                    // The body text comes from the private msgbox_text field when it exists;
                    // otherwise the caption is recorded.
                    FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
                    Messages.Add(text != null ? (string)text.GetValue(form) : form.Text);
                    form.Close();
                }
            };
            timer.Start();
        }

        /// <summary>名前で子コントロールを探す</summary>
        protected static T Find<T>(Control parent, string name) where T : Control
        {
            // Searches all descendants. Single throws on a missing or repeated name, and the cast
            // throws on a control of another type.
            return (T)parent.Controls.Find(name, true).Single();
        }

        /// <summary>private のイベントハンドラーやメソッドを呼ぶ</summary>
        protected static object Call(object target, string method, params object[] args)
        {
            return target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(target, args);
        }

        /// <summary>ボタンを押す</summary>
        protected static void Click(Control parent, string name)
        {
            Find<Button>(parent, name).PerformClick();
        }

        [DllImport("libc")]
        private static extern int readlink(string path, byte[] buffer, int size);

        /// <summary>privatebox.db を開いたままのファイル記述子の数（Linux の /proc/self/fd から数える）</summary>
        protected static int OpenDatabaseHandles()
        {
            byte[] buffer = new byte[4096];
            // Checks descriptors 0 to 4095. readlink gives -1 for closed ones and adds no
            // terminating zero, so only the returned length is decoded.
            return Enumerable.Range(0, 4096).Count(fd =>
            {
                int length = readlink("/proc/self/fd/" + fd, buffer, buffer.Length);
                return length > 0 && Encoding.UTF8.GetString(buffer, 0, length).EndsWith("privatebox.db");
            });
        }

        public virtual void Dispose()
        {
            timer.Stop();
            timer.Dispose();
            foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f is MainMenu || f is Login || f is UserSettings).ToList())
            {
                form.Hide();
                form.Dispose();
            }
            Environment.CurrentDirectory = previousDirectory;
            try
            {
                // An IOException, such as a file still open, leaves the folder behind instead of
                // failing the test.
                Directory.Delete(WorkDirectory, true);
            }
            catch (IOException)
            {
            }
        }
    }
}
