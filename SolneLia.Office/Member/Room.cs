/*
 * Maps one row of the Member_Room table, a titled entry with a start and end time tied to a member
 * and to an fk_Set value, onto an object and carries it to and from SQL Server. GetData copies the
 * row with a given key into the private fields. InsertData adds the fields as a new row and
 * returns its identity. UpdateData writes every field over the row with a given key, so callers
 * normally load first and then update. The three ADO.NET methods open and close their own
 * connection, while DeleteData passes a built statement to Sql.SqlQuery.
 */
using System;
using System.Data;
using System.Data.SqlClient;
namespace SolneLia.Office.Member
{
    public class Room
    {
        /// <summary>
        /// Row key, filled by GetData. InsertData leaves it untouched and returns the new key
        /// instead.
        /// </summary>
        private int _pk_Room;
        private int _fk_Member;
        /// <summary>
        /// Sent as a plain int, and GetData requires a non-NULL value because it converts the
        /// column without a DBNull check.
        /// </summary>
        private int _fk_Set;
        private int _TypeID;
        private int _StatusID;
        private string _Title;
        private string _Description;
        /// <summary>
        /// StartTime and EndTime are text. GetData stores the culture-formatted DateTime string,
        /// and the writers hand the text to DateTime parameters. Nothing here compares the two
        /// times.
        /// </summary>
        private string _StartTime;
        private string _EndTime;
        private int _CreateUser;
        private string _CreateDate;
        /// <summary>
        /// Read like the other ints, so a NULL in ModifyUser makes GetData throw rather than yield
        /// 0.
        /// </summary>
        private int _ModifyUser;
        private string _ModifyDate;

        public int pk_Room
        {
            set{ _pk_Room=value;}
            get{return _pk_Room;}
        }

        public int fk_Member
        {
            set{ _fk_Member=value;}
            get{return _fk_Member;}
        }

        public int fk_Set
        {
            set{ _fk_Set=value;}
            get{return _fk_Set;}
        }

        public int TypeID
        {
            set{ _TypeID=value;}
            get{return _TypeID;}
        }

        public int StatusID
        {
            set{ _StatusID=value;}
            get{return _StatusID;}
        }

        public string Title
        {
            set{ _Title=value;}
            get{return _Title;}
        }

        public string Description
        {
            set{ _Description=value;}
            get{return _Description;}
        }

        public string StartTime
        {
            set{ _StartTime=value;}
            get{return _StartTime;}
        }

        public string EndTime
        {
            set{ _EndTime=value;}
            get{return _EndTime;}
        }

        public int CreateUser
        {
            set{ _CreateUser=value;}
            get{return _CreateUser;}
        }

        public string CreateDate
        {
            set{ _CreateDate=value;}
            get{return _CreateDate;}
        }

        public int ModifyUser
        {
            set{ _ModifyUser=value;}
            get{return _ModifyUser;}
        }

        public string ModifyDate
        {
            set{ _ModifyDate=value;}
            get{return _ModifyDate;}
        }

        /// <summary>
        /// Copies the row whose pk_Room equals id into the fields. When no row matches, Read is
        /// false and all fields keep their prior values.
        /// </summary>
        public void GetData(int id)
        {
            SqlConnection objSqlConn=new SqlConnection(Connection.ConnString());
            try
            {
                objSqlConn.Open();				
                string strSQL = "select * from Member_Room where pk_Room=@pk_Room";
                SqlCommand objSQL = new SqlCommand(strSQL,objSqlConn);
                objSQL.Parameters.Add(new SqlParameter("@pk_Room",SqlDbType.Int));
                objSQL.Parameters["@pk_Room"].Value=id; 
                SqlDataReader objRead=objSQL.ExecuteReader();
                if(objRead.Read())
                {
                    // Each int column goes through ToString and Convert.ToInt32. A NULL turns into
                    // the empty string and throws FormatException, leaving the fields assigned so
                    // far already overwritten.
                    _pk_Room=Convert.ToInt32(objRead["pk_Room"].ToString());
                    _fk_Member=Convert.ToInt32(objRead["fk_Member"].ToString());
                    _fk_Set=Convert.ToInt32(objRead["fk_Set"].ToString());
                    _TypeID=Convert.ToInt32(objRead["TypeID"].ToString());
                    _StatusID=Convert.ToInt32(objRead["StatusID"].ToString());
                    // Title and Description turn NULL into the empty string.
                    _Title=objRead["Title"].ToString();
                    _Description=objRead["Description"].ToString();
                    _StartTime=objRead["StartTime"].ToString();
                    _EndTime=objRead["EndTime"].ToString();
                    _CreateUser=Convert.ToInt32(objRead["CreateUser"].ToString());
                    _CreateDate=objRead["CreateDate"].ToString();
                    // ModifyUser has no DBNull check. If it is NULL, GetData throws after every
                    // earlier field in the row has been assigned, but before ModifyDate is.
                    _ModifyUser=Convert.ToInt32(objRead["ModifyUser"].ToString());
                    _ModifyDate=objRead["ModifyDate"].ToString();
                }
            }
            finally
            {
                // Closes the connection on success and on failure; any exception still propagates.
                objSqlConn.Close();
            }
        }

        /// <summary>
        /// Adds the fields as a new row and returns the generated identity, or 0 when opening,
        /// inserting or reading the identity throws. Nothing reports which step failed.
        /// </summary>
        public int InsertData()
        {
            SqlConnection objSqlConn=new SqlConnection(Connection.ConnString());
            try
            {
                objSqlConn.Open();				
                // pk_Room is not listed, so the database supplies the key.
                string strSQL = "insert into Member_Room(fk_Member,fk_Set,TypeID,StatusID,Title,Description,StartTime,EndTime,CreateUser,CreateDate,ModifyUser,ModifyDate) " + 
                "values (@fk_Member,@fk_Set,@TypeID,@StatusID,@Title,@Description,@StartTime,@EndTime,@CreateUser,@CreateDate,@ModifyUser,@ModifyDate)";
                SqlCommand objSQLInsert = new SqlCommand(strSQL,objSqlConn);
                objSQLInsert.Parameters.Add(new SqlParameter("@fk_Member",SqlDbType.Int));
                objSQLInsert.Parameters["@fk_Member"].Value=this._fk_Member; 
                objSQLInsert.Parameters.Add(new SqlParameter("@fk_Set",SqlDbType.Int));
                objSQLInsert.Parameters["@fk_Set"].Value=this._fk_Set; 
                objSQLInsert.Parameters.Add(new SqlParameter("@TypeID",SqlDbType.Int));
                objSQLInsert.Parameters["@TypeID"].Value=this._TypeID; 
                objSQLInsert.Parameters.Add(new SqlParameter("@StatusID",SqlDbType.Int));
                objSQLInsert.Parameters["@StatusID"].Value=this._StatusID; 
                objSQLInsert.Parameters.Add(new SqlParameter("@Title",SqlDbType.NVarChar,100));
                // A null Title or Description counts as an unsupplied parameter rather than SQL
                // NULL, so the insert fails and returns 0.
                objSQLInsert.Parameters["@Title"].Value=this._Title; 
                objSQLInsert.Parameters.Add(new SqlParameter("@Description",SqlDbType.NVarChar,1000));
                objSQLInsert.Parameters["@Description"].Value=this._Description; 
                // StartTime and EndTime are sent as text to DateTime parameters. An empty or
                // unparsable string makes ExecuteNonQuery throw, and the method returns 0.
                objSQLInsert.Parameters.Add(new SqlParameter("@StartTime",SqlDbType.DateTime));
                objSQLInsert.Parameters["@StartTime"].Value=this._StartTime; 
                objSQLInsert.Parameters.Add(new SqlParameter("@EndTime",SqlDbType.DateTime));
                objSQLInsert.Parameters["@EndTime"].Value=this._EndTime; 
                objSQLInsert.Parameters.Add(new SqlParameter("@CreateUser",SqlDbType.Int));
                objSQLInsert.Parameters["@CreateUser"].Value=this._CreateUser; 
                objSQLInsert.Parameters.Add(new SqlParameter("@CreateDate",SqlDbType.DateTime));
                objSQLInsert.Parameters["@CreateDate"].Value=this._CreateDate; 
                objSQLInsert.Parameters.Add(new SqlParameter("@ModifyUser",SqlDbType.Int));
                objSQLInsert.Parameters["@ModifyUser"].Value=this._ModifyUser; 
                objSQLInsert.Parameters.Add(new SqlParameter("@ModifyDate",SqlDbType.DateTime));
                objSQLInsert.Parameters["@ModifyDate"].Value=this._ModifyDate; 
                objSQLInsert.ExecuteNonQuery();
                // The same command and open connection are reused so that @@identity reads the
                // identity from this session's insert. The insert parameters remain attached but
                // unused.
                objSQLInsert.CommandText="select @@identity";
                // The decimal from @@identity is narrowed to int: for example, 15m becomes 15.
                return Convert.ToInt32(objSQLInsert.ExecuteScalar());
            }
            catch
            {
                // Swallows every exception, so callers see only the 0.
                return 0;
            }
            finally
            {
                objSqlConn.Close();
            }
        }
        
        /// <summary>
        /// Replaces all columns of the row with key id, including CreateUser and CreateDate, with
        /// the field values. Without a prior GetData or full assignment, ints go out as 0 and null
        /// strings fail. Exceptions are not caught, and an id matching no row changes nothing
        /// without reporting it.
        /// </summary>
        public void UpdateData(int id)
        {
            SqlConnection objSqlConn=new SqlConnection(Connection.ConnString());
            try
            {
                objSqlConn.Open();				
                string strSQL = "update Member_Room set " + 
                "fk_Member=@fk_Member," +
                "fk_Set=@fk_Set," +
                "TypeID=@TypeID," +
                "StatusID=@StatusID," +
                "Title=@Title," +
                "Description=@Description," +
                "StartTime=@StartTime," +
                "EndTime=@EndTime," +
                "CreateUser=@CreateUser," +
                "CreateDate=@CreateDate," +
                "ModifyUser=@ModifyUser," +
                "ModifyDate=@ModifyDate " + 
                "where pk_Room=@pk_Room";
                SqlCommand objSQLUpdate = new SqlCommand(strSQL,objSqlConn);
                objSQLUpdate.Parameters.Add(new SqlParameter("@fk_Member",SqlDbType.Int));
                objSQLUpdate.Parameters["@fk_Member"].Value=this._fk_Member; 
                objSQLUpdate.Parameters.Add(new SqlParameter("@fk_Set",SqlDbType.Int));
                objSQLUpdate.Parameters["@fk_Set"].Value=this._fk_Set; 
                objSQLUpdate.Parameters.Add(new SqlParameter("@TypeID",SqlDbType.Int));
                objSQLUpdate.Parameters["@TypeID"].Value=this._TypeID; 
                objSQLUpdate.Parameters.Add(new SqlParameter("@StatusID",SqlDbType.Int));
                objSQLUpdate.Parameters["@StatusID"].Value=this._StatusID; 
                objSQLUpdate.Parameters.Add(new SqlParameter("@Title",SqlDbType.NVarChar,100));
                objSQLUpdate.Parameters["@Title"].Value=this._Title; 
                objSQLUpdate.Parameters.Add(new SqlParameter("@Description",SqlDbType.NVarChar,1000));
                objSQLUpdate.Parameters["@Description"].Value=this._Description; 
                objSQLUpdate.Parameters.Add(new SqlParameter("@StartTime",SqlDbType.DateTime));
                objSQLUpdate.Parameters["@StartTime"].Value=this._StartTime; 
                objSQLUpdate.Parameters.Add(new SqlParameter("@EndTime",SqlDbType.DateTime));
                objSQLUpdate.Parameters["@EndTime"].Value=this._EndTime; 
                objSQLUpdate.Parameters.Add(new SqlParameter("@CreateUser",SqlDbType.Int));
                objSQLUpdate.Parameters["@CreateUser"].Value=this._CreateUser; 
                objSQLUpdate.Parameters.Add(new SqlParameter("@CreateDate",SqlDbType.DateTime));
                objSQLUpdate.Parameters["@CreateDate"].Value=this._CreateDate; 
                objSQLUpdate.Parameters.Add(new SqlParameter("@ModifyUser",SqlDbType.Int));
                objSQLUpdate.Parameters["@ModifyUser"].Value=this._ModifyUser; 
                objSQLUpdate.Parameters.Add(new SqlParameter("@ModifyDate",SqlDbType.DateTime));
                objSQLUpdate.Parameters["@ModifyDate"].Value=this._ModifyDate; 
                // The key is the id argument, not _pk_Room, so the values land on whichever row id
                // names.
                objSQLUpdate.Parameters.Add(new SqlParameter("@pk_Room",SqlDbType.Int));
                objSQLUpdate.Parameters["@pk_Room"].Value=id; 
                objSQLUpdate.ExecuteNonQuery();
            }
            finally
            {
                objSqlConn.Close();
            }
        }
        /// <summary>
        /// The int id is appended as text, for example "delete from Member_Room where pk_Room=3",
        /// and Sql.SqlQuery executes it.
        /// </summary>
        public void DeleteData(int id)
        {
            string strSQL="delete from Member_Room where pk_Room=" + id;
            Sql.SqlQuery(strSQL);
        }
    }
}
