/*
 * Shows a preview of a CSV or .xlsx file and lets the user map each of its columns to one of the
 * application's fields, then turns the whole file into rows in the application's field layout. On
 * load, up to 100 rows are read, including the header row, and checked for data and for blank
 * headers. They are shown in a read-only grid. Above it sits a one-row grid of combo boxes, one
 * per column, where header names that match a field name are already selected. On OK, the
 * selections are checked for duplicates and for missing required fields, the whole file is read
 * again, and the converted rows and the filled mapping are exposed through Userlist and
 * UserMapItems with DialogResult.OK. The horizontal scroll offsets of the two grids are mirrored
 * so that their columns stay aligned.
 */
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.FileIO;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using PrivateBoxManagementSystem.Service;
using PrivateBoxManagementSystem.Validation;
using System.IO;

namespace PrivateBoxManagementSystem.UI
{
    public class ImportItemMapping : Form
    {
        /// <summary>
        /// Set by the constructor. Its extension decides between the Excel reader and the CSV
        /// reader, both on load and again when OK is pressed.
        /// </summary>
        private string _filePath;
        /// <summary>
        /// Empty until OK succeeds; after that it holds the converted data rows, without the header
        /// row.
        /// </summary>
        private List<string[]> _userList;
        /// <summary>
        /// Empty until OK succeeds; after that it holds the mapping items, with the file column
        /// chosen for each one.
        /// </summary>
        private List<Service.ImportService.UserMapItem> _userMapItems;

        private IContainer components;
        private Panel backGroundPanel;
        private Button okButton;
        public Label boxTypeWidth;
        public Label boxTypeHeight;
        private DataGridView dataGridView1;
        private Button backButton;
        private DataGridView dataGridView2;
        private Label label2;
        private Label label1;
        private Label label3;
        private Label label4;

        /// <summary>
        /// オリジナルのCSVファイル。2次元リスト
        /// </summary>
        public List<string[]> Userlist
        {
            get
            {
                return _userList;
            }
        }
        /// <summary>
        /// マッピング情報
        /// </summary>
        internal List<Service.ImportService.UserMapItem> UserMapItems
        {
            get
            {
                return _userMapItems;
            }
        }

        /// <summary>
        /// CSVを表示するDataSourceを作る
        /// </summary>
        /// <param name="list">ファイルの中身を2次元で</param>
        /// <returns>CSVを表示するDataSource</returns>
        private DataTable CreateData(List<string[]> list)
        {
            // DataSource作成
            DataTable gridData = new DataTable();
            // The column count comes from the header row, and columns are named "0", "1", … so
            // that later code can look them up by index string. The list must not be empty; Load
            // only calls this with at least two rows.
            for (int i = 0; i < list[0].Count(); i++)
            {
                gridData.Columns.Add(i.ToString(), typeof(string));
            }
            for (int i = 0; i < list.Count(); i++)
            {
                // Row 0 is the header and becomes the column header text, so only rows 1 and later
                // are added as data. Both readers give every row the same length as the header
                // row, which keeps Rows.Add within the column count.
                if (i > 0)
                {
                    gridData.Rows.Add(list[i]);
                }
            }
            return gridData;
        }

        /// <summary>
        /// いい感じの位置になるよう調整したり項目を設定したり
        /// </summary>
        /// <param name="list">ファイルの中を2次元リストで</param>
        private void SetDataGridView(List<string[]> list)
        {
            // DataSourceからDataTableを作る
            DataTable dt = CreateData(list);
            // Binding the table auto-generates grid columns named "0".."n-1", one per DataTable
            // column.
            dataGridView1.DataSource = dt;

            // 表示調整（見た目）
            for (int i = 0; i < list[0].Count(); i++)
            {
                // This header text is later compared with the mapping item names to preselect the
                // combo boxes.
                dataGridView1.Columns[i].HeaderText = list[0][i];
                dataGridView1.Columns[i].MinimumWidth = 120;
                dataGridView1.Columns[i].SortMode = DataGridViewColumnSortMode.NotSortable;
            }
            // AllCells sizing fixes the widths that the mapping grid copies below so that the two
            // grids line up.
            dataGridView1.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
            dataGridView1.AllowUserToAddRows = false;
            dataGridView1.AllowUserToDeleteRows = false;
            dataGridView1.AllowUserToResizeColumns = false;
            dataGridView1.AllowUserToResizeRows = false;
            dataGridView1.AlternatingRowsDefaultCellStyle.BackColor = ColorTranslator.FromHtml("#FFFFFF"); // 行の背景色
            dataGridView1.BorderStyle = BorderStyle.None;
            dataGridView1.ColumnHeadersDefaultCellStyle.BackColor = ColorTranslator.FromHtml("#649BC8");   // ヘッダの背景色
            dataGridView1.ColumnHeadersDefaultCellStyle.ForeColor = Color.White;   // ヘッダの文字色
            dataGridView1.ColumnHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridView1.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            dataGridView1.EnableHeadersVisualStyles = false;
            dataGridView1.MultiSelect = false;
            dataGridView1.ReadOnly = true;
            dataGridView1.RowsDefaultCellStyle.BackColor = ColorTranslator.FromHtml("#F0F8FF"); // 行の背景色
            dataGridView1.RowHeadersVisible = false;
            dataGridView1.SelectionMode = DataGridViewSelectionMode.CellSelect;


            // ２段目をマッピング用にする
            // DataSourceを作成
            DataTable dt2 = dt.Clone();
            // The clone has the same columns but no rows. The single empty row added here starts
            // with DBNull in every cell, which CheckMapping reads as "nothing selected".
            dt2.Rows.Add(dt2.NewRow());
            dataGridView2.DataSource = dt2;

            // 表示調整（見た目）
            dataGridView2.AlternatingRowsDefaultCellStyle.BackColor = ColorTranslator.FromHtml("#FFFFFF"); // 行の背景色
            dataGridView2.AllowUserToResizeColumns = false;
            dataGridView2.AllowUserToResizeRows = false;
            dataGridView2.AllowUserToAddRows = false;
            dataGridView2.AllowUserToDeleteRows = false;
            dataGridView2.BorderStyle = BorderStyle.None;
            dataGridView2.ColumnHeadersVisible = false;
            dataGridView2.MultiSelect = false;
            dataGridView2.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            dataGridView2.RowHeadersVisible = false;
            dataGridView2.SelectionMode = DataGridViewSelectionMode.CellSelect;


            // マッピング項目を取得
            var userMap = Service.ImportService.GetUserMap();

            // マッピングできるように一番上の段をComboboxに変更
            // ついでに幅をいい感じにしておく
            for (int i = 0; i < list[0].Count(); i++)
            {
                DataGridViewComboBoxColumn comboBoxColumn = new DataGridViewComboBoxColumn();
                comboBoxColumn.DataSource = userMap.List; // datatableは使えない。
                comboBoxColumn.ValueMember = "Value";
                comboBoxColumn.DisplayMember = "Name";
                // Copying DataPropertyName binds the combo to the same DataTable column, so the
                // chosen Value is written into dt2's row.
                comboBoxColumn.DataPropertyName = dataGridView2.Columns[i.ToString()].DataPropertyName;
                comboBoxColumn.MinimumWidth = 120;
                // The combo is inserted in front of the old column, the old column is removed by
                // name, and only then is the freed name given to the combo, so no two columns ever
                // share the name.
                dataGridView2.Columns.Insert(dataGridView2.Columns[i.ToString()].Index, comboBoxColumn);
                dataGridView2.Columns.Remove(i.ToString());
                comboBoxColumn.Name = i.ToString();
                // Copies the width of the preview column so that each mapping cell sits directly
                // over its data column.
                dataGridView2.Columns[i].Width = dataGridView1.Columns[i].Width;
                dataGridView2.Columns[i].SortMode = DataGridViewColumnSortMode.NotSortable;

                // ヘッダーの行を確認して、項目と一緒なら自動選択
                foreach (Service.ImportService.UserMapItem item in userMap.List)
                {
                    // Narrow conversion turns full-width characters into half-width ones and "*"
                    // is removed from item names, so a header "ＩＤ" matches an item "*ID". If
                    // several items match, the last one in the list is the one that stays
                    // selected.
                    if (Strings.StrConv(dataGridView1.Columns[i].HeaderText, VbStrConv.Narrow) == Strings.StrConv(item.Name.Replace("*", ""), VbStrConv.Narrow))
                    {
                        dataGridView2.Rows[0].Cells[i].Value = item.Value;
                    }
                }
            }
        }

        /// <summary>
        /// Csvを2次元リストで返す
        /// </summary>
        /// <param name="limit">何行まで返すか。100と指定すると100行で打ち切る。0だと全て返す</param>
        /// <returns>ファイルの中を2次元リストで</returns>
        private List<string[]> GetCsvList(int limit = 0)
        {
            List<string[]> list = new List<string[]>();
            // The detected encoding is used both for the row count and for the parser.
            var encode = Service.CsvService.GetEncoding(_filePath);
           
            // 最初に行数だけを調べておいて、行数が0だったらなにもせずかえる
            if (Service.CsvService.GetRowsCount(_filePath, encode) == 0)
            {
                return list;
            }

            // CSV読み込み
            using (TextFieldParser parser = new TextFieldParser(_filePath, encode))
            {
                parser.TextFieldType = FieldType.Delimited;
                parser.Delimiters = new string[] { "," };
                // Quoted fields may contain commas, and the quotes are removed from the values.
                parser.HasFieldsEnclosedInQuotes = true;  // 2023/06/29 ダブルコーテーションで囲まれているか
                parser.TrimWhiteSpace = true;            // 2023/06/29 レコードの前後の空白除去

                // 列数 初期状態では-1を入れておく
                int length = -1;

                //csvを先頭から末端まで1行ずつ見ながら
                while (!parser.EndOfData)
                {
                    // 1行読み込む
                    string[] rowData = parser.ReadFields();

                    // 列数の比較用変数に初期値を入れる式
                    if (length == -1)
                    {
                        // The header row fixes the column count for every later row.
                        length = rowData.Length;
                    }
                    // 列数が今までのものと違ったら違わないように処理する
                    else if (rowData.Length != length)
                    {
                        // Shorter rows are padded with null and longer rows are cut. For example,
                        // with a 5-column header, a 7-field row keeps its first 5 fields and a
                        // 3-field row gets two null fields at the end.
                        Array.Resize(ref rowData, length);
                    }

                    // 読み込んだデータをリストに加える
                    list.Add(rowData);

                    // 上限行数を設けている場合は上限を超えたら終了
                    if (limit != 0 && list.Count >= limit)
                    {
                        return list;
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// Excelにディスパッチしてリストで返す
        /// </summary>
        /// <param name="limit">何行まで返すか。100と指定すると100行で打ち切る。0だと全て返す</param>
        /// <returns>ファイルの中を2次元リストで</returns>
        private List<string[]> GetExcelList(int limit = 0)
        {
            List<string[]> list = new List<string[]>();
            // ファイル読み込み
            using (Service.ExcelService excel = new Service.ExcelService(_filePath))
            {
                // 行と列の数を調べる。maxが無かったらCtrl押しながら下や右方向に移動した最終セルを返すので意図した結果にならない空白が返ってくる
                // ヘッダ行で列数分埋まっている列を探したかったが、ちゃんと判定してくれなかったので、、、
                var maxRow = 0;
                // The column count comes from GetLastCol(1, 1). Every one of those columns is then
                // checked and the largest last row is used, so a short first column does not cut
                // rows off. For example, last rows of 10, 25 and 7 give maxRow = 25.
                var maxCol = excel.GetLastCol(1, 1); // sheet会社業務.xlsx（ExcelまたはExcelのCSV）における、列数が分からないので
                for (int i = 1; i <= maxCol; i++)
                {
                    int lastRow = excel.GetLastRow(1, i);
                    if (lastRow > maxRow)
                    {
                        maxRow = lastRow;
                    }
                }

                // As with CSV, the limit includes the header row.
                if (limit != 0 && maxRow > limit)
                {
                    maxRow = limit;
                }

                // 2次元配列を取得して2次元リストに変換
                var values = excel.GetRange(1, 1, maxRow, maxCol);
                if (values != null)
                {
                    for (int row = 1; row <= maxRow; row++)
                    {
                        string[] rowValues = new string[maxCol];
                        for (int col = 1; col <= maxCol; col++)
                        {
                            // Empty cells stay null. Load rejects a null header cell, and
                            // CreateUserList turns null data cells into "".
                            rowValues[col - 1] = values[row, col]?.ToString();
                        }
                        list.Add(rowValues);
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// マッピング情報に被りやブランクが無いかチェック
        /// </summary>
        /// <param name="map">マッピング情報</param>
        private bool CheckMapping(ref List<Service.ImportService.UserMapItem> map)
        {
            // 一番上の段を確認して取り込んだ情報を検知する
            for (int i = 0; i < dataGridView2.Columns.Count; i++)
            {
                // DBNull means the user chose nothing for this column, so the column is ignored.
                if (!(dataGridView2.Rows[0].Cells[i].Value is DBNull))
                {
                    string userVal = (string)dataGridView2.Rows[0].Cells[i].Value;
                    foreach (Service.ImportService.UserMapItem item in map)
                    {
                        // A column's choice is matched against every item with the same Value.
                        // Items whose UserInfoIndex is -1 are skipped, so any number of columns
                        // may choose them.
                        if (item.Value == userVal && item.UserInfoIndex != -1)
                        {
                            // ブランクをマッチングしまくるので、使われてなかった場合だけ列番号をセットする
                            if (item.ImportFileIndex == -1)
                            {
                                // The first column to choose an item is recorded. For example, if
                                // columns 2 and 5 both choose the same item, column 2 is recorded
                                // and the check stops at column 5 with the duplicate message. When
                                // false is returned, the items already written keep their
                                // ImportFileIndex.
                                item.ImportFileIndex = i;
                            }
                            // 被りがあったらメッセージを出して終了
                            else
                            {
                                MessageBox.Show(item.Name.Replace("*", "") + "が複数選択されています。マッピングする項目は重複しないようにしてください。");
                                return false;
                            }
                        }
                    }
                }
            }
            // 必須項目が空だったらメッセージを出して終了
            foreach (var item in map)
            {
                // This runs only after all columns have been scanned, so it sees the final state
                // of the mapping.
                if (item.Required && item.ImportFileIndex == -1)
                {
                    MessageBox.Show(item.Name.Replace("*", "") + "が選択されていません。*のある項目は必ず選択してください。");
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// マッピング情報と実ファイルの情報で、アプリのフォーマットに合わせた二次元リストを作る
        /// </summary>
        /// <param name="map">マッピング情報</param>
        /// <returns>アプリのフォーマットに合わせた二次元リスト</returns>
        private List<string[]> CreateUserList(List<Service.ImportService.UserMapItem> map)
        {
            List<string[]> retList = new List<string[]>();

            // 二次元リストを取得
            List<string[]> importList;
            // The file is read again without a limit, because the preview held at most 100 rows.
            if (Path.GetExtension(_filePath).ToLower().Equals(".xlsx"))
            {
                importList = GetExcelList();
            }
            else
            {
                importList = GetCsvList();
            }

            // 最初の項目はタイトル行 インポートは行わない
            importList.Remove(importList[0]);

            foreach (string[] importRow in importList)
            {
                // Each output row has one slot per application field, indexed by UserInfoIndex. A
                // slot that no map item points to stays null.
                string[] value = new string[(int)Const.UserInfoIndex.MaxCount];// アプリの利用者リストフォーマットに合わせる
                foreach (var item in map)
                {
                    if (item.ImportFileIndex != -1 && item.UserInfoIndex != -1)
                    {
                        // ImportFileIndex is a grid column index, and every file row is as long as
                        // the header row, so the index stays inside importRow.
                        value[item.UserInfoIndex] = importRow[item.ImportFileIndex];
                    }

                    // ブランク対応
                    if (item.UserInfoIndex != -1 && value[item.UserInfoIndex] == null)
                    {
                        // Mapped slots whose cell was null, and slots of items left unmapped, both
                        // become "".
                        value[item.UserInfoIndex] = "";
                    }
                }

                // 利用者エディタで行った利用者番号を0埋めする処理
                // アプリから残したデータでないと、バイトデータ化した時に数だと扱われて0が消されてしまった時の為に。
                if (value[(int)Const.UserInfoIndex.EmployeeNo].Length > 0 && Regex.IsMatch(value[(int)Const.UserInfoIndex.EmployeeNo], "^[0-9]+$"))
                {
                    // Only values made up entirely of digits are padded, to 5 characters: "42"
                    // becomes "00042", while "A42" and "123456" are left as they are because
                    // PadLeft never shortens a value.
                    value[(int)Const.UserInfoIndex.EmployeeNo] = value[(int)Const.UserInfoIndex.EmployeeNo].PadLeft(5, '0');
                }
                // 部署No.
                // アプリは3桁で表示するけど2桁があるデータ。0（未設定）を出力する物もpdaで使われているかもしれないので
                if (value[(int)Const.UserInfoIndex.BoxesAddress].Length > 0)
                {
                    // Any non-empty value is padded to 3 characters, digits or not: "7" becomes
                    // "007" and "12" becomes "012".
                    value[(int)Const.UserInfoIndex.BoxesAddress] = value[(int)Const.UserInfoIndex.BoxesAddress].PadLeft(3, '0');
                }

                retList.Add(value);
            }

            return retList;
        }

        // ここまでメソッド****************************************************************************
        // ここからイベント ****************************************************************************

        /// <summary>
        /// 初期化
        /// </summary>
        /// <param name="filePath"></param>
        public ImportItemMapping(string filePath)
        {
            // The lists start empty so that both properties return an empty list rather than null
            // after a cancel.
            _userList = new List<string[]>();
            _userMapItems = new List<Service.ImportService.UserMapItem>();
            _filePath = filePath;
            InitializeComponent();
        }

        /// <summary>
        /// Used only to check that Excel is available before an .xlsx file is read.
        /// </summary>
        InputValidator inputValidator = new InputValidator();

        private void ImportItemMapping_Load(object sender, EventArgs e)
        {
            try
            {
                // ファイル拡張子を見て処理を分岐する
                // Excelファイル
                List<string[]> list;
                // The extension test ignores case. Only ".xlsx" and ".csv" are accepted; any other
                // extension, ".xls" included, ends up in the final else.
                if (Path.GetExtension(_filePath).ToLower().Equals(".xlsx"))
                {
                    // Excelが使える環境か
                    if (!inputValidator.IsExcelExists(true))
                    {
                        // If Excel cannot be used, the dialog cancels without showing a message of
                        // its own here.
                        this.DialogResult = DialogResult.Cancel;
                        Close();
                        return;
                    }

                    // 2次元リストにする
                    list = GetExcelList(100);
                }
                // csvファイル
                else if (Path.GetExtension(_filePath).ToLower().Equals(".csv"))
                {
                    // 2次元リストにする
                    list = GetCsvList(100);
                }
                // csv以外
                else
                {
                    MessageBox.Show("インポート可能なファイルではありません。CSVファイル、またはExcelファイルを選択してください。");
                    this.DialogResult = DialogResult.Cancel;
                    Close();
                    return;
                }

                // 値あり行確認
                if (list.Count <= 1)
                {
                    MessageBox.Show("インポート可能なデータが見つかりませんでした。ヘッダー行やデータ行の有無などを確認の上、再度お試しください。");
                    this.DialogResult = DialogResult.Cancel;
                    Close();
                    return;
                }

                // ブランクヘッダー確認
                if (list[0].Count(x => string.IsNullOrEmpty(x)) > 0)
                {
                    MessageBox.Show("ヘッダー行にブランクが存在します。ヘッダー行に項目名を設定してください。");
                    this.DialogResult = DialogResult.Cancel;
                    Close();
                    return;
                }

                // いい感じに見た目と動作を調整する
                SetDataGridView(list);
            }
            catch (Exception ex)
            {
                // Any read or grid-building error closes the dialog; no DialogResult is set in
                // this branch.
                MessageBox.Show("ファイルの読込に失敗しました。\n" + ex.Message);
                Close();
            }
        }

        private void backButton_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            Close();
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            try
            {
                // Commits a combo selection that is still being edited, so that its cell Value is
                // current before CheckMapping reads it.
                dataGridView2.EndEdit();

                // 利用者情報側の、項目の最新の状態を取ってくる（マッピング情報を格納）
                var map = Service.ImportService.GetUserMap().List;
                // マッピングのチェック
                if (!CheckMapping(ref map))
                {
                    // The form stays open so that the user can correct the selection after the
                    // message.
                    return;
                }

                // ファイルの情報加工してと、マッピング情報を戻り値に格納する
                _userList = CreateUserList(map);
                _userMapItems = map;
                this.DialogResult = DialogResult.OK;

                Close();
            }
            catch (Exception ex)
            {
                // A failure while reading or converting the file closes the dialog after the
                // message.
                MessageBox.Show("インポートデータのマッピングに失敗しました。\n" + ex.Message);
                Close();
            }
        }

        // 両DGVを同期させる
        private void dataGridView1_Scroll(object sender, ScrollEventArgs e)
        {
            // Only the horizontal offset is copied. The mapping grid has one row, so there is
            // nothing to sync vertically.
            dataGridView2.HorizontalScrollingOffset = dataGridView1.HorizontalScrollingOffset;
        }
        private void dataGridView2_Scroll(object sender, ScrollEventArgs e)
        {
            dataGridView1.HorizontalScrollingOffset = dataGridView2.HorizontalScrollingOffset;
        }

        // コンボボックスを開くイベント
        private void dataGridView2_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // 編集モードになっていなければ
            if (!dataGridView2.Rows[e.RowIndex].Cells[e.ColumnIndex].IsInEditMode)
            {
                // コンボボックスを開く
                dataGridView2.EndEdit();
                // F4 on a combo cell starts editing and opens its drop-down list, so a single
                // click shows the choices.
                SendKeys.Send("{F4}");
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                // Releases the designer container if there is one, then the form's own resources.
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the fixed-size layout, with the mapping grid placed above the preview grid. It
        /// also wires the Load, button click, grid scroll and cell click handlers, so it must run
        /// in the constructor before the form is shown.
        /// </summary>
        private void InitializeComponent()
        {
            this.backGroundPanel = new Panel();
            this.label4 = new Label();
            this.dataGridView1 = new DataGridView();
            this.label3 = new Label();
            this.label2 = new Label();
            this.label1 = new Label();
            this.backButton = new Button();
            this.okButton = new Button();
            this.boxTypeWidth = new Label();
            this.boxTypeHeight = new Label();
            this.dataGridView2 = new DataGridView();
            this.backGroundPanel.SuspendLayout();
            ((ISupportInitialize)(this.dataGridView1)).BeginInit();
            ((ISupportInitialize)(this.dataGridView2)).BeginInit();
            this.SuspendLayout();
            // 
            // backGroundPanel
            // 
            this.backGroundPanel.BackColor = Color.AliceBlue;
            this.backGroundPanel.Controls.Add(this.label4);
            this.backGroundPanel.Controls.Add(this.dataGridView1);
            this.backGroundPanel.Controls.Add(this.label3);
            this.backGroundPanel.Controls.Add(this.label2);
            this.backGroundPanel.Controls.Add(this.label1);
            this.backGroundPanel.Controls.Add(this.backButton);
            this.backGroundPanel.Controls.Add(this.okButton);
            this.backGroundPanel.Controls.Add(this.boxTypeWidth);
            this.backGroundPanel.Controls.Add(this.boxTypeHeight);
            this.backGroundPanel.Controls.Add(this.dataGridView2);
            this.backGroundPanel.Location = new Point(0, 0);
            this.backGroundPanel.Margin = new Padding(3, 2, 3, 2);
            this.backGroundPanel.Name = "backGroundPanel";
            this.backGroundPanel.Size = new Size(722, 493);
            this.backGroundPanel.TabIndex = 11;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new Font("游ゴシック", 9F, FontStyle.Bold);
            this.label4.ForeColor = SystemColors.GrayText;
            this.label4.Location = new Point(12, 59);
            this.label4.Name = "label4";
            this.label4.Size = new Size(588, 16);
            this.label4.TabIndex = 78;
            this.label4.Text = "（未選択の項目は無視されます。また、「*」マークのある項目は必須項目の為、必ず選択してください。）";
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowDrop = true;
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.dataGridView1.BorderStyle = BorderStyle.None;
            this.dataGridView1.CausesValidation = false;
            this.dataGridView1.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.EnableHeadersVisualStyles = false;
            this.dataGridView1.Location = new Point(12, 102);
            this.dataGridView1.Margin = new Padding(3, 2, 3, 2);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.SelectionMode = DataGridViewSelectionMode.CellSelect;
            this.dataGridView1.Size = new Size(687, 306);
            this.dataGridView1.TabIndex = 48;
            this.dataGridView1.TabStop = false;
            this.dataGridView1.Text = "dataGridView1";
            this.dataGridView1.Scroll += new ScrollEventHandler(this.dataGridView1_Scroll);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new Font("游ゴシック", 9F, FontStyle.Bold);
            this.label3.ForeColor = SystemColors.GrayText;
            this.label3.Location = new Point(442, 424);
            this.label3.Name = "label3";
            this.label3.Size = new Size(255, 16);
            this.label3.TabIndex = 77;
            this.label3.Text = "※上から100件分のデータを表示しています。";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new Font("游ゴシック", 9F, FontStyle.Bold);
            this.label2.ForeColor = SystemColors.GrayText;
            this.label2.Location = new Point(12, 38);
            this.label2.Name = "label2";
            this.label2.Size = new Size(463, 16);
            this.label2.TabIndex = 76;
            this.label2.Text = "インポートする項目の上にあるリストから、アプリと対応させる項目を選択します。";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new Font("游ゴシック", 9F, FontStyle.Bold);
            this.label1.ForeColor = SystemColors.GrayText;
            this.label1.Location = new Point(12, 17);
            this.label1.Name = "label1";
            this.label1.Size = new Size(259, 16);
            this.label1.TabIndex = 75;
            this.label1.Text = "インポートする項目のマッピングを行います。";
            // 
            // backButton
            // 
            this.backButton.BackColor = SystemColors.ButtonHighlight;
            this.backButton.FlatAppearance.BorderColor = SystemColors.ButtonShadow;
            this.backButton.FlatAppearance.BorderSize = 2;
            this.backButton.FlatStyle = FlatStyle.Flat;
            this.backButton.Font = new Font("游ゴシック", 9F, FontStyle.Bold);
            this.backButton.ForeColor = SystemColors.ButtonShadow;
            this.backButton.Location = new Point(12, 452);
            this.backButton.Margin = new Padding(3, 2, 3, 2);
            this.backButton.Name = "backButton";
            this.backButton.Size = new Size(109, 32);
            this.backButton.TabIndex = 73;
            this.backButton.Text = "キャンセル";
            this.backButton.UseVisualStyleBackColor = false;
            this.backButton.Click += new EventHandler(this.backButton_Click);
            // 
            // okButton
            // 
            this.okButton.BackColor = SystemColors.ButtonHighlight;
            this.okButton.FlatAppearance.BorderColor = Color.FromArgb(108, 155, 210);
            this.okButton.FlatAppearance.BorderSize = 2;
            this.okButton.FlatStyle = FlatStyle.Flat;
            this.okButton.Font = new Font("游ゴシック", 9F, FontStyle.Bold);
            this.okButton.ForeColor = SystemColors.ActiveCaption;
            this.okButton.ImageAlign = ContentAlignment.MiddleLeft;
            this.okButton.Location = new Point(591, 452);
            this.okButton.Margin = new Padding(3, 2, 3, 2);
            this.okButton.Name = "okButton";
            this.okButton.Size = new Size(109, 32);
            this.okButton.TabIndex = 31;
            this.okButton.Text = "OK";
            this.okButton.UseVisualStyleBackColor = false;
            this.okButton.Click += new EventHandler(this.okButton_Click);
            // 
            // boxTypeWidth
            // 
            this.boxTypeWidth.AutoSize = true;
            this.boxTypeWidth.Font = new Font("游ゴシック", 9F, FontStyle.Bold);
            this.boxTypeWidth.ForeColor = SystemColors.GrayText;
            this.boxTypeWidth.Location = new Point(216, 121);
            this.boxTypeWidth.Name = "boxTypeWidth";
            this.boxTypeWidth.Size = new Size(0, 16);
            this.boxTypeWidth.TabIndex = 28;
            // 
            // boxTypeHeight
            // 
            this.boxTypeHeight.AutoSize = true;
            this.boxTypeHeight.Font = new Font("游ゴシック", 9F, FontStyle.Bold);
            this.boxTypeHeight.ForeColor = SystemColors.GrayText;
            this.boxTypeHeight.Location = new Point(176, 121);
            this.boxTypeHeight.Name = "boxTypeHeight";
            this.boxTypeHeight.Size = new Size(0, 16);
            this.boxTypeHeight.TabIndex = 27;
            // 
            // dataGridView2
            // 
            this.dataGridView2.AllowDrop = true;
            this.dataGridView2.AllowUserToDeleteRows = false;
            this.dataGridView2.BorderStyle = BorderStyle.None;
            this.dataGridView2.CausesValidation = false;
            this.dataGridView2.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView2.EnableHeadersVisualStyles = false;
            this.dataGridView2.Location = new Point(12, 82);
            this.dataGridView2.Margin = new Padding(3, 2, 3, 2);
            this.dataGridView2.Name = "dataGridView2";
            this.dataGridView2.SelectionMode = DataGridViewSelectionMode.CellSelect;
            this.dataGridView2.Size = new Size(687, 37);
            this.dataGridView2.TabIndex = 74;
            this.dataGridView2.TabStop = false;
            this.dataGridView2.Text = "dataGridView2";
            this.dataGridView2.CellClick += new DataGridViewCellEventHandler(this.dataGridView2_CellClick);
            this.dataGridView2.Scroll += new ScrollEventHandler(this.dataGridView2_Scroll);
            // 
            // ImportItemMapping
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(712, 492);
            this.Controls.Add(this.backGroundPanel);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MaximumSize = new Size(728, 531);
            this.MinimizeBox = false;
            this.MinimumSize = new Size(728, 531);
            this.Name = "ImportItemMapping";
            this.Text = "パーソナルボックス管理システム\u3000プレビュー";
            this.Load += new EventHandler(this.ImportItemMapping_Load);
            this.backGroundPanel.ResumeLayout(false);
            this.backGroundPanel.PerformLayout();
            ((ISupportInitialize)(this.dataGridView1)).EndInit();
            ((ISupportInitialize)(this.dataGridView2)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
