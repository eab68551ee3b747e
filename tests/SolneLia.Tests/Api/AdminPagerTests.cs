/*
 * Runs AdminPager against a real SQL Server table of 30 rows, filtered to pk_Test<=25 and paged
 * ten rows at a time, in both sort orders. Run executes one statement on its own connection. Page
 * configures a fresh AdminPager around the shared AspNetPager and returns the key of each returned
 * row. The pager writes the row count and a corrected page index back into that shared
 * AspNetPager, and the assertions read them from it. The table is dropped in finally, so it is
 * removed even when an assertion fails.
 */
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using NUnit.Framework;
using SolneLia.Api.UI;
using Wuqi.Webdiyer;

namespace SolneLia.Tests.Api
{
    public class AdminPagerTests
    {
        static readonly string ConnStr = ConfigurationManager.ConnectionStrings["ConnString"].ConnectionString;

        static void Run(string sql)
        {
            using (SqlConnection conn = new SqlConnection(ConnStr))
            {
                conn.Open();
                new SqlCommand(sql, conn).ExecuteNonQuery();
            }
        }

        /// <summary>
        /// The where clause limits the pager to 25 of the 30 rows, so three pages exist: two of 10
        /// rows and one of 5.
        /// </summary>
        static int[] Page(AspNetPager pager, bool ascending)
        {
            AdminPager p = new AdminPager(pager);
            p.PageSize = 10;
            p.ConnStr = ConnStr;
            p.TableName = "Api_PagerTest";
            p.strGetFields = "*";
            p.where = "pk_Test<=25";
            p.fldName = "pk_Test";
            p.OrderType = ascending;
            return p.GetTable().Rows.Cast<DataRow>().Select(r => (int)r["pk_Test"]).ToArray();
        }

        [Test]
        public void ReturnsTheCurrentPageInBothOrdersAndCountsRows()
        {
            Run("create table Api_PagerTest (pk_Test int not null, Title nvarchar(50))");
            try
            {
                Run("insert into Api_PagerTest (pk_Test, Title) values " + string.Join(",", Enumerable.Range(1, 30).Select(i => "(" + i + ",'t')")));
                AspNetPager pager = new AspNetPager();
                pager.CurrentPageIndex = 2;

                Assert.That(Page(pager, true), Is.EqualTo(Enumerable.Range(11, 10).ToArray()));
                // GetTable sets RecordCount on the shared pager from the filtered rows, so it is
                // 25, not 30.
                Assert.That(pager.RecordCount, Is.EqualTo(25));
                // In descending order, page 1 holds 25 down to 16 and page 2 holds 15 down to 6,
                // hence Range(6, 10) reversed.
                Assert.That(Page(pager, false), Is.EqualTo(Enumerable.Range(6, 10).Reverse().ToArray()));

                // Asks for page 9, which is past the last of the three pages.
                pager.CurrentPageIndex = 9;
                Assert.That(Page(pager, true), Is.EqualTo(Enumerable.Range(21, 5).ToArray()));
                // The out-of-range index is pulled back to the last page, and the last page
                // returns keys 21 to 25.
                Assert.That(pager.CurrentPageIndex, Is.EqualTo(3));
            }
            finally
            {
                Run("drop table Api_PagerTest");
            }
        }
    }
}
