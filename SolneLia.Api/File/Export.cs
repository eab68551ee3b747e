/*
 * Writes a DataTable to the current response as an HTML table that Excel opens. It has a title row
 * spanning every column, a header row of column names and one row per data row. All text is
 * HTML-encoded.
 */
using System.Data;
using System.Text;
using System.Web;

namespace SolneLia.Api.File
{
    public static class Export
    {
        /// <summary>
        /// Sends the table as an Excel download (an HTML table that Excel opens) and ends the response.
        /// </summary>
        public static void ToExcel(DataTable table, string fileName, string title)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("<html><head><meta http-equiv=\"Content-Type\" content=\"text/html; charset=utf-8\" /></head><body>");
            sb.Append("<table border=\"1\"><tr><th colspan=\"" + table.Columns.Count + "\">" + HttpUtility.HtmlEncode(title) + "</th></tr><tr>");
            foreach (DataColumn column in table.Columns)
            {
                sb.Append("<th>" + HttpUtility.HtmlEncode(column.ColumnName) + "</th>");
            }
            sb.Append("</tr>");
            foreach (DataRow row in table.Rows)
            {
                sb.Append("<tr>");
                foreach (DataColumn column in table.Columns)
                {
                    // mso-number-format '@' makes Excel read each cell as text, so leading zeros
                    // and long digit strings are kept.
                    sb.Append("<td style=\"mso-number-format:'\\@'\">" + HttpUtility.HtmlEncode(row[column].ToString()) + "</td>");
                }
                sb.Append("</tr>");
            }
            sb.Append("</table></body></html>");

            HttpResponse response = HttpContext.Current.Response;
            // Discards anything already buffered so no page markup comes before the table.
            response.Clear();
            response.ContentType = "application/vnd.ms-excel";
            response.Charset = "utf-8";
            response.ContentEncoding = Encoding.UTF8;
            // The file name is URL-encoded as UTF-8 so non-ASCII names can travel in the header.
            response.AddHeader("Content-Disposition", "attachment; filename=" + HttpUtility.UrlEncode(fileName, Encoding.UTF8));
            // The leading byte order mark lets Excel detect the UTF-8 content.
            response.Write("\uFEFF" + sb.ToString());
            // Ends the request, so code after a call to ToExcel does not run.
            response.End();
        }
    }
}
