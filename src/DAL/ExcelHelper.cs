/*
 * Exports a sequence of objects as a one-sheet xls workbook written into the current HTTP
 * response. Each execlColumn names a public property read by reflection, a header text and a
 * width. ICollection2Excel writes an optional header row, then one row per item, then sets the
 * column widths. Finally it serializes the workbook in memory and sends the bytes with an inline
 * or attachment disposition.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Web;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;

namespace DAL
{
    /// <summary>
    /// Excel 列：属性名、标题、宽度
    /// </summary>
    public class execlColumn
    {
        /// <summary>
        /// Must equal a public property name of the exported type exactly, because GetProperty
        /// matches case-sensitively.
        /// </summary>
        public string field;
        public string title;
        /// <summary>
        /// Passed straight to SetColumnWidth, whose unit is 1/256 of a character width. It is
        /// ignored when autoSize is true.
        /// </summary>
        public int width;

        public execlColumn(string field, string title, int width = 3000)
        {
            this.field = field;
            this.title = title;
            this.width = width;
        }
    }

    public static class ExcelHelper
    {
        /// <summary>
        /// 把集合写成 xls 输出到当前响应
        /// </summary>
        /// <param name="inline">true 时在浏览器内打开，否则作为附件下载</param>
        /// <param name="header">是否写标题行</param>
        /// <param name="startRow">从第几行开始写</param>
        /// <param name="autoSize">按内容自动列宽，否则用列的宽度</param>
        public static void ICollection2Excel<T>(IEnumerable<T> list, string fileName, bool inline, bool header, List<execlColumn> columns, int startRow = 0, bool autoSize = false)
        {
            HSSFWorkbook book = new HSSFWorkbook();
            ISheet sheet = book.CreateSheet("Sheet1");
            // Rows before startRow stay empty. The header, if any, takes row startRow and the data
            // follows directly.
            int r = startRow;
            if (header)
            {
                IRow row = sheet.CreateRow(r++);
                for (int c = 0; c < columns.Count; c++)
                    row.CreateCell(c).SetCellValue(columns[c].title);
            }
            foreach (T item in list)
            {
                IRow row = sheet.CreateRow(r++);
                for (int c = 0; c < columns.Count; c++)
                {
                    // Looked up per cell for every item. A field with no matching property makes
                    // GetProperty return null, and this call then throws.
                    object v = typeof(T).GetProperty(columns[c].field).GetValue(item);
                    // Dates become text, not date cells. double, float, int and decimal become
                    // numeric cells. Every other type, including long, goes through ToString, and
                    // null becomes an empty string.
                    if (v is DateTime) row.CreateCell(c).SetCellValue(((DateTime)v).ToString("yyyy-MM-dd HH:mm"));
                    else if (v is double || v is float || v is int || v is decimal) row.CreateCell(c).SetCellValue(Convert.ToDouble(v));
                    else row.CreateCell(c).SetCellValue(v == null ? "" : v.ToString());
                }
            }
            for (int c = 0; c < columns.Count; c++)
            {
                // AutoSizeColumn measures the cells already written, so it must run after the data
                // loop.
                if (autoSize) sheet.AutoSizeColumn(c);
                else sheet.SetColumnWidth(c, columns[c].width);
            }
            // Needs a live request: outside one, HttpContext.Current is null.
            HttpResponse response = HttpContext.Current.Response;
            response.ContentType = "application/vnd.ms-excel";
            // The file name is URL-encoded and .xls is appended, so callers pass it without an
            // extension.
            response.AddHeader("Content-Disposition", (inline ? "inline" : "attachment") + "; filename=" + HttpUtility.UrlEncode(fileName) + ".xls");
            using (MemoryStream ms = new MemoryStream())
            {
                book.Write(ms);
                response.BinaryWrite(ms.ToArray());
            }
        }
    }
}
