/*
 * A dialog where the user builds an ordered, comma-separated list of sort conditions from six
 * fixed choices. On OK it saves both the labels and the matching ORDER BY fragment to user
 * settings. Items maps each label to a group, a SQL field and a direction. The label control holds
 * the chosen labels in order and is the dialog's state. The list box shows only the choices not
 * yet taken, and each handler reads or rebuilds from the label text.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using PrivateBoxManagementSystem.Properties;

namespace PrivateBoxManagementSystem.UI
{
    /// <summary>
    /// 社員一覧画面のユーザーリスト並び順選択
    /// </summary>
    public partial class SortItem : Form
    {
        /// <summary>ソート条件</summary>
        private List<string[]> Items = new List<string[]>();

        /// <summary>ソート条件のインデックス修飾子</summary>
        private enum sortItemIndex
        {
            /// <summary>
            /// These are the column positions in each Items row. Div pairs the ascending and
            /// descending rows of one field, Lavel is the shown text, Field is the ORDER BY
            /// fragment and Order is the direction.
            /// </summary>
            Index,
            Div,
            Lavel,
            Field,
            Order,
        }

        /// <summary>
        /// コンストラクター
        /// </summary>
        public SortItem()
        {
            InitializeComponent();

        }

        /// <summary>
        /// ソート条件の表示とクリア
        /// </summary>
        private void listSortItemsInitialDisplay()
        {
            // Refills the list from every Items row in table order, so after Clear all six choices
            // reappear.
            listSortItems.Items.Clear();
            foreach (string[] item in Items)
            {
                listSortItems.Items.Add(item[(int)sortItemIndex.Lavel]);
            }
        }

        /// <summary>
        /// 並び順表示
        /// </summary>
        /// <param name="selectedLavel"></param>
        private void ShowLavel(string selectedLavel = "")
        {
            lblSortConditions.Text = selectedLavel;
            if (String.IsNullOrEmpty(selectedLavel))
            {
                return;
            }
            // Removes each chosen label from the list box so it can't be picked twice. Text that
            // isn't in the list is ignored by Remove.
            string[] selItems = selectedLavel.Split(',');
            foreach (string item in selItems)
            {
                listSortItems.Items.Remove(item);
            }
        }
        /// <summary>
        /// 並び順の並び順の表示
        /// </summary>
        /// <param name="text">変換対象文字列</param>
        /// <param name="searchIndex">検索位置</param>
        /// <param name="retIndex">返却位置</param>
        /// <returns></returns>
        private string ConvList(string text, sortItemIndex searchIndex, sortItemIndex retIndex)
        {
            if (String.IsNullOrEmpty(text))
            {
                return "";
            }

            string[] selItems = text.Split(',');
            string ret = "";
            foreach (string item in selItems)
            {
                string[] row = GetItem(item, searchIndex);
                if (ret.Length > 0)
                {
                    ret += ",";
                }
                // For example, "社員番号(昇順),登録者名(降順)" with retIndex Field yields "u.employee_no
                // ASC,u.user_name DESC", keeping the chosen order.
                ret += row[(int)retIndex];
            }

            return ret;
        }

        /// <summary>
        /// 並び順の並び順オブジェクを返す
        /// </summary>
        /// <param name="text"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        private string[] GetItem(string text, sortItemIndex index)
        {
            foreach (string[] item in Items)
            {
                // This is a linear scan that returns the first row whose given column exactly
                // equals text, or null if none matches.
                if (item[(int)index] == text)
                {
                    return item;
                }
            }
            return null;
        }

        /// <summary>
        /// 並び順を選択したら並び条件に追加する
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void listSortItems_DoubleClick(object sender, EventArgs e)
        {
            if (listSortItems.SelectedItem != null)
            {
                // 同じ項目の昇順と降順は同時選択禁止する
                string[] selItem = GetItem(listSortItems.SelectedItem.ToString(), sortItemIndex.Lavel);
                // An empty label text splits into one empty string, which the check below skips,
                // so the first choice is always accepted.
                string[] labels = lblSortConditions.Text.Split(',');
                foreach (string label in labels)
                {
                    if (!String.IsNullOrEmpty(label))
                    {
                        string[] current = GetItem(label, sortItemIndex.Lavel);
                        // A matching Div means the same field. For example, 登録者名(降順) is refused
                        // once 登録者名(昇順) is chosen, because both have Div "1".
                        if (selItem[(int)sortItemIndex.Div] == current[(int)sortItemIndex.Div])
                        {
                            MessageBox.Show("同じ項目の昇順と降順は同時に選べません。");
                            return;
                        }
                    }
                }

                if (lblSortConditions.Text.Length > 0)
                {
                    lblSortConditions.Text += ",";
                }
                lblSortConditions.Text += listSortItems.SelectedItem.ToString();
                // Passing the whole text removes the new choice from the list box; the earlier
                // choices were already removed.
                ShowLavel(lblSortConditions.Text);
            }
        }

        /// <summary>
        /// 戻るボタン押下
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonSortBack_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// クリアボタン押下
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonSortClear_Click(object sender, EventArgs e)
        {
            // The label is emptied before the list is refilled, and the argument-less ShowLavel
            // then removes nothing, so every choice is shown again.
            lblSortConditions.Text = "";
            listSortItemsInitialDisplay();
            ShowLavel();
        }

        /// <summary>
        /// OKボタン押下
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonSortOK_Click(object sender, EventArgs e)
        {
            // SQL文の並び順変数と設定変数に格納
            Settings.Default.SortItems = this.ConvList(this.lblSortConditions.Text, sortItemIndex.Lavel, sortItemIndex.Field);
            // SortLavels keeps the labels so the next load can restore the list state. Save
            // persists both user-scoped values.
            Settings.Default.SortLavels = this.lblSortConditions.Text;
            Settings.Default.Save();
            // The Back button only closes the form. It doesn't set DialogResult and leaves the
            // settings unchanged.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// 画面ロード時にソート条件を設定する
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SortItem_Load(object sender, EventArgs e)
        {
            // The labels must match saved SortLavels text exactly, because GetItem compares
            // strings with ==. The default setting 社員番号(昇順) matches the row with Index 2.
            Items.Add(new string[] { "0", "1", "登録者名(昇順)", "u.user_name ASC", "ASC" });
            Items.Add(new string[] { "1", "1", "登録者名(降順)", "u.user_name DESC", "DESC" });
            Items.Add(new string[] { "2", "2", "社員番号(昇順)", "u.employee_no ASC", "ASC" });
            Items.Add(new string[] { "3", "2", "社員番号(降順)", "u.employee_no DESC", "DESC" });
            Items.Add(new string[] { "4", "3", "ボックス番号(昇順)", "m.use_box_id ASC", "ASC" });
            Items.Add(new string[] { "5", "3", "ボックス番号(降順)", "m.use_box_id DESC", "DESC" });

            // Items must be filled first. The list is built before ShowLavel so that the saved
            // choices can be removed from it.
            this.listSortItemsInitialDisplay();
            this.ShowLavel(Settings.Default.SortLavels);
        }
    }
}
