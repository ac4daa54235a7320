// Stand-in for the maker's shared library (Obremex.CommonLib.Util): text helpers, and .xlsx
// workbooks written through NPOI. Only the members this program calls.
using System;
using System.Data;
using System.IO;
using System.Text.RegularExpressions;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using Obremex.CommonLib.App;

namespace Obremex.CommonLib.Util
{
    public static class RegexHelper
    {
        /// <summary>
        /// The first group of the first match, or the whole match when the pattern has no group;
        /// "" when nothing matches.
        /// </summary>
        public static string MatchOnce(string input, string pattern)
        {
            Match match = Regex.Match(input, pattern);
            if (!match.Success)
            {
                return "";
            }
            return match.Groups.Count > 1 ? match.Groups[1].Value : match.Value;
        }
    }

    public static class StringHelper
    {
        /// <summary>
        /// The text between the first start marker and the last end marker after it; "" when
        /// either is missing.
        /// </summary>
        public static string getBlockContent(string text, string start, string end)
        {
            int from = text.IndexOf(start, StringComparison.Ordinal);
            if (from < 0)
            {
                return "";
            }
            from += start.Length;
            int to = text.LastIndexOf(end, StringComparison.Ordinal);
            return to < from ? "" : text.Substring(from, to - from);
        }
    }

    public class ExcelIOHelper
    {
        public static readonly ExcelIOHelper Instance = new ExcelIOHelper();

        /// <summary>
        /// Writes the table as an .xlsx workbook: a header row of the column names, then one row
        /// for each data row; a column's "ColumnWidth" property sets its width in characters. The
        /// folder is created. False when the file can't be written.
        /// </summary>
        public bool Save07File(string filepath, DataTable dt)
        {
            try
            {
                IO.Path.createFolder(IO.Path.getFolder(filepath));
                XSSFWorkbook workbook = new XSSFWorkbook();
                ISheet sheet = workbook.CreateSheet(dt.TableName);
                IRow header = sheet.CreateRow(0);
                for (int c = 0; c < dt.Columns.Count; c++)
                {
                    header.CreateCell(c).SetCellValue(dt.Columns[c].ColumnName);
                    object width = dt.Columns[c].ExtendedProperties["ColumnWidth"];
                    if (width != null)
                    {
                        sheet.SetColumnWidth(c, Convert.ToInt32(width) * 256);
                    }
                }
                for (int r = 0; r < dt.Rows.Count; r++)
                {
                    IRow row = sheet.CreateRow(r + 1);
                    for (int c = 0; c < dt.Columns.Count; c++)
                    {
                        row.CreateCell(c).SetCellValue(Convert.ToString(dt.Rows[r][c]));
                    }
                }
                using (FileStream file = System.IO.File.Create(filepath))
                {
                    workbook.Write(file);
                }
                return true;
            }
            catch (Exception ex)
            {
                Log.OutputException(ex);
                return false;
            }
        }
    }
}
