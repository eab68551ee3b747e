/*
 * Maps rows of the Express_List table to a mutable object: private fields back one property per
 * column. The GetData overloads fill those fields from one selected row, and InsertData and
 * UpdateData write the fields back as parameters. The fields act as shared state between a load
 * and a later save, so an edit is GetData, then property changes, then UpdateData with the same
 * key. Each method builds its connection from Connection.ConnString and closes it before
 * returning, except DeleteData, which passes its statement to Sql.SqlQuery.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace SolneLia.Office.Express
{
    /// <summary>
    /// An instance holds one row's values at a time; loading another row overwrites the fields,
    /// while a lookup that finds nothing leaves the previous values in place.
    /// </summary>
    public class List
    {
        /// <summary>
        /// Filled by GetData, but neither InsertData nor UpdateData writes it: a new key comes back
        /// from InsertData, and UpdateData takes its key as an argument.
        /// </summary>
        private int _pk_Express;
        /// <summary>
        /// TypeID is the filter used by GetData(typeId, orderBy).
        /// </summary>
        private int _TypeID;
        private int _StatusID;
        private string _Title;
        private string _Description;
        private string _Gateway;
        private string _AppID;
        private string _KeyCode;
        /// <summary>
        /// SortID orders rows in the two top-1 GetData overloads.
        /// </summary>
        private int _SortID;
        private int _CreateUser;
        /// <summary>
        /// Dates are kept as strings: GetData stores the reader's text form and the save methods
        /// pass that text to DateTime parameters, so it must be convertible to a date when the
        /// command runs.
        /// </summary>
        private string _CreateDate;
        private int _ModifyUser;
        private string _ModifyDate;

        /// <summary>
        /// Properties are plain pass-throughs with no validation; values only reach the database
        /// through InsertData or UpdateData.
        /// </summary>
        public int pk_Express 
        {
            get { return _pk_Express; }
            set { _pk_Express = value; }
        }

        public int TypeID 
        {
            get { return _TypeID; }
            set { _TypeID = value; }
        }

        public int StatusID 
        {
            get { return _StatusID; }
            set { _StatusID = value; }
        }

        public string Title 
        {
            get { return _Title; }
            set { _Title = value; }
        }

        public string Description 
        {
            get { return _Description; }
            set { _Description = value; }
        }

        public string Gateway 
        {
            get { return _Gateway; }
            set { _Gateway = value; }
        }

        public string AppID 
        {
            get { return _AppID; }
            set { _AppID = value; }
        }

        public string KeyCode 
        {
            get { return _KeyCode; }
            set { _KeyCode = value; }
        }

        public int SortID 
        {
            get { return _SortID; }
            set { _SortID = value; }
        }

        public int CreateUser 
        {
            get { return _CreateUser; }
            set { _CreateUser = value; }
        }

        public string CreateDate 
        {
            get { return _CreateDate; }
            set { _CreateDate = value; }
        }

        public int ModifyUser 
        {
            get { return _ModifyUser; }
            set { _ModifyUser = value; }
        }

        public string ModifyDate 
        {
            get { return _ModifyDate; }
            set { _ModifyDate = value; }
        }

        /// <summary>
        /// Trimmed, case-insensitive desc gives desc, and anything else, including null, empty or
        /// descending, gives asc, so only one of two fixed words is ever appended to the SQL text.
        /// </summary>
        private static string SortDirection(string orderBy)
        {
            return string.Equals((orderBy ?? "").Trim(), "desc", StringComparison.OrdinalIgnoreCase) ? "desc" : "asc";
        }

        /// <summary>
        /// Loads the row whose key equals id; if none matches, no field changes, so a miss shows
        /// only as pk_Express not equal to id (on a new instance it stays 0).
        /// </summary>
        public void GetData(int id)
        {
            // using disposes the connection even if reading throws; only the first row the reader
            // returns is used.
            using (SqlConnection conn = new SqlConnection(Connection.ConnString()))
            {
                conn.Open();
                string strSql = "select * from Express_List where pk_Express=@pk_Express";
                SqlCommand myCommand = new SqlCommand(strSql, conn);
                myCommand.Parameters.Add(new SqlParameter("@pk_Express", System.Data.SqlDbType.Int));
                myCommand.Parameters["@pk_Express"].Value = id;
                SqlDataReader myReader = myCommand.ExecuteReader();
                if (myReader.Read())
                {
                    // Integer columns go through ToString and Convert.ToInt32, so a NULL column
                    // becomes an empty string and throws FormatException, leaving the fields
                    // assigned before it already changed.
                    _pk_Express = Convert.ToInt32(myReader["pk_Express"].ToString());
                    _TypeID = Convert.ToInt32(myReader["TypeID"].ToString());
                    _StatusID = Convert.ToInt32(myReader["StatusID"].ToString());
                    // String columns read NULL as an empty string, so after a successful read
                    // these fields are never null.
                    _Title = myReader["Title"].ToString();
                    _Description = myReader["Description"].ToString();
                    _Gateway = myReader["Gateway"].ToString();
                    _AppID = myReader["AppID"].ToString();
                    _KeyCode = myReader["KeyCode"].ToString();
                    _SortID = Convert.ToInt32(myReader["SortID"].ToString());
                    _CreateUser = Convert.ToInt32(myReader["CreateUser"].ToString());
                    _CreateDate = myReader["CreateDate"].ToString();
                    _ModifyUser = Convert.ToInt32(myReader["ModifyUser"].ToString());
                    _ModifyDate = myReader["ModifyDate"].ToString();
                }
            }
        }

        /// <summary>
        /// Loads the first row of the whole table by SortID, lowest for asc and highest for desc;
        /// an empty table leaves the fields unchanged, and with equal SortID values SQL Server
        /// picks the row.
        /// </summary>
        public void GetData(string orderBy)
        {
            using (SqlConnection conn = new SqlConnection(Connection.ConnString()))
            {
                conn.Open();
                // The direction is joined into the text because SQL Server does not accept ASC or
                // DESC as a parameter; SortDirection limits it to those two words.
                string strSql = "select top 1 * from Express_List order by SortID " + SortDirection(orderBy);
                SqlCommand myCommand = new SqlCommand(strSql, conn);
                SqlDataReader myReader = myCommand.ExecuteReader();
                if (myReader.Read())
                {
                    _pk_Express = Convert.ToInt32(myReader["pk_Express"].ToString());
                    _TypeID = Convert.ToInt32(myReader["TypeID"].ToString());
                    _StatusID = Convert.ToInt32(myReader["StatusID"].ToString());
                    _Title = myReader["Title"].ToString();
                    _Description = myReader["Description"].ToString();
                    _Gateway = myReader["Gateway"].ToString();
                    _AppID = myReader["AppID"].ToString();
                    _KeyCode = myReader["KeyCode"].ToString();
                    _SortID = Convert.ToInt32(myReader["SortID"].ToString());
                    _CreateUser = Convert.ToInt32(myReader["CreateUser"].ToString());
                    _CreateDate = myReader["CreateDate"].ToString();
                    _ModifyUser = Convert.ToInt32(myReader["ModifyUser"].ToString());
                    _ModifyDate = myReader["ModifyDate"].ToString();
                }
            }
        }
        
        /// <summary>
        /// Same as the previous overload but limited to one TypeID; e.g. typeId 3 with desc loads
        /// the type-3 row with the largest SortID.
        /// </summary>
        public void GetData(int typeId, string orderBy)
        {
            using (SqlConnection conn = new SqlConnection(Connection.ConnString()))
            {
                conn.Open();
                string strSql = "select top 1 * from Express_List where TypeID=@TypeID order by SortID " + SortDirection(orderBy);
                SqlCommand myCommand = new SqlCommand(strSql, conn);
                myCommand.Parameters.Add(new SqlParameter("@TypeID", System.Data.SqlDbType.Int));
                myCommand.Parameters["@TypeID"].Value = typeId;
                SqlDataReader myReader = myCommand.ExecuteReader();
                if (myReader.Read())
                {
                    _pk_Express = Convert.ToInt32(myReader["pk_Express"].ToString());
                    _TypeID = Convert.ToInt32(myReader["TypeID"].ToString());
                    _StatusID = Convert.ToInt32(myReader["StatusID"].ToString());
                    _Title = myReader["Title"].ToString();
                    _Description = myReader["Description"].ToString();
                    _Gateway = myReader["Gateway"].ToString();
                    _AppID = myReader["AppID"].ToString();
                    _KeyCode = myReader["KeyCode"].ToString();
                    _SortID = Convert.ToInt32(myReader["SortID"].ToString());
                    _CreateUser = Convert.ToInt32(myReader["CreateUser"].ToString());
                    _CreateDate = myReader["CreateDate"].ToString();
                    _ModifyUser = Convert.ToInt32(myReader["ModifyUser"].ToString());
                    _ModifyDate = myReader["ModifyDate"].ToString();
                }
            }
        }

        /// <summary>
        /// Inserts every field except pk_Express and returns the new key, or 0 if anything fails,
        /// such as opening the connection, a null field or an unconvertible date string; the
        /// exception itself is discarded.
        /// </summary>
        public int InsertData()
        {
            // Not wrapped in using; the finally block below is what closes it.
            SqlConnection conn = new SqlConnection(Connection.ConnString());
            try
            {
                conn.Open();
                string strSql = "insert into Express_List(TypeID,StatusID,Title,Description,Gateway,AppID,KeyCode,SortID,CreateUser,CreateDate,ModifyUser,ModifyDate) values (@TypeID,@StatusID,@Title,@Description,@Gateway,@AppID,@KeyCode,@SortID,@CreateUser,@CreateDate,@ModifyUser,@ModifyDate)";
                SqlCommand myCommand = new SqlCommand(strSql, conn);
                myCommand.Parameters.Add(new SqlParameter("@TypeID", System.Data.SqlDbType.Int));
                myCommand.Parameters["@TypeID"].Value = _TypeID;
                myCommand.Parameters.Add(new SqlParameter("@StatusID", System.Data.SqlDbType.Int));
                myCommand.Parameters["@StatusID"].Value = _StatusID;
                // String sizes here (Title 100, Description 200, Gateway 500, AppID and KeyCode
                // 200) are the same as in UpdateData and should be changed in both places
                // together.
                myCommand.Parameters.Add(new SqlParameter("@Title", System.Data.SqlDbType.NVarChar,100));
                myCommand.Parameters["@Title"].Value = _Title;
                myCommand.Parameters.Add(new SqlParameter("@Description", System.Data.SqlDbType.NVarChar,200));
                myCommand.Parameters["@Description"].Value = _Description;
                myCommand.Parameters.Add(new SqlParameter("@Gateway", System.Data.SqlDbType.NVarChar,500));
                myCommand.Parameters["@Gateway"].Value = _Gateway;
                myCommand.Parameters.Add(new SqlParameter("@AppID", System.Data.SqlDbType.NVarChar,200));
                myCommand.Parameters["@AppID"].Value = _AppID;
                myCommand.Parameters.Add(new SqlParameter("@KeyCode", System.Data.SqlDbType.NVarChar,200));
                myCommand.Parameters["@KeyCode"].Value = _KeyCode;
                myCommand.Parameters.Add(new SqlParameter("@SortID", System.Data.SqlDbType.Int));
                myCommand.Parameters["@SortID"].Value = _SortID;
                myCommand.Parameters.Add(new SqlParameter("@CreateUser", System.Data.SqlDbType.Int));
                myCommand.Parameters["@CreateUser"].Value = _CreateUser;
                myCommand.Parameters.Add(new SqlParameter("@CreateDate", System.Data.SqlDbType.DateTime));
                myCommand.Parameters["@CreateDate"].Value = _CreateDate;
                myCommand.Parameters.Add(new SqlParameter("@ModifyUser", System.Data.SqlDbType.Int));
                myCommand.Parameters["@ModifyUser"].Value = _ModifyUser;
                myCommand.Parameters.Add(new SqlParameter("@ModifyDate", System.Data.SqlDbType.DateTime));
                myCommand.Parameters["@ModifyDate"].Value = _ModifyDate;
                myCommand.ExecuteNonQuery();
                // Reuses the same command and open connection so @@identity reads the identity
                // generated in this session; the leftover parameters go unused by the new text.
                myCommand.CommandText = "select @@identity";
                // ExecuteScalar returns a decimal that Convert.ToInt32 narrows; a NULL identity
                // makes the conversion throw, which the catch also turns into 0.
                return Convert.ToInt32(myCommand.ExecuteScalar());
            }
            catch
            {
                return 0;
            }
            finally
            {
                // Runs on every path, including the returns inside try and catch.
                conn.Close();
            }
        }

        /// <summary>
        /// Overwrites every column of the row with key id from the current fields, including
        /// CreateUser and CreateDate, so the object must first be loaded with GetData or fully set;
        /// a missing row updates nothing and raises no error. Unlike InsertData there is no catch,
        /// so exceptions reach the caller after the connection is closed.
        /// </summary>
        public void UpdateData(int id)
        {
            SqlConnection conn = new SqlConnection(Connection.ConnString());
            try
            {
                conn.Open();
                string strSql = "update Express_List set TypeID=@TypeID,StatusID=@StatusID,Title=@Title,Description=@Description,Gateway=@Gateway,AppID=@AppID,KeyCode=@KeyCode,SortID=@SortID,CreateUser=@CreateUser,CreateDate=@CreateDate,ModifyUser=@ModifyUser,ModifyDate=@ModifyDate where pk_Express=@pk_Express";
                SqlCommand myCommand = new SqlCommand(strSql, conn);
                myCommand.Parameters.Add(new SqlParameter("@TypeID", System.Data.SqlDbType.Int));
                myCommand.Parameters["@TypeID"].Value = _TypeID;
                myCommand.Parameters.Add(new SqlParameter("@StatusID", System.Data.SqlDbType.Int));
                myCommand.Parameters["@StatusID"].Value = _StatusID;
                myCommand.Parameters.Add(new SqlParameter("@Title", System.Data.SqlDbType.NVarChar,100));
                myCommand.Parameters["@Title"].Value = _Title;
                myCommand.Parameters.Add(new SqlParameter("@Description", System.Data.SqlDbType.NVarChar,200));
                myCommand.Parameters["@Description"].Value = _Description;
                myCommand.Parameters.Add(new SqlParameter("@Gateway", System.Data.SqlDbType.NVarChar,500));
                myCommand.Parameters["@Gateway"].Value = _Gateway;
                myCommand.Parameters.Add(new SqlParameter("@AppID", System.Data.SqlDbType.NVarChar,200));
                myCommand.Parameters["@AppID"].Value = _AppID;
                myCommand.Parameters.Add(new SqlParameter("@KeyCode", System.Data.SqlDbType.NVarChar,200));
                myCommand.Parameters["@KeyCode"].Value = _KeyCode;
                myCommand.Parameters.Add(new SqlParameter("@SortID", System.Data.SqlDbType.Int));
                myCommand.Parameters["@SortID"].Value = _SortID;
                myCommand.Parameters.Add(new SqlParameter("@CreateUser", System.Data.SqlDbType.Int));
                myCommand.Parameters["@CreateUser"].Value = _CreateUser;
                myCommand.Parameters.Add(new SqlParameter("@CreateDate", System.Data.SqlDbType.DateTime));
                myCommand.Parameters["@CreateDate"].Value = _CreateDate;
                myCommand.Parameters.Add(new SqlParameter("@ModifyUser", System.Data.SqlDbType.Int));
                myCommand.Parameters["@ModifyUser"].Value = _ModifyUser;
                myCommand.Parameters.Add(new SqlParameter("@ModifyDate", System.Data.SqlDbType.DateTime));
                myCommand.Parameters["@ModifyDate"].Value = _ModifyDate;
                myCommand.Parameters.Add(new SqlParameter("@pk_Express", System.Data.SqlDbType.Int));
                // id, not the pk_Express field, selects the row, so the loaded values can be
                // written to a different key.
                myCommand.Parameters["@pk_Express"].Value = id;
                myCommand.ExecuteNonQuery();
            }
            finally
            {
                conn.Close();
            }
        }

        public void DeleteData(int id)
        {
            // The int id is formatted into the statement text, e.g. id 7 gives delete from
            // Express_List where pk_Express=7; being an int, it cannot carry other SQL text.
            Sql.SqlQuery("delete from Express_List where pk_Express=" + id);
        }
    }
}
