using System;
using System.Data;
using System.Data.SqlClient;
using Wuqi.Webdiyer;

namespace SolneLia.Api.UI
{
    /// <summary>
    /// Server-side paging of a table or view for a GridView, driven by the page's AspNetPager.
    /// </summary>
    public class AdminPager
    {
        private readonly AspNetPager _pager;

        public AdminPager(AspNetPager pager)
        {
            _pager = pager;
            PageSize = pager.PageSize;
            strGetFields = "*";
        }

        public int PageSize { get; set; }
        public string ConnStr { get; set; }
        public string TableName { get; set; }
        public string strGetFields { get; set; }
        /// <summary>
        /// Filter without the where keyword; empty means no filter.
        /// </summary>
        public string @where { get; set; }
        /// <summary>
        /// Sort key, or a list of keys; the direction applies to the last one.
        /// </summary>
        public string fldName { get; set; }
        /// <summary>
        /// true = ascending, false = descending.
        /// </summary>
        public bool OrderType { get; set; }

        /// <summary>
        /// Counts the rows, updates the pager, and returns the rows of the pager's current page.
        /// </summary>
        public DataTable GetTable()
        {
            string from = " from " + TableName + (string.IsNullOrEmpty(@where) ? "" : " where " + @where);
            DataTable dt = new DataTable();
            using (SqlConnection conn = new SqlConnection(ConnStr))
            {
                conn.Open();
                int count = Convert.ToInt32(new SqlCommand("select count(*)" + from, conn).ExecuteScalar());
                _pager.PageSize = PageSize;
                _pager.RecordCount = count;

                int pageCount = Math.Max(1, (count + PageSize - 1) / PageSize);
                int page = Math.Max(1, Math.Min(_pager.CurrentPageIndex, pageCount));
                _pager.CurrentPageIndex = page;

                string sql = "select " + strGetFields + from + " order by " + fldName + (OrderType ? " asc" : " desc")
                    + " offset " + ((page - 1) * PageSize) + " rows fetch next " + PageSize + " rows only";
                new SqlDataAdapter(sql, conn).Fill(dt);
            }
            return dt;
        }
    }
}
