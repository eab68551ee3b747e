/*
 * Checks, against the database named by the ConnString setting, the SQL Server behaviour the
 * product's queries depend on. A one-time setup rebuilds a three-row scratch table that every test
 * reads and a one-time teardown drops it. Each test opens its own connection through Open and
 * mostly asserts through Scalar. The test that inserts a row deletes it again, so the others can
 * count on exactly three rows.
 */
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using NUnit.Framework;

namespace SolneLia.Tests.StandIn
{
    /// <summary>
    /// The SQL Server behaviours the product's SQL rests on, through SqlClient and the database:
    /// one table per statement of a batch, @@identity after an insert, errors as SqlException,
    /// top with order by, '+' concatenation in like, and case-insensitive comparison.
    /// </summary>
    public class StandInTests
    {
        static SqlConnection Open()
        {
            var conn = new SqlConnection(ConfigurationManager.ConnectionStrings["ConnString"].ConnectionString);
            conn.Open();
            return conn;
        }

        /// <summary>
        /// ExecuteScalar returns the first column of the first row; at most one parameter can be
        /// bound.
        /// </summary>
        static object Scalar(SqlConnection conn, string sql, string name = null, object value = null)
        {
            var cmd = new SqlCommand(sql, conn);
            if (name != null) cmd.Parameters.AddWithValue(name, value);
            return cmd.ExecuteScalar();
        }

        /// <summary>
        /// Seeds Alice (visible), Bob (hidden) and Carol (visible); on a fresh identity they get
        /// keys 1, 2 and 3, which the ordering tests depend on.
        /// </summary>
        [OneTimeSetUp]
        public void CreateTable()
        {
            using (var conn = Open())
                new SqlCommand("drop table if exists Test_Scratch create table Test_Scratch (pk_Scratch int identity(1,1) primary key, "
                    + "UserName nvarchar(50) not null default '', Visible bit not null default 0) "
                    + "insert into Test_Scratch (UserName, Visible) values (N'Alice', 1) "
                    + "insert into Test_Scratch (UserName, Visible) values (N'Bob', 0) "
                    + "insert into Test_Scratch (UserName, Visible) values (N'Carol', 1)", conn).ExecuteNonQuery();
        }

        [OneTimeTearDown]
        public void DropTable()
        {
            using (var conn = Open()) new SqlCommand("drop table Test_Scratch", conn).ExecuteNonQuery();
        }

        [Test]
        public void BatchFillsOneTablePerSelectAndCountsAreInt()
        {
            using (var conn = Open())
            {
                var ds = new DataSet();
                // Visible=1 matches Alice and Carol, giving two rows; UserName is column 1 because
                // the key is column 0, and the cast to int passes only if count comes back as a
                // 32-bit integer.
                new SqlDataAdapter("select * from Test_Scratch where Visible=1 select count(pk_Scratch) as TotalCount from Test_Scratch", conn).Fill(ds);
                Assert.AreEqual(2, ds.Tables.Count);
                Assert.AreEqual(2, ds.Tables[0].Rows.Count);
                Assert.AreEqual("UserName", ds.Tables[0].Columns[1].ColumnName);
                Assert.AreEqual(3, (int)ds.Tables[1].Rows[0]["TotalCount"]);
            }
        }

        [Test]
        public void IdentityFollowsInsertOnTheSameCommand()
        {
            using (var conn = Open())
            {
                var cmd = new SqlCommand("insert into Test_Scratch (UserName, Visible) values (@UserName, @Visible)", conn);
                cmd.Parameters.Add("@UserName", SqlDbType.NVarChar, 50).Value = "Dave";
                cmd.Parameters.Add("@Visible", SqlDbType.Bit).Value = false;
                Assert.AreEqual(1, cmd.ExecuteNonQuery());
                // @@identity is read through the same command and connection right after the
                // insert; it comes back as a decimal, hence Convert rather than a cast.
                cmd.CommandText = "select @@identity";
                int id = System.Convert.ToInt32(cmd.ExecuteScalar());
                Assert.AreEqual("Dave", Scalar(conn, "select UserName from Test_Scratch where pk_Scratch=@id", "@id", id));
                // Removing the row keeps the table at three rows for the count assertion in the
                // error test.
                Assert.AreEqual(1, new SqlCommand("delete from Test_Scratch where pk_Scratch=" + id, conn).ExecuteNonQuery());
            }
        }

        [Test]
        public void ErrorRaisesSqlExceptionAndConnectionStaysUsable()
        {
            using (var conn = Open())
            {
                var e = Assert.Throws<SqlException>(() => Scalar(conn, "select * from No_Such_Table"));
                // 208 is SQL Server's invalid-object-name error; the count that follows shows the
                // same connection still runs queries after the failure.
                Assert.AreEqual(208, e.Number);
                Assert.AreEqual(3, Scalar(conn, "select count(*) from Test_Scratch"));
            }
        }

        [Test]
        public void TopLikeAndEqualityFollowSqlServer()
        {
            using (var conn = Open())
            {
                Assert.AreEqual("Carol", Scalar(conn, "select top 1 UserName from Test_Scratch order by pk_Scratch desc"));
                // The inner query takes Carol (3) and Bob (2) in descending order; the outer one
                // flips them, so the first row is Bob.
                Assert.AreEqual("Bob", Scalar(conn, "select * from (select top 2 UserName, pk_Scratch from Test_Scratch order by pk_Scratch desc) as t1 order by pk_Scratch asc"));
                // The pattern becomes %OB%, which matches Bob only under a case-insensitive
                // collation, as does ALICE matching Alice below.
                Assert.AreEqual("Bob", Scalar(conn, "select UserName from Test_Scratch where UserName like '%'+@k+'%'", "@k", "OB"));
                Assert.AreEqual("Alice", Scalar(conn, "select UserName from Test_Scratch where UserName=@name", "@name", "ALICE"));
            }
        }
    }
}
