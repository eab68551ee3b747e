/*
 * Maps one row of the Member_Point table onto an object and moves it between that object and SQL
 * Server. The private fields hold the row's columns. GetData fills them from the row with a given
 * key, and InsertData and UpdateData write all of them back, so an edit usually loads with
 * GetData, changes properties, then calls UpdateData with the same key. Every method except
 * DeleteData opens its own connection from Connection.ConnString() and closes it in a finally
 * block, so no connection is held between calls. DeleteData builds a statement and hands it to
 * Sql.SqlQuery.
 */
using System;
using System.Data;
using System.Data.SqlClient;
namespace SolneLia.Office.Member
{
    public class Point
    {
        /// <summary>
        /// Key of the row, filled by GetData or by a caller. InsertData neither reads nor sets it;
        /// it returns the new key instead.
        /// </summary>
        private int _pk_Point;
        private int _fk_Member;
        private int _TypeID;
        private int _StatusID;
        private decimal _Amount;
        private string _Title;
        private string _Remark;
        /// <summary>
        /// Dates are kept as text. GetData stores the DateTime column's ToString output, which
        /// follows the current culture. InsertData and UpdateData pass that text to DateTime
        /// parameters, and the provider converts it when the command runs.
        /// </summary>
        private string _CreateDate;
        private int _CreateUserID;
        private string _ModifyDate;
        /// <summary>
        /// Holds 0 when the database column is NULL, because GetData maps DBNull to 0.
        /// </summary>
        private int _ModifyUserID;

        public int pk_Point
        {
            set{ _pk_Point=value;}
            get{return _pk_Point;}
        }

        public int fk_Member
        {
            set{ _fk_Member=value;}
            get{return _fk_Member;}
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

        public decimal Amount
        {
            set{ _Amount=value;}
            get{return _Amount;}
        }

        public string Title
        {
            set{ _Title=value;}
            get{return _Title;}
        }

        public string Remark
        {
            set{ _Remark=value;}
            get{return _Remark;}
        }

        public string CreateDate
        {
            set{ _CreateDate=value;}
            get{return _CreateDate;}
        }

        public int CreateUserID
        {
            set{ _CreateUserID=value;}
            get{return _CreateUserID;}
        }

        public string ModifyDate
        {
            set{ _ModifyDate=value;}
            get{return _ModifyDate;}
        }

        public int ModifyUserID
        {
            set{ _ModifyUserID=value;}
            get{return _ModifyUserID;}
        }

        /// <summary>
        /// Loads the row whose pk_Point equals id into the fields. If no row matches, Read returns
        /// false and every field keeps the value it had before the call, so an earlier load or
        /// earlier assignments stay in place.
        /// </summary>
        public void GetData(int id)
        {
            SqlConnection objSqlConn=new SqlConnection(Connection.ConnString());
            try
            {
                objSqlConn.Open();				
                string strSQL = "select * from Member_Point where pk_Point=@pk_Point";
                SqlCommand objSQL = new SqlCommand(strSQL,objSqlConn);
                objSQL.Parameters.Add(new SqlParameter("@pk_Point",SqlDbType.Int));
                objSQL.Parameters["@pk_Point"].Value=id; 
                SqlDataReader objRead=objSQL.ExecuteReader();
                if(objRead.Read())
                {
                    // Numeric columns go through ToString and then Convert. A NULL becomes the
                    // empty string from DBNull.ToString, and Convert.ToInt32 or ToDecimal then
                    // throws FormatException. Fields assigned before the failing column keep their
                    // new values.
                    _pk_Point=Convert.ToInt32(objRead["pk_Point"].ToString());
                    _fk_Member=Convert.ToInt32(objRead["fk_Member"].ToString());
                    _TypeID=Convert.ToInt32(objRead["TypeID"].ToString());
                    _StatusID=Convert.ToInt32(objRead["StatusID"].ToString());
                    _Amount=Convert.ToDecimal(objRead["Amount"].ToString());
                    // Text columns turn NULL into the empty string rather than null.
                    _Title=objRead["Title"].ToString();
                    _Remark=objRead["Remark"].ToString();
                    _CreateDate=objRead["CreateDate"].ToString();
                    _CreateUserID=Convert.ToInt32(objRead["CreateUserID"].ToString());
                    _ModifyDate=objRead["ModifyDate"].ToString();
                    // Only ModifyUserID is checked against DBNull, so a row whose ModifyUserID is
                    // NULL loads as 0 instead of throwing.
                    if(objRead["ModifyUserID"] != System.DBNull.Value)
                    {
                        _ModifyUserID=Convert.ToInt32(objRead["ModifyUserID"].ToString());
                    }
                    else
                    {
                        _ModifyUserID=0;
                    }
                }
            }
            finally
            {
                // Runs whether the read succeeded or threw, so exceptions still reach the caller
                // after the connection is released.
                objSqlConn.Close();
            }
        }

        /// <summary>
        /// Inserts the current field values as a new row and returns the identity value the
        /// database generated. It returns 0 if anything in the try block throws, such as a failed
        /// open, a rejected value or a failed identity read.
        /// </summary>
        public int InsertData()
        {
            SqlConnection objSqlConn=new SqlConnection(Connection.ConnString());
            try
            {
                objSqlConn.Open();				
                // pk_Point is not in the column list, so the database supplies the key.
                string strSQL = "insert into Member_Point(fk_Member,TypeID,StatusID,Amount,Title,Remark,CreateDate,CreateUserID,ModifyDate,ModifyUserID) " + 
                "values (@fk_Member,@TypeID,@StatusID,@Amount,@Title,@Remark,@CreateDate,@CreateUserID,@ModifyDate,@ModifyUserID)";
                SqlCommand objSQLInsert = new SqlCommand(strSQL,objSqlConn);
                objSQLInsert.Parameters.Add(new SqlParameter("@fk_Member",SqlDbType.Int));
                objSQLInsert.Parameters["@fk_Member"].Value=this._fk_Member; 
                objSQLInsert.Parameters.Add(new SqlParameter("@TypeID",SqlDbType.Int));
                objSQLInsert.Parameters["@TypeID"].Value=this._TypeID; 
                objSQLInsert.Parameters.Add(new SqlParameter("@StatusID",SqlDbType.Int));
                objSQLInsert.Parameters["@StatusID"].Value=this._StatusID; 
                objSQLInsert.Parameters.Add(new SqlParameter("@Amount",SqlDbType.Decimal));
                objSQLInsert.Parameters["@Amount"].Value=this._Amount; 
                objSQLInsert.Parameters.Add(new SqlParameter("@Title",SqlDbType.NVarChar,100));
                // An unset string property is null. ADO.NET treats a parameter whose Value is null
                // as not supplied rather than as SQL NULL, so the insert fails and the method
                // returns 0.
                objSQLInsert.Parameters["@Title"].Value=this._Title; 
                objSQLInsert.Parameters.Add(new SqlParameter("@Remark",SqlDbType.NVarChar,200));
                objSQLInsert.Parameters["@Remark"].Value=this._Remark; 
                objSQLInsert.Parameters.Add(new SqlParameter("@CreateDate",SqlDbType.DateTime));
                objSQLInsert.Parameters["@CreateDate"].Value=this._CreateDate; 
                objSQLInsert.Parameters.Add(new SqlParameter("@CreateUserID",SqlDbType.Int));
                objSQLInsert.Parameters["@CreateUserID"].Value=this._CreateUserID; 
                objSQLInsert.Parameters.Add(new SqlParameter("@ModifyDate",SqlDbType.DateTime));
                objSQLInsert.Parameters["@ModifyDate"].Value=this._ModifyDate; 
                objSQLInsert.Parameters.Add(new SqlParameter("@ModifyUserID",SqlDbType.Int));
                objSQLInsert.Parameters["@ModifyUserID"].Value=this._ModifyUserID; 
                objSQLInsert.ExecuteNonQuery();
                // Reusing the command keeps the same connection and session, which @@identity
                // needs because it reports the last identity value generated in that session. The
                // old parameters stay attached, but this query does not refer to them.
                objSQLInsert.CommandText="select @@identity";
                // @@identity comes back as a decimal, and Convert.ToInt32 narrows it: for example,
                // 42m becomes 42.
                return Convert.ToInt32(objSQLInsert.ExecuteScalar());
            }
            catch
            {
                return 0;
            }
            finally
            {
                objSqlConn.Close();
            }
        }
        
        /// <summary>
        /// Overwrites every column of the row with key id from the fields, including CreateDate and
        /// CreateUserID. Fields that were never loaded or set go out as 0 for ints or fail as nulls
        /// for strings. There is no catch, so errors reach the caller once finally has closed the
        /// connection. If no row has key id, zero rows change and nothing reports it.
        /// </summary>
        public void UpdateData(int id)
        {
            SqlConnection objSqlConn=new SqlConnection(Connection.ConnString());
            try
            {
                objSqlConn.Open();				
                string strSQL = "update Member_Point set " + 
                "fk_Member=@fk_Member," +
                "TypeID=@TypeID," +
                "StatusID=@StatusID," +
                "Amount=@Amount," +
                "Title=@Title," +
                "Remark=@Remark," +
                "CreateDate=@CreateDate," +
                "CreateUserID=@CreateUserID," +
                "ModifyDate=@ModifyDate," +
                "ModifyUserID=@ModifyUserID " + 
                "where pk_Point=@pk_Point";
                SqlCommand objSQLUpdate = new SqlCommand(strSQL,objSqlConn);
                objSQLUpdate.Parameters.Add(new SqlParameter("@fk_Member",SqlDbType.Int));
                objSQLUpdate.Parameters["@fk_Member"].Value=this._fk_Member; 
                objSQLUpdate.Parameters.Add(new SqlParameter("@TypeID",SqlDbType.Int));
                objSQLUpdate.Parameters["@TypeID"].Value=this._TypeID; 
                objSQLUpdate.Parameters.Add(new SqlParameter("@StatusID",SqlDbType.Int));
                objSQLUpdate.Parameters["@StatusID"].Value=this._StatusID; 
                objSQLUpdate.Parameters.Add(new SqlParameter("@Amount",SqlDbType.Decimal));
                objSQLUpdate.Parameters["@Amount"].Value=this._Amount; 
                objSQLUpdate.Parameters.Add(new SqlParameter("@Title",SqlDbType.NVarChar,100));
                objSQLUpdate.Parameters["@Title"].Value=this._Title; 
                objSQLUpdate.Parameters.Add(new SqlParameter("@Remark",SqlDbType.NVarChar,200));
                objSQLUpdate.Parameters["@Remark"].Value=this._Remark; 
                objSQLUpdate.Parameters.Add(new SqlParameter("@CreateDate",SqlDbType.DateTime));
                objSQLUpdate.Parameters["@CreateDate"].Value=this._CreateDate; 
                objSQLUpdate.Parameters.Add(new SqlParameter("@CreateUserID",SqlDbType.Int));
                objSQLUpdate.Parameters["@CreateUserID"].Value=this._CreateUserID; 
                objSQLUpdate.Parameters.Add(new SqlParameter("@ModifyDate",SqlDbType.DateTime));
                objSQLUpdate.Parameters["@ModifyDate"].Value=this._ModifyDate; 
                objSQLUpdate.Parameters.Add(new SqlParameter("@ModifyUserID",SqlDbType.Int));
                objSQLUpdate.Parameters["@ModifyUserID"].Value=this._ModifyUserID; 
                // The key comes from the id argument, not from _pk_Point, so the fields can be
                // written over a row other than the one they were loaded from.
                objSQLUpdate.Parameters.Add(new SqlParameter("@pk_Point",SqlDbType.Int));
                objSQLUpdate.Parameters["@pk_Point"].Value=id; 
                objSQLUpdate.ExecuteNonQuery();
            }
            finally
            {
                objSqlConn.Close();
            }
        }
        /// <summary>
        /// Deletes by key. Because id is an int, only its decimal text goes into the statement: 7
        /// yields "delete from Member_Point where pk_Point=7". Sql.SqlQuery runs the statement.
        /// </summary>
        public void DeleteData(int id)
        {
            string strSQL="delete from Member_Point where pk_Point=" + id;
            Sql.SqlQuery(strSQL);
        }
    }
}
