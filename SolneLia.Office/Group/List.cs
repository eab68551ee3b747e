/*
 * Holds one Group_List row in private fields behind plain properties and copies it to and from SQL
 * Server. GetData fills the fields from the row whose pk_Group matches an id. InsertData writes
 * the fields as a new row and returns the generated key, UpdateData overwrites a row from the
 * fields, and DeleteData removes a row by key. Each database method opens its own connection from
 * Connection.ConnString() and closes it in a finally block, so only the fields carry state between
 * calls. A typical edit is GetData, then property changes, then UpdateData with the same id.
 */
using System;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Linq;
using System.Web;

namespace SolneLia.Office.Group
{
    using String = System.String;
    /// <summary>
    /// Nothing validates the property values: integers start at 0 and strings at null until GetData
    /// or a caller sets them.
    /// </summary>
    public class List
    {
        /// <summary>
        /// Only GetData sets this field. InsertData never sends it, and UpdateData targets its id
        /// argument instead.
        /// </summary>
        private Int32 _pk_Group = 0;
        private Int32 _fk_User = 0;
        private Int32 _fk_Department = 0;
        private Int32 _TypeID = 0;
        private Int32 _StatusID = 0;
        private String _Title;
        private String _Description;
        private Int32 _CreateUser = 0;
        /// <summary>
        /// Dates are held as text. GetData stores the reader's string form, and the insert and
        /// update send that text in a DateTime parameter, so it must convert to a date when the
        /// command runs.
        /// </summary>
        private String _CreateDate;
        private Int32 _ModifyUser = 0;
        private String _ModifyDate;

        public Int32 pk_Group
        {
            get { return _pk_Group; }
            set { _pk_Group = value; }
        }

        public Int32 fk_User
        {
            get { return _fk_User; }
            set { _fk_User = value; }
        }

        public Int32 fk_Department
        {
            get { return _fk_Department; }
            set { _fk_Department = value; }
        }

        public Int32 TypeID
        {
            get { return _TypeID; }
            set { _TypeID = value; }
        }

        public Int32 StatusID
        {
            get { return _StatusID; }
            set { _StatusID = value; }
        }

        public String Title
        {
            get { return _Title; }
            set { _Title = value; }
        }

        public String Description
        {
            get { return _Description; }
            set { _Description = value; }
        }

        public Int32 CreateUser
        {
            get { return _CreateUser; }
            set { _CreateUser = value; }
        }

        public String CreateDate
        {
            get { return _CreateDate; }
            set { _CreateDate = value; }
        }

        public Int32 ModifyUser
        {
            get { return _ModifyUser; }
            set { _ModifyUser = value; }
        }

        public String ModifyDate
        {
            get { return _ModifyDate; }
            set { _ModifyDate = value; }
        }

        /// <summary>
        /// If no row matches, Read returns false and every field keeps its earlier value. On a
        /// fresh instance, pk_Group still being 0 is the only sign of a miss. Exceptions are not
        /// caught; they propagate after finally closes the connection.
        /// </summary>
        public void GetData(Int32 id)
        {
            SqlConnection conn = new SqlConnection(Connection.ConnString());
            try
            {
                conn.Open();
                String sSql = "select * from Group_List where pk_Group=@pk_Group";
                SqlCommand cmd = new SqlCommand(sSql, conn);
                cmd.Parameters.Add(new SqlParameter("@pk_Group", System.Data.SqlDbType.Int)); cmd.Parameters["@pk_Group"].Value = id;
                SqlDataReader dr = cmd.ExecuteReader();
                if (dr.Read())
                {
                    // A NULL integer column becomes an empty string through ToString, and
                    // Convert.ToInt32 rejects that with a FormatException.
                    _pk_Group = Convert.ToInt32(dr["pk_Group"].ToString());
                    _fk_User = Convert.ToInt32(dr["fk_User"].ToString());
                    _fk_Department = Convert.ToInt32(dr["fk_Department"].ToString());
                    _TypeID = Convert.ToInt32(dr["TypeID"].ToString());
                    _StatusID = Convert.ToInt32(dr["StatusID"].ToString());
                    // A NULL text column arrives as an empty string rather than null, because
                    // DBNull.ToString returns an empty string.
                    _Title = dr["Title"].ToString();
                    _Description = dr["Description"].ToString();
                    _CreateUser = Convert.ToInt32(dr["CreateUser"].ToString());
                    _CreateDate = dr["CreateDate"].ToString();
                    _ModifyUser = Convert.ToInt32(dr["ModifyUser"].ToString());
                    _ModifyDate = dr["ModifyDate"].ToString();
                }
            }
            finally
            {
                conn.Close();
            }
        }

        /// <summary>
        /// Returns 0 when anything in the try block throws, including opening the connection or
        /// converting a date string. It does not set pk_Group, so the caller must keep the returned
        /// key.
        /// </summary>
        public Int32 InsertData()
        {
            SqlConnection conn = new SqlConnection(Connection.ConnString());
            try
            {
                conn.Open();
                String sSql = "insert into Group_List(fk_User,fk_Department,TypeID,StatusID,Title,Description,CreateUser,CreateDate,ModifyUser,ModifyDate) values (@fk_User,@fk_Department,@TypeID,@StatusID,@Title,@Description,@CreateUser,@CreateDate,@ModifyUser,@ModifyDate)";
                SqlCommand cmd = new SqlCommand(sSql, conn);
                cmd.Parameters.Add(new SqlParameter("@fk_User", System.Data.SqlDbType.Int)); cmd.Parameters["@fk_User"].Value = _fk_User;
                cmd.Parameters.Add(new SqlParameter("@fk_Department", System.Data.SqlDbType.Int)); cmd.Parameters["@fk_Department"].Value = _fk_Department;
                cmd.Parameters.Add(new SqlParameter("@TypeID", System.Data.SqlDbType.Int)); cmd.Parameters["@TypeID"].Value = _TypeID;
                cmd.Parameters.Add(new SqlParameter("@StatusID", System.Data.SqlDbType.Int)); cmd.Parameters["@StatusID"].Value = _StatusID;
                // Because the parameter has an explicit size, ADO.NET sends at most 100 characters
                // here and at most 200 for Description.
                cmd.Parameters.Add(new SqlParameter("@Title", System.Data.SqlDbType.NVarChar,100)); cmd.Parameters["@Title"].Value = _Title;
                cmd.Parameters.Add(new SqlParameter("@Description", System.Data.SqlDbType.NVarChar,200)); cmd.Parameters["@Description"].Value = _Description;
                cmd.Parameters.Add(new SqlParameter("@CreateUser", System.Data.SqlDbType.Int)); cmd.Parameters["@CreateUser"].Value = _CreateUser;
                cmd.Parameters.Add(new SqlParameter("@CreateDate", System.Data.SqlDbType.DateTime)); cmd.Parameters["@CreateDate"].Value = _CreateDate;
                cmd.Parameters.Add(new SqlParameter("@ModifyUser", System.Data.SqlDbType.Int)); cmd.Parameters["@ModifyUser"].Value = _ModifyUser;
                cmd.Parameters.Add(new SqlParameter("@ModifyDate", System.Data.SqlDbType.DateTime)); cmd.Parameters["@ModifyDate"].Value = _ModifyDate;
                cmd.ExecuteNonQuery();
                // Reuses the command on the still-open connection, so @@identity reads the
                // identity value this session just produced. It must run before finally closes the
                // connection. The parameters left over from the insert go unused by this query.
                cmd.CommandText = "select @@identity";
                return Convert.ToInt32(cmd.ExecuteScalar());
            }
            catch
            {
                return 0;
            }
            finally
            {
                conn.Close();
            }
        }

        /// <summary>
        /// Writes every column, CreateUser and CreateDate included, from the current fields. A
        /// caller changing one value should load the row with GetData first, or the other columns
        /// take whatever this instance holds. A missing id updates no rows, and errors reach the
        /// caller.
        /// </summary>
        public void UpdateData(Int32 id)
        {
            SqlConnection conn = new SqlConnection(Connection.ConnString());
            try
            {
                conn.Open();
                String sSql = "update Group_List set fk_User=@fk_User,fk_Department=@fk_Department,TypeID=@TypeID,StatusID=@StatusID,Title=@Title,Description=@Description,CreateUser=@CreateUser,CreateDate=@CreateDate,ModifyUser=@ModifyUser,ModifyDate=@ModifyDate where pk_Group=@pk_Group";
                SqlCommand cmd = new SqlCommand(sSql, conn);
                cmd.Parameters.Add(new SqlParameter("@fk_User", System.Data.SqlDbType.Int)); cmd.Parameters["@fk_User"].Value = _fk_User;
                cmd.Parameters.Add(new SqlParameter("@fk_Department", System.Data.SqlDbType.Int)); cmd.Parameters["@fk_Department"].Value = _fk_Department;
                cmd.Parameters.Add(new SqlParameter("@TypeID", System.Data.SqlDbType.Int)); cmd.Parameters["@TypeID"].Value = _TypeID;
                cmd.Parameters.Add(new SqlParameter("@StatusID", System.Data.SqlDbType.Int)); cmd.Parameters["@StatusID"].Value = _StatusID;
                cmd.Parameters.Add(new SqlParameter("@Title", System.Data.SqlDbType.NVarChar,100)); cmd.Parameters["@Title"].Value = _Title;
                cmd.Parameters.Add(new SqlParameter("@Description", System.Data.SqlDbType.NVarChar,200)); cmd.Parameters["@Description"].Value = _Description;
                cmd.Parameters.Add(new SqlParameter("@CreateUser", System.Data.SqlDbType.Int)); cmd.Parameters["@CreateUser"].Value = _CreateUser;
                cmd.Parameters.Add(new SqlParameter("@CreateDate", System.Data.SqlDbType.DateTime)); cmd.Parameters["@CreateDate"].Value = _CreateDate;
                cmd.Parameters.Add(new SqlParameter("@ModifyUser", System.Data.SqlDbType.Int)); cmd.Parameters["@ModifyUser"].Value = _ModifyUser;
                cmd.Parameters.Add(new SqlParameter("@ModifyDate", System.Data.SqlDbType.DateTime)); cmd.Parameters["@ModifyDate"].Value = _ModifyDate;
                // The target row comes from id, not _pk_Group, so loaded fields can be written
                // onto a different row.
                cmd.Parameters.Add(new SqlParameter("@pk_Group", System.Data.SqlDbType.Int)); cmd.Parameters["@pk_Group"].Value = id;
                cmd.ExecuteNonQuery();
            }
            finally
            {
                conn.Close();
            }
        }

        /// <summary>
        /// Appends the integer id to the statement text and passes the statement to Sql.SqlQuery;
        /// this method opens no connection itself.
        /// </summary>
        public void DeleteData(Int32 id)
        {
            Sql.SqlQuery("delete from Group_List where pk_Group=" + id);
        }
    }
}
