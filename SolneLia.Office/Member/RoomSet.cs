/*
 * Maps one row of the Member_RoomSet table onto an object and reads or writes it through SQL
 * Server. The private fields mirror the columns. GetData fills them for a key, InsertData adds
 * them as a new row and returns its identity, and UpdateData overwrites the row with a given key
 * using all of them. Each ADO.NET method opens its own connection and closes it in finally, and
 * DeleteData hands a built statement to Sql.SqlQuery.
 */
using System;
using System.Data;
using System.Data.SqlClient;
namespace SolneLia.Office.Member
{
    public class RoomSet
    {
        /// <summary>
        /// Row key set by GetData. InsertData returns a new key instead of storing it here.
        /// </summary>
        private int _pk_Set;
        private int _TypeID;
        private int _StatusID;
        private string _Title;
        private string _Description;
        private string _ImagePath;
        /// <summary>
        /// Stored in a bit column. GetData reads it as text such as "True" or "False", which
        /// Convert.ToBoolean parses back.
        /// </summary>
        private bool _IsUse;
        /// <summary>
        /// Kept and sent as text of up to 50 characters (VarChar 50) rather than as a DateTime, so
        /// whatever string is set is stored as given.
        /// </summary>
        private string _LastUse;
        public int pk_Set
        {
            set{ _pk_Set=value;}
            get{return _pk_Set;}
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

        public string ImagePath
        {
            set{ _ImagePath=value;}
            get{return _ImagePath;}
        }

        public bool IsUse
        {
            set{ _IsUse=value;}
            get{return _IsUse;}
        }

        public string LastUse
        {
            set{ _LastUse=value;}
            get{return _LastUse;}
        }


        /// <summary>
        /// Reads the row whose pk_Set equals id into the fields. If none matches, the fields stay
        /// as they were.
        /// </summary>
        public void GetData(int id)
        {
            SqlConnection objSqlConn=new SqlConnection(Connection.ConnString());
            try
            {
                objSqlConn.Open();				
                string strSQL = "select * from Member_RoomSet where pk_Set=@pk_Set";
                SqlCommand objSQL = new SqlCommand(strSQL,objSqlConn);
                objSQL.Parameters.Add(new SqlParameter("@pk_Set",SqlDbType.Int));
                objSQL.Parameters["@pk_Set"].Value=id; 
                SqlDataReader objRead=objSQL.ExecuteReader();
                if(objRead.Read())
                {
                    _pk_Set=Convert.ToInt32(objRead["pk_Set"].ToString());
                    // A NULL in TypeID or StatusID becomes an empty string, and Convert.ToInt32
                    // throws FormatException.
                    _TypeID=Convert.ToInt32(objRead["TypeID"].ToString());
                    _StatusID=Convert.ToInt32(objRead["StatusID"].ToString());
                    _Title=objRead["Title"].ToString();
                    _Description=objRead["Description"].ToString();
                    _ImagePath=objRead["ImagePath"].ToString();
                    // A NULL IsUse becomes an empty string, and Convert.ToBoolean throws
                    // FormatException, leaving the earlier fields already assigned.
                    _IsUse=Convert.ToBoolean(objRead["IsUse"].ToString());
                    _LastUse=objRead["LastUse"].ToString();
                }
            }
            finally
            {
                objSqlConn.Close();
            }
        }

        /// <summary>
        /// Adds the fields as a new row and returns the identity value, or 0 if any step throws,
        /// including a null string property that ADO.NET treats as an unsupplied parameter.
        /// </summary>
        public int InsertData()
        {
            SqlConnection objSqlConn=new SqlConnection(Connection.ConnString());
            try
            {
                objSqlConn.Open();				
                // pk_Set is not listed, so the database generates it.
                string strSQL = "insert into Member_RoomSet(TypeID,StatusID,Title,Description,ImagePath,IsUse,LastUse) " + 
                "values (@TypeID,@StatusID,@Title,@Description,@ImagePath,@IsUse,@LastUse)";
                SqlCommand objSQLInsert = new SqlCommand(strSQL,objSqlConn);
                objSQLInsert.Parameters.Add(new SqlParameter("@TypeID",SqlDbType.Int));
                objSQLInsert.Parameters["@TypeID"].Value=this._TypeID; 
                objSQLInsert.Parameters.Add(new SqlParameter("@StatusID",SqlDbType.Int));
                objSQLInsert.Parameters["@StatusID"].Value=this._StatusID; 
                objSQLInsert.Parameters.Add(new SqlParameter("@Title",SqlDbType.NVarChar,100));
                objSQLInsert.Parameters["@Title"].Value=this._Title; 
                objSQLInsert.Parameters.Add(new SqlParameter("@Description",SqlDbType.NVarChar,1000));
                objSQLInsert.Parameters["@Description"].Value=this._Description; 
                objSQLInsert.Parameters.Add(new SqlParameter("@ImagePath",SqlDbType.NVarChar,200));
                objSQLInsert.Parameters["@ImagePath"].Value=this._ImagePath; 
                objSQLInsert.Parameters.Add(new SqlParameter("@IsUse",SqlDbType.Bit));
                objSQLInsert.Parameters["@IsUse"].Value=this._IsUse; 
                objSQLInsert.Parameters.Add(new SqlParameter("@LastUse",SqlDbType.VarChar,50));
                objSQLInsert.Parameters["@LastUse"].Value=this._LastUse; 
                objSQLInsert.ExecuteNonQuery();
                // @@identity only sees the insert because the command still uses the same open
                // connection and session.
                objSQLInsert.CommandText="select @@identity";
                return Convert.ToInt32(objSQLInsert.ExecuteScalar());
            }
            catch
            {
                // Every exception is swallowed here and turned into 0.
                return 0;
            }
            finally
            {
                objSqlConn.Close();
            }
        }
        
        /// <summary>
        /// Overwrites all columns of the row with key id from the fields. Unlike InsertData it has
        /// no catch, so failures reach the caller once finally has closed the connection.
        /// </summary>
        public void UpdateData(int id)
        {
            SqlConnection objSqlConn=new SqlConnection(Connection.ConnString());
            try
            {
                objSqlConn.Open();				
                string strSQL = "update Member_RoomSet set " + 
                "TypeID=@TypeID," +
                "StatusID=@StatusID," +
                "Title=@Title," +
                "Description=@Description," +
                "ImagePath=@ImagePath," +
                "IsUse=@IsUse," +
                "LastUse=@LastUse " + 
                "where pk_Set=@pk_Set";
                SqlCommand objSQLUpdate = new SqlCommand(strSQL,objSqlConn);
                objSQLUpdate.Parameters.Add(new SqlParameter("@TypeID",SqlDbType.Int));
                objSQLUpdate.Parameters["@TypeID"].Value=this._TypeID; 
                objSQLUpdate.Parameters.Add(new SqlParameter("@StatusID",SqlDbType.Int));
                objSQLUpdate.Parameters["@StatusID"].Value=this._StatusID; 
                objSQLUpdate.Parameters.Add(new SqlParameter("@Title",SqlDbType.NVarChar,100));
                objSQLUpdate.Parameters["@Title"].Value=this._Title; 
                objSQLUpdate.Parameters.Add(new SqlParameter("@Description",SqlDbType.NVarChar,1000));
                objSQLUpdate.Parameters["@Description"].Value=this._Description; 
                objSQLUpdate.Parameters.Add(new SqlParameter("@ImagePath",SqlDbType.NVarChar,200));
                objSQLUpdate.Parameters["@ImagePath"].Value=this._ImagePath; 
                objSQLUpdate.Parameters.Add(new SqlParameter("@IsUse",SqlDbType.Bit));
                objSQLUpdate.Parameters["@IsUse"].Value=this._IsUse; 
                objSQLUpdate.Parameters.Add(new SqlParameter("@LastUse",SqlDbType.VarChar,50));
                objSQLUpdate.Parameters["@LastUse"].Value=this._LastUse; 
                objSQLUpdate.Parameters.Add(new SqlParameter("@pk_Set",SqlDbType.Int));
                // The key comes from id, not from _pk_Set.
                objSQLUpdate.Parameters["@pk_Set"].Value=id; 
                objSQLUpdate.ExecuteNonQuery();
            }
            finally
            {
                objSqlConn.Close();
            }
        }
        /// <summary>
        /// Appends the int id to the statement, for example "delete from Member_RoomSet where
        /// pk_Set=2", and runs it through Sql.SqlQuery.
        /// </summary>
        public void DeleteData(int id)
        {
            string strSQL="delete from Member_RoomSet where pk_Set=" + id;
            Sql.SqlQuery(strSQL);
        }
    }
}
