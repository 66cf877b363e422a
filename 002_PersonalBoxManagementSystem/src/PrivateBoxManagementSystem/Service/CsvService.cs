/*
 * Picks which of UTF-8, Shift_JIS (932) or EUC-JP (51932) best decodes a file, and counts a text
 * file's lines after the first. GetEncoding decodes the whole file with each candidate, turning
 * undecodable bytes into a marker string. It keeps the decoding whose UTF-8 re-encoding is
 * shortest. Its result fits GetRowsCount's enc parameter.
 */
using System;
using System.IO;
using System.Text;

namespace PrivateBoxManagementSystem.Service
{
    class CsvService
    {
        /// <summary>
        /// ファイルの文字コードを取得する
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public static Encoding GetEncoding(string path)
        {
            Encoding targetEncode = null;
            // Each invalid sequence expands into this multi-character marker, which inflates the
            // re-encoded size, so an encoding that fails more often scores worse.
            DecoderReplacementFallback replacementFallback = new DecoderReplacementFallback("�[FALLBACK]");
            //レプレースフォールバックを設定したEncodingを返す
            Func<int, Encoding> encodingFactory = delegate (int cp) {
                // The clone is required because Encoding.GetEncoding returns read-only instances,
                // and setting DecoderFallback on one of those throws.
                Encoding encoding = (Encoding)Encoding.GetEncoding(cp).Clone();
                encoding.DecoderFallback = replacementFallback;
                return encoding;
            };
            //UTF8, SJIS, EUC-JPの順でデコード
            int[] cpList = new int[] {
                65001,  //UTF8
                932,    //SJIS
                51932,  //EUC-JP
            };
            //デコード結果をUTF8にした際の最小バイト数
            int minimumReplacementCount = int.MaxValue;
            //デコードするファイルのバイト列を取得
            byte[] bytes = File.ReadAllBytes(path);
            //UTF8, SJIS, EUC-JPの順でデコードを試みてUTF8換算のバイト数が一番少ないものを採用
            foreach (var cp in cpList) {
                Encoding encoding = encodingFactory(cp);
                string decodedString = encoding.GetString(bytes);
                int bytesUtf8 = Encoding.UTF8.GetByteCount(decodedString);
                // Strict less-than keeps the earlier code page on a tie, so UTF-8 wins equal
                // counts. For an empty file every candidate gives 0 bytes and UTF-8 is kept.
                if (bytesUtf8 < minimumReplacementCount) {
                    minimumReplacementCount = bytesUtf8;
                    targetEncode = encoding;
                }
            }
            return targetEncode;
        }

        /// <summary>
        /// CSVファイルの件数を取得する
        /// </summary>
        /// <param name="path">ファイルのパス</param>
        /// <param name="enc">文字コード</param>
        /// <returns>行数</returns>
        public static int GetRowsCount(string path, Encoding enc)
        {
            using (StreamReader sr = new StreamReader(path, enc))
            {
                // CRLF becomes LF, trailing newlines are trimmed, and the text is split on LF or a
                // lone CR, minus one for the first line. "h\nr1\nr2\n" gives 2; an empty file
                // gives 0.
                return sr.ReadToEnd().Replace("\r\n", "\n").TrimEnd('\n').Split('\n', '\r').Length - 1;
            }
        }
    }
}
