/*
 * Drives Excel through late-bound COM so the program can read and write blocks of cells in one
 * workbook. The constructor starts an Excel instance, opens the workbook at the given path or
 * creates and saves a new one there, and selects its first worksheet. Every range method works on
 * that sheet, so the constructor or OpenBook must run first. Each COM reference is released
 * through ClearComObject, and the oRange field is shared scratch space that every range helper
 * overwrites. Dispose closes the book without saving, releases the objects, restores alerts and
 * quits Excel.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace PrivateBoxManagementSystem.Service
{
    internal class ExcelService : IDisposable
    {
        bool disposed = false;
        /// <summary>
        /// Late-bound COM references, held from the application down to a single range.
        /// </summary>
        dynamic oExcel;
        dynamic oBooks;
        dynamic oBook;
        dynamic oSheets;
        dynamic oSheet;
        dynamic oRange;

        public ExcelService(string filePath)
        {
            try
            {
                oExcel = Activator.CreateInstance(Type.GetTypeFromProgID("Excel.Application"));
                // Alerts are suppressed so that calls such as SaveAs do not stop on a dialog box.
                // Dispose turns them back on before quitting.
                oExcel.DisplayAlerts = false;
                oBooks = oExcel.Workbooks;
                if (System.IO.File.Exists(filePath))
                {
                    oBook = oBooks.Open(filePath);
                }
                else
                {
                    // A missing file gets a new workbook that is saved at once under the path, so
                    // later SaveBook calls write to that file.
                    oBook = oBooks.Add;
                    oBook.SaveAs(filePath);
                }
                oSheets = oBook.Worksheets;

                // Only the first worksheet is ever used.
                oSheet = oBook.Worksheets(1);
            }
            catch (Exception ex)
            {
                throw new Exception("ExcelService:New(path)\n" + ex.Message, ex);
            }
        }

        public void OpenBook(string filePath)
        {
            try
            {
                // Releases the current book first. Close(false) discards unsaved edits, so call
                // SaveBook before opening another book.
                CloseBook();
                oBook = oBooks.open(filePath);
                oSheets = oBook.Worksheets;
                oSheet = oBook.Worksheets(1);
            }
            catch (Exception ex)
            {
                throw new Exception("ExcelService:OpenBook\n" + ex.Message, ex);
            }
        }

        public void SaveBook()
        {
            try
            {
                oBook.Save();
            }
            catch (Exception ex)
            {
                throw new Exception("ExcelService:SaveBook\n" + ex.Message, ex);
            }
        }

        public void CloseBook()
        {
            try
            {
                ClearComObject(ref oRange);
                ClearComObject(ref oSheet);
                ClearComObject(ref oSheets);
                if (oBook != null)
                {
                    oBook.Close(false);
                    ClearComObject(ref oBook);
                }
            }
            catch (Exception ex)
            {
                throw new Exception("ExcelService:CloseBook\n" + ex.Message, ex);
            }
        }

        public object[,] GetRange(int pos1Row, int pos1Col, int pos2Row, int pos2Col)
        {
            // The two corner cells are turned into relative address strings such as A1 and B3,
            // which then build one rectangular Range.
            dynamic pos1 = oSheet.Cells(pos1Row, pos1Col);
            dynamic pos2 = oSheet.Cells(pos2Row, pos2Col);
            try
            {
                oRange = GetRangeComObject(pos1.Address(false, false), pos2.Address(false, false));
                if (oRange.Value != null)
                {
                    // A single cell yields a scalar rather than an array, so a one-cell range
                    // returns null, as an empty range does. A multi-cell block comes back as a
                    // 1-based object[,] array.
                    if (oRange.Value.GetType().IsArray)
                    {
                        return (object[,])oRange.Value;
                    }
                }
                return null;
            }
            catch (Exception ex)
            {
                throw new Exception("ExcelService:GetRange\n" + ex.Message, ex);
            }
            finally
            {
                // Releases the temporary cell and range references whether the read succeeds or
                // throws.
                ClearComObject(ref pos1);
                ClearComObject(ref pos2);
                ClearComObject(ref oRange);
            }
        }

        public void SetRange(object[,] value, int pos1Row, int pos1Col, int pos2Row, int pos2Col)
        {
            dynamic pos1 = oSheet.Cells(pos1Row, pos1Col);
            dynamic pos2 = oSheet.Cells(pos2Row, pos2Col);
            try
            {
                oRange = GetRangeComObject(pos1.Address(false, false), pos2.Address(false, false));
                // Writes the whole array into the block in one COM call rather than cell by cell.
                oRange.Value = value;
            }
            catch (Exception ex)
            {
                throw new Exception("ExcelService:SetRange\n" + ex.Message, ex);
            }
            finally
            {
                ClearComObject(ref pos1);
                ClearComObject(ref pos2);
                ClearComObject(ref oRange);
            }
        }
        public int GetLastRow(int pos1, int pos2)
        {

            oRange = GetCellComObject(pos1, pos2);
            // End moves from the start cell, in the direction given by the code, to the edge of
            // the contiguous data. If the cell it lands on is empty, 1 is returned instead of that
            // cell's row.
            dynamic oRET = oRange.End(-4121);
            try
            {
                if (string.IsNullOrEmpty(Convert.ToString(oRET.Value)))
                {
                    return 1;
                }
                else
                {
                    return oRET.Row;
                }
            }
            catch (Exception ex)
            {
                throw new Exception("ExcelService:GetLastRow\n" + ex.Message, ex);
            }
            finally
            {
                ClearComObject(ref oRange);
                ClearComObject(ref oRET);
            }
        }
        public int GetLastCol(int pos1, int pos2)
        {
            oRange = GetCellComObject(pos1, pos2);
            // Works the same way as GetLastRow, but uses another direction code and returns the
            // column of the cell End lands on, or 1 when that cell is empty.
            dynamic oRET = oRange.End(-4161);
            try
            {
                if (string.IsNullOrEmpty(Convert.ToString(oRET.Value)))
                {
                    return 1;
                }
                else
                {
                    return oRET.Column;
                }
            }
            catch (Exception ex)
            {
                throw new Exception("ExcelService:GetLastCol\n" + ex.Message, ex);
            }
            finally
            {
                ClearComObject(ref oRange);
                ClearComObject(ref oRET);
            }
        }
        /// <summary>
        /// Releases one COM reference and nulls the variable, so a second call on the same field
        /// does nothing.
        /// </summary>
        private void ClearComObject(ref object o)
        {
            if (o != null)
            {
                Marshal.ReleaseComObject(o);
                o = null;
            }
        }

        /// <summary>
        /// Both helpers release whatever oRange held before assigning to it, so at most one range
        /// reference held in that field is live at a time.
        /// </summary>
        private object GetCellComObject(int pos1, int pos2)
        {
            ClearComObject(ref oRange);
            oRange = oSheet.Cells(pos1, pos2);
            return oRange;
        }
        private object GetRangeComObject(String pos1, String pos2)
        {
            ClearComObject(ref oRange);
            oRange = oSheet.Range(pos1, pos2);
            return oRange;
        }
        /// <summary>
        /// The disposed flag makes a second Dispose call do nothing. COM objects are released only
        /// on the disposing path.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (this.disposed == false)
            {
                if (disposing)
                {
                    CloseBook();
                    ClearComObject(ref oBooks);
                    // Restores alerts, then quits Excel. The application object is released last,
                    // after every object taken from it.
                    oExcel.DisplayAlerts = true;
                    oExcel.Quit();
                    ClearComObject(ref oExcel);
                }
                this.disposed = true;
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
