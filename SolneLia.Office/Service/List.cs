/*
 * Maps one row of the Service_List table onto an object and moves it to and from SQL Server.
 * GetData copies a row chosen by pk_Service into the private fields. InsertData and UpdateData
 * send those same fields back as parameters. DeleteData removes a row through Sql.SqlQuery. The
 * fields are the only state the methods share, so a caller either fills the properties or calls
 * GetData first, and only then inserts or updates; every method except DeleteData opens and closes
 * its own connection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.SqlClient;
using System.Data;
using System.Web;
using SolneLia.Api;

namespace SolneLia.Office.Service
{
    using String = System.String;
    /// <summary>
    /// One instance holds one Service_List row, with one private field and one get/set property per
    /// column.
    /// </summary>
    public class List
    {
        /// <summary>
        /// Filled only by GetData; InsertData neither reads nor sets it, and UpdateData and
        /// DeleteData take the key as an argument instead.
        /// </summary>
        private Int32 _pk_Service;
        private Int32 _fk_Order;
        private Int32 _fk_Customer;
        private Int32 _fk_Product;
        private Int32 _fk_User;
        private Int32 _fk_Department;
        private Int32 _TypeID;
        private Int32 _StatusID;
        private Int32 _LevelID;
        /// <summary>
        /// String fields come back from GetData as empty strings rather than null when the column
        /// is NULL.
        /// </summary>
        private String _Number;
        private String _Title;
        private String _ServiceType;
        private String _Source;
        private String _Description;
        private String _Note;
        private String _Remark;
        private String _Feedback;
        private String _FilePath;
        /// <summary>
        /// Dates are kept as text: GetData stores the reader's string form, and InsertData and
        /// UpdateData send the text back through DateTime parameters, so it must convert to a date.
        /// </summary>
        private String _StartDate;
        private String _EndDate;
        private Int32 _CreateUser;
        private String _CreateDate;
        private Int32 _ModifyUser;
        private String _ModifyDate;
        
        /// <summary>
        /// Setting this property does not choose the row for UpdateData or DeleteData; their id
        /// argument does.
        /// </summary>
        public Int32 pk_Service
        {
            get { return _pk_Service; }
            set { _pk_Service=value; }
        }
        public Int32 fk_Order
        {
            get { return _fk_Order; }
            set { _fk_Order=value; }
        }
        public Int32 fk_Customer
        {
            get { return _fk_Customer; }
            set { _fk_Customer=value; }
        }
        public Int32 fk_Product
        {
            get { return _fk_Product; }
            set { _fk_Product=value; }
        }
        public Int32 fk_User
        {
            get { return _fk_User; }
            set { _fk_User=value; }
        }
        public Int32 fk_Department
        {
            get { return _fk_Department; }
            set { _fk_Department=value; }
        }
        public Int32 TypeID
        {
            get { return _TypeID; }
            set { _TypeID=value; }
        }
        public Int32 StatusID
        {
            get { return _StatusID; }
            set { _StatusID=value; }
        }
        public Int32 LevelID
        {
            get { return _LevelID; }
            set { _LevelID=value; }
        }
        public String Number
        {
            get { return _Number; }
            set { _Number=value; }
        }
        public String Title
        {
            get { return _Title; }
            set { _Title=value; }
        }
        public String ServiceType
        {
            get { return _ServiceType; }
            set { _ServiceType=value; }
        }
        public String Source
        {
            get { return _Source; }
            set { _Source=value; }
        }
        public String Description
        {
            get { return _Description; }
            set { _Description=value; }
        }
        public String Note
        {
            get { return _Note; }
            set { _Note=value; }
        }
        public String Remark
        {
            get { return _Remark; }
            set { _Remark=value; }
        }
        public String Feedback
        {
            get { return _Feedback; }
            set { _Feedback=value; }
        }
        public String FilePath
        {
            get { return _FilePath; }
            set { _FilePath=value; }
        }
        /// <summary>
        /// Holds date text, not a DateTime; see the note on the date fields above.
        /// </summary>
        public String StartDate
        {
            get { return _StartDate; }
            set { _StartDate=value; }
        }
        public String EndDate
        {
            get { return _EndDate; }
            set { _EndDate=value; }
        }
        public Int32 CreateUser
        {
            get { return _CreateUser; }
            set { _CreateUser=value; }
        }
        public String CreateDate
        {
            get { return _CreateDate; }
            set { _CreateDate=value; }
        }
        public Int32 ModifyUser
        {
            get { return _ModifyUser; }
            set { _ModifyUser=value; }
        }
        public String ModifyDate
        {
            get { return _ModifyDate; }
            set { _ModifyDate=value; }
        }

        /// <summary>
        /// Loads the row whose pk_Service equals id into every field, overwriting whatever the
        /// object held before.
        /// </summary>
        public void GetData(int id)
        {
            // The connection string comes from Connection.ConnString(); the connection is opened
            // here and closed in the finally block.
            SqlConnection cnn = new SqlConnection(Connection.ConnString());

            try
            {
                cnn.Open();

                //Prepare SQL Command
                string strSql;
                // Columns are read from the reader by name below, so the column order returned by
                // select * does not matter.
                strSql = "select * from Service_List where pk_Service=@pk_Service";
                SqlCommand cmd = new SqlCommand(strSql, cnn);

                // The key is passed as a typed Int parameter rather than spliced into the SQL
                // text.
                cmd.Parameters.Add(new SqlParameter("@pk_Service", SqlDbType.Int));
                cmd.Parameters["@pk_Service"].Value = id;

                //Gather the return data 
                SqlDataReader dr = cmd.ExecuteReader();
                // Only the first row is read. If no row matches id, nothing is assigned and the
                // fields keep their earlier values, with no error raised.
                if (dr.Read())
                {
                    // Integer columns go through ToString and then Convert.ToInt32. A NULL column
                    // turns into an empty string, which makes Convert.ToInt32 throw a
                    // FormatException; nothing catches it, so it reaches the caller after the
                    // finally block closes the connection.
                    _pk_Service = Convert.ToInt32(dr["pk_Service"].ToString());
                    _fk_Order = Convert.ToInt32(dr["fk_Order"].ToString());
                    _fk_Customer = Convert.ToInt32(dr["fk_Customer"].ToString());
                    _fk_Product = Convert.ToInt32(dr["fk_Product"].ToString());
                    _fk_User = Convert.ToInt32(dr["fk_User"].ToString());
                    _fk_Department = Convert.ToInt32(dr["fk_Department"].ToString());
                    _TypeID = Convert.ToInt32(dr["TypeID"].ToString());
                    _StatusID = Convert.ToInt32(dr["StatusID"].ToString());
                    _LevelID = Convert.ToInt32(dr["LevelID"].ToString());
                    // A NULL text column turns into an empty string, so these fields are never
                    // null after a successful read.
                    _Number = dr["Number"].ToString();
                    _Title = dr["Title"].ToString();
                    _ServiceType = dr["ServiceType"].ToString();
                    _Source = dr["Source"].ToString();
                    _Description = dr["Description"].ToString();
                    _Note = dr["Note"].ToString();
                    _Remark = dr["Remark"].ToString();
                    _Feedback = dr["Feedback"].ToString();
                    _FilePath = dr["FilePath"].ToString();
                    // The date is turned into text using the current culture's format, for example
                    // a day-month or month-day order depending on the server settings.
                    _StartDate = dr["StartDate"].ToString();
                    _EndDate = dr["EndDate"].ToString();
                    _CreateUser = Convert.ToInt32(dr["CreateUser"].ToString());
                    _CreateDate = dr["CreateDate"].ToString();
                    _ModifyUser = Convert.ToInt32(dr["ModifyUser"].ToString());
                    _ModifyDate = dr["ModifyDate"].ToString();
                }
            }
            finally
            {
                // Runs whether or not the read threw, so the connection is never left open by this
                // method.
                cnn.Close();
            }
        }
        
        /// <summary>
        /// Inserts the current field values as a new row and returns its generated key, or 0 if any
        /// step fails.
        /// </summary>
        public int InsertData()
        {
            // Failures here, including an unreachable server, fall into the catch below and become
            // a return value of 0.
            SqlConnection cnn = new SqlConnection(Connection.ConnString());
            
            try
            {
                cnn.Open();

                //Prepare SQL Command
                string strSql;
                // Lists 23 columns and leaves out pk_Service, so the database assigns the key that
                // the select @@identity below reads back.
                strSql = "insert into Service_List(fk_Order,fk_Customer,fk_Product,fk_User,fk_Department,TypeID,StatusID,LevelID,Number,Title,ServiceType,Source,Description,Note,Remark,Feedback,FilePath,StartDate,EndDate,CreateUser,CreateDate,ModifyUser,ModifyDate) values (@fk_Order,@fk_Customer,@fk_Product,@fk_User,@fk_Department,@TypeID,@StatusID,@LevelID,@Number,@Title,@ServiceType,@Source,@Description,@Note,@Remark,@Feedback,@FilePath,@StartDate,@EndDate,@CreateUser,@CreateDate,@ModifyUser,@ModifyDate)";
                SqlCommand cmd = new SqlCommand(strSql, cnn);
                // Each parameter is created and then given its value by name; the name must match
                // a placeholder in the SQL text above.
                cmd.Parameters.Add(new SqlParameter("@fk_Order", SqlDbType.Int));
                cmd.Parameters["@fk_Order"].Value = _fk_Order;
                cmd.Parameters.Add(new SqlParameter("@fk_Customer", SqlDbType.Int));
                cmd.Parameters["@fk_Customer"].Value = _fk_Customer;
                cmd.Parameters.Add(new SqlParameter("@fk_Product", SqlDbType.Int));
                cmd.Parameters["@fk_Product"].Value = _fk_Product;
                cmd.Parameters.Add(new SqlParameter("@fk_User", SqlDbType.Int));
                cmd.Parameters["@fk_User"].Value = _fk_User;
                cmd.Parameters.Add(new SqlParameter("@fk_Department", SqlDbType.Int));
                cmd.Parameters["@fk_Department"].Value = _fk_Department;
                cmd.Parameters.Add(new SqlParameter("@TypeID", SqlDbType.Int));
                cmd.Parameters["@TypeID"].Value = _TypeID;
                cmd.Parameters.Add(new SqlParameter("@StatusID", SqlDbType.Int));
                cmd.Parameters["@StatusID"].Value = _StatusID;
                cmd.Parameters.Add(new SqlParameter("@LevelID", SqlDbType.Int));
                cmd.Parameters["@LevelID"].Value = _LevelID;
                // The size given for each NVarChar parameter caps the text that is sent: 50
                // characters here, 100 for Title and 200 for FilePath.
                cmd.Parameters.Add(new SqlParameter("@Number", SqlDbType.NVarChar, 50));
                cmd.Parameters["@Number"].Value = _Number;
                cmd.Parameters.Add(new SqlParameter("@Title", SqlDbType.NVarChar, 100));
                cmd.Parameters["@Title"].Value = _Title;
                cmd.Parameters.Add(new SqlParameter("@ServiceType", SqlDbType.NVarChar, 50));
                cmd.Parameters["@ServiceType"].Value = _ServiceType;
                cmd.Parameters.Add(new SqlParameter("@Source", SqlDbType.NVarChar, 50));
                cmd.Parameters["@Source"].Value = _Source;
                // A size of -1 declares nvarchar(max), so Description, Note, Remark and Feedback
                // have no length cap here.
                cmd.Parameters.Add(new SqlParameter("@Description", SqlDbType.NVarChar, -1));
                cmd.Parameters["@Description"].Value = _Description;
                cmd.Parameters.Add(new SqlParameter("@Note", SqlDbType.NVarChar, -1));
                cmd.Parameters["@Note"].Value = _Note;
                cmd.Parameters.Add(new SqlParameter("@Remark", SqlDbType.NVarChar, -1));
                cmd.Parameters["@Remark"].Value = _Remark;
                cmd.Parameters.Add(new SqlParameter("@Feedback", SqlDbType.NVarChar, -1));
                cmd.Parameters["@Feedback"].Value = _Feedback;
                cmd.Parameters.Add(new SqlParameter("@FilePath", SqlDbType.NVarChar, 200));
                cmd.Parameters["@FilePath"].Value = _FilePath;
                // A string value on a DateTime parameter has to be converted to a date, so text
                // that cannot be read as a date makes the insert fail and return 0.
                cmd.Parameters.Add(new SqlParameter("@StartDate", SqlDbType.DateTime));
                cmd.Parameters["@StartDate"].Value = _StartDate;
                cmd.Parameters.Add(new SqlParameter("@EndDate", SqlDbType.DateTime));
                cmd.Parameters["@EndDate"].Value = _EndDate;
                // CreateUser and ModifyUser are sent as they stand; a value that was never set
                // goes in as 0.
                cmd.Parameters.Add(new SqlParameter("@CreateUser", SqlDbType.Int));
                cmd.Parameters["@CreateUser"].Value = _CreateUser;
                cmd.Parameters.Add(new SqlParameter("@CreateDate", SqlDbType.DateTime));
                cmd.Parameters["@CreateDate"].Value = _CreateDate;
                cmd.Parameters.Add(new SqlParameter("@ModifyUser", SqlDbType.Int));
                cmd.Parameters["@ModifyUser"].Value = _ModifyUser;
                cmd.Parameters.Add(new SqlParameter("@ModifyDate", SqlDbType.DateTime));
                cmd.Parameters["@ModifyDate"].Value = _ModifyDate;
                                
                //Exceute SQL Command
                cmd.ExecuteNonQuery();
                
                //Find last inserted row
                cmd.CommandText = "select @@identity";
                // Reuses the same command, and so the same connection and session, so @@identity
                // returns the key just created. The parameters still attached are not named in
                // this SQL. For example, if the new row got key 57, this returns 57, but
                // _pk_Service is not updated to 57.
                return Convert.ToInt32(cmd.ExecuteScalar());
            }
            catch
            {
                // Every exception, whether from opening, binding or executing, becomes 0, so 0 is
                // the only failure signal and the cause is lost.
                return 0;
            }
            finally
            {
                // Runs after either return statement above, closing the connection on success and
                // on failure.
                cnn.Close();
            }
        }
        
        /// <summary>
        /// Overwrites every column of the row whose pk_Service equals id with the object's current
        /// fields, so unset fields overwrite the stored values with 0, null or empty text; loading
        /// the row with GetData first keeps the unchanged columns intact.
        /// </summary>
        public void UpdateData(int id)
        {
            // Unlike InsertData there is no catch, so any database or conversion error reaches the
            // caller.
            SqlConnection cnn = new SqlConnection(Connection.ConnString());
            
            try
            {
                cnn.Open();

                //Prepare SQL Command
                string strSql;
                // CreateUser and CreateDate are rewritten too, so they must still hold the loaded
                // values if the original creation details are to be kept.
                strSql = "update Service_List set fk_Order=@fk_Order,fk_Customer=@fk_Customer,fk_Product=@fk_Product,fk_User=@fk_User,fk_Department=@fk_Department,TypeID=@TypeID,StatusID=@StatusID,LevelID=@LevelID,Number=@Number,Title=@Title,ServiceType=@ServiceType,Source=@Source,Description=@Description,Note=@Note,Remark=@Remark,Feedback=@Feedback,FilePath=@FilePath,StartDate=@StartDate,EndDate=@EndDate,CreateUser=@CreateUser,CreateDate=@CreateDate,ModifyUser=@ModifyUser,ModifyDate=@ModifyDate where pk_Service=@pk_Service";
                SqlCommand cmd = new SqlCommand(strSql, cnn);
                // The parameter setup is the same as in InsertData, with the same size caps and
                // date conversion.
                cmd.Parameters.Add(new SqlParameter("@fk_Order", SqlDbType.Int));
                cmd.Parameters["@fk_Order"].Value = _fk_Order;
                cmd.Parameters.Add(new SqlParameter("@fk_Customer", SqlDbType.Int));
                cmd.Parameters["@fk_Customer"].Value = _fk_Customer;
                cmd.Parameters.Add(new SqlParameter("@fk_Product", SqlDbType.Int));
                cmd.Parameters["@fk_Product"].Value = _fk_Product;
                cmd.Parameters.Add(new SqlParameter("@fk_User", SqlDbType.Int));
                cmd.Parameters["@fk_User"].Value = _fk_User;
                cmd.Parameters.Add(new SqlParameter("@fk_Department", SqlDbType.Int));
                cmd.Parameters["@fk_Department"].Value = _fk_Department;
                cmd.Parameters.Add(new SqlParameter("@TypeID", SqlDbType.Int));
                cmd.Parameters["@TypeID"].Value = _TypeID;
                cmd.Parameters.Add(new SqlParameter("@StatusID", SqlDbType.Int));
                cmd.Parameters["@StatusID"].Value = _StatusID;
                cmd.Parameters.Add(new SqlParameter("@LevelID", SqlDbType.Int));
                cmd.Parameters["@LevelID"].Value = _LevelID;
                cmd.Parameters.Add(new SqlParameter("@Number", SqlDbType.NVarChar, 50));
                cmd.Parameters["@Number"].Value = _Number;
                cmd.Parameters.Add(new SqlParameter("@Title", SqlDbType.NVarChar, 100));
                cmd.Parameters["@Title"].Value = _Title;
                cmd.Parameters.Add(new SqlParameter("@ServiceType", SqlDbType.NVarChar, 50));
                cmd.Parameters["@ServiceType"].Value = _ServiceType;
                cmd.Parameters.Add(new SqlParameter("@Source", SqlDbType.NVarChar, 50));
                cmd.Parameters["@Source"].Value = _Source;
                cmd.Parameters.Add(new SqlParameter("@Description", SqlDbType.NVarChar, -1));
                cmd.Parameters["@Description"].Value = _Description;
                cmd.Parameters.Add(new SqlParameter("@Note", SqlDbType.NVarChar, -1));
                cmd.Parameters["@Note"].Value = _Note;
                cmd.Parameters.Add(new SqlParameter("@Remark", SqlDbType.NVarChar, -1));
                cmd.Parameters["@Remark"].Value = _Remark;
                cmd.Parameters.Add(new SqlParameter("@Feedback", SqlDbType.NVarChar, -1));
                cmd.Parameters["@Feedback"].Value = _Feedback;
                cmd.Parameters.Add(new SqlParameter("@FilePath", SqlDbType.NVarChar, 200));
                cmd.Parameters["@FilePath"].Value = _FilePath;
                cmd.Parameters.Add(new SqlParameter("@StartDate", SqlDbType.DateTime));
                cmd.Parameters["@StartDate"].Value = _StartDate;
                cmd.Parameters.Add(new SqlParameter("@EndDate", SqlDbType.DateTime));
                cmd.Parameters["@EndDate"].Value = _EndDate;
                cmd.Parameters.Add(new SqlParameter("@CreateUser", SqlDbType.Int));
                cmd.Parameters["@CreateUser"].Value = _CreateUser;
                cmd.Parameters.Add(new SqlParameter("@CreateDate", SqlDbType.DateTime));
                cmd.Parameters["@CreateDate"].Value = _CreateDate;
                cmd.Parameters.Add(new SqlParameter("@ModifyUser", SqlDbType.Int));
                cmd.Parameters["@ModifyUser"].Value = _ModifyUser;
                cmd.Parameters.Add(new SqlParameter("@ModifyDate", SqlDbType.DateTime));
                cmd.Parameters["@ModifyDate"].Value = _ModifyDate;
                // The row is chosen by the id argument, not by the pk_Service property.
                cmd.Parameters.Add(new SqlParameter("@pk_Service", SqlDbType.Int));
                cmd.Parameters["@pk_Service"].Value = id;
                
                //Exceute SQL Command
                cmd.ExecuteNonQuery();
            }
            finally
            {
                // Closes the connection whether the update succeeded or threw.
                cnn.Close();
            }
        }
        
        /// <summary>
        /// Deletes the row whose pk_Service equals id by handing a SQL string to Sql.SqlQuery
        /// instead of opening a connection here.
        /// </summary>
        public void DeleteData(int id)
        {
            // id is an int, so the text holds only its decimal digits: an id of 42 produces
            // "delete from Service_List where pk_Service=42". A key with no row deletes nothing.
            Sql.SqlQuery("delete from Service_List where pk_Service=" + id);
        }
    }
}
