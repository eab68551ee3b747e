/*
 * Maps one row of the Project_List table onto an object that has a private field and a get/set
 * property for each column, and moves that row to and from SQL Server. GetData fills the fields
 * from the row whose pk_Project matches an id. InsertData and UpdateData send the current field
 * values back as typed parameters, and DeleteData removes a row by id. The object's fields are the
 * state these methods share, so a caller sets the properties, or loads them with GetData, before
 * calling InsertData or UpdateData. Each method opens its own connection from
 * Connection.ConnString() and closes it before returning.
 */
using System;
using System.Data.SqlClient;
using System.Data;
using System.Web.Services;
using System.Collections.Generic;
using System.Web;
using SolneLia.Api;


namespace SolneLia.Office.Project
{
	/// <summary>
	/// Dates are kept as strings rather than DateTime: they are read as the text the reader's value
	/// produces and are parsed back into DateTime parameters only when saved, so between load and
	/// save they are in the current culture's format.
	/// </summary>
	public class List
	{						
		/// <summary>
		/// Only GetData fills this field; InsertData ignores it and UpdateData keys on its id
		/// argument instead, so setting pk_Project by itself selects no row.
		/// </summary>
		private int _pk_Project;
		private int _fk_Customer;
		private int _fk_User;
		private int _fk_Department;
		private int _TypeID;
		private int _StatusID;
		private int _LevelID;
		private string _Number;
		private string _Title;
		private string _Description;
		private string _Remark;
		private string _Note;
		private string _Industry;
		private decimal _Amount;
		private string _ImagePath;
		private string _FilePath;
		private string _StartDate;
		private string _EndDate;
		private int _CreateUser;
		private string _CreateDate;
		private int _ModifyUser;
		private string _ModifyDate;
				
		public int pk_Project
		{
			set{ _pk_Project=value;}
			get{return _pk_Project;}
		}
		public int fk_Customer
		{
			set{ _fk_Customer=value;}
			get{return _fk_Customer;}
		}
		public int fk_User
		{
			set{ _fk_User=value;}
			get{return _fk_User;}
		}
		public int fk_Department
		{
			set{ _fk_Department=value;}
			get{return _fk_Department;}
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
		public int LevelID
		{
			set{ _LevelID=value;}
			get{return _LevelID;}
		}
		public string Number
		{
			set{ _Number=value;}
			get{return _Number;}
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
		public string Remark
		{
			set{ _Remark=value;}
			get{return _Remark;}
		}
        public string Note
        {
            set { _Note = value; }
            get { return _Note; }
        }
		public string Industry
		{
			set{ _Industry=value;}
			get{return _Industry;}
		}
		public decimal Amount
		{
			set{ _Amount=value;}
			get{return _Amount;}
		}
		public string ImagePath
		{
			set{ _ImagePath=value;}
			get{return _ImagePath;}
		}
		public string FilePath
		{
			set{ _FilePath=value;}
			get{return _FilePath;}
		}
		public string StartDate
		{
			set{ _StartDate=value;}
			get{return _StartDate;}
		}
		public string EndDate
		{
			set{ _EndDate=value;}
			get{return _EndDate;}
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
		/// Loads the row whose primary key is id into the fields. If no row matches, Read returns
		/// false and every field keeps its previous value, so a fresh object stays at 0 and null;
		/// the method does not report the miss. A NULL in a numeric column becomes an empty string
		/// that Convert.ToInt32 or Convert.ToDecimal cannot parse, so a FormatException reaches the
		/// caller, and the finally block still closes the connection.
		/// </summary>
		public void GetData(int id)
        {
            SqlConnection cnn = new SqlConnection(Connection.ConnString());
            try
            {
                cnn.Open();
                string sql = "select * from Project_List where pk_Project=@pk_Project";
                SqlCommand com = new SqlCommand(sql, cnn);
                com.Parameters.Add(new SqlParameter("@pk_Project", SqlDbType.Int));
                com.Parameters["@pk_Project"].Value = id;
                SqlDataReader dt = com.ExecuteReader();
                if (dt.Read())
                {
                    // Each value goes through ToString before Convert, so an int column holding 42
                    // becomes "42" and parses back to 42. String columns are copied as text, and a
                    // NULL one becomes an empty string rather than null.
                    _pk_Project = Convert.ToInt32(dt["pk_Project"].ToString());
                    _fk_Customer = Convert.ToInt32(dt["fk_Customer"].ToString());
                    _fk_User = Convert.ToInt32(dt["fk_User"].ToString());
                    _fk_Department = Convert.ToInt32(dt["fk_Department"].ToString());
                    _TypeID = Convert.ToInt32(dt["TypeID"].ToString());
                    _StatusID = Convert.ToInt32(dt["StatusID"].ToString());
                    _LevelID = Convert.ToInt32(dt["LevelID"].ToString());
                    _Number = dt["Number"].ToString();
                    _Title = dt["Title"].ToString();
                    _Description = dt["Description"].ToString();
                    _Remark = dt["Remark"].ToString();
                    _Note = dt["Note"].ToString();
                    _Industry = dt["Industry"].ToString();
                    _Amount = Convert.ToDecimal(dt["Amount"].ToString());
                    _ImagePath = dt["ImagePath"].ToString();
                    _FilePath = dt["FilePath"].ToString();
                    // Date columns become text in the current culture's format. InsertData and
                    // UpdateData later parse this text back into DateTime parameters, so the round
                    // trip relies on the same culture on both sides.
                    _StartDate = dt["StartDate"].ToString();
                    _EndDate = dt["EndDate"].ToString();
                    _CreateUser = Convert.ToInt32(dt["CreateUser"].ToString());
                    _CreateDate = dt["CreateDate"].ToString();
                    _ModifyUser = Convert.ToInt32(dt["ModifyUser"].ToString());
                    _ModifyDate = dt["ModifyDate"].ToString();
                }

            }
            finally
            {
                // The finally block runs whether Read found a row, found none, or a conversion
                // threw.
                cnn.Close();
            }
		}

		/// <summary>
		/// Inserts the current field values as a new row and returns the identity value the
		/// database generated for it. It returns 0 if any step throws, for example opening the
		/// connection, a date string that does not parse, or a null string field that leaves its
		/// parameter unsupplied. The pk_Project field is neither written nor set to the new key;
		/// callers get the key from the return value.
		/// </summary>
		public int InsertData()
        {
            SqlConnection cnn = new SqlConnection(Connection.ConnString());
            try
            {
                cnn.Open();
                string sql = "insert into Project_List(fk_Customer,fk_User,fk_Department,TypeID,StatusID,LevelID,Number,Title,Description,Remark,Note,Industry,Amount,ImagePath,FilePath,StartDate,EndDate,CreateUser,CreateDate,ModifyUser,ModifyDate) " +
                    "values (@fk_Customer,@fk_User,@fk_Department,@TypeID,@StatusID,@LevelID,@Number,@Title,@Description,@Remark,@Note,@Industry,@Amount,@ImagePath,@FilePath,@StartDate,@EndDate,@CreateUser,@CreateDate,@ModifyUser,@ModifyDate)";
                SqlCommand com = new SqlCommand(sql, cnn);
                com.Parameters.Add(new SqlParameter("@fk_Customer", SqlDbType.Int));
                com.Parameters["@fk_Customer"].Value = _fk_Customer;
                com.Parameters.Add(new SqlParameter("@fk_User", SqlDbType.Int));
                com.Parameters["@fk_User"].Value = _fk_User;
                com.Parameters.Add(new SqlParameter("@fk_Department", SqlDbType.Int));
                com.Parameters["@fk_Department"].Value = _fk_Department;
                com.Parameters.Add(new SqlParameter("@TypeID", SqlDbType.Int));
                com.Parameters["@TypeID"].Value = _TypeID;
                com.Parameters.Add(new SqlParameter("@StatusID", SqlDbType.Int));
                com.Parameters["@StatusID"].Value = _StatusID;
                com.Parameters.Add(new SqlParameter("@LevelID", SqlDbType.Int));
                com.Parameters["@LevelID"].Value = _LevelID;
                // An explicit Size of 100 caps this parameter, so a longer Number is cut to its
                // first 100 characters before it is sent. The Size of -1 on Description below
                // means nvarchar(max), which has no cap.
                com.Parameters.Add(new SqlParameter("@Number", SqlDbType.NVarChar,100));
                com.Parameters["@Number"].Value = _Number;
                com.Parameters.Add(new SqlParameter("@Title", SqlDbType.NVarChar,100));
                com.Parameters["@Title"].Value = _Title;
                com.Parameters.Add(new SqlParameter("@Description", SqlDbType.NVarChar, -1));
                com.Parameters["@Description"].Value = _Description;
                com.Parameters.Add(new SqlParameter("@Remark", SqlDbType.NVarChar,500));
                com.Parameters["@Remark"].Value = _Remark;
                com.Parameters.Add(new SqlParameter("@Note", SqlDbType.NVarChar, 500));
                com.Parameters["@Note"].Value = _Note;
                com.Parameters.Add(new SqlParameter("@Industry", SqlDbType.NVarChar,50));
                com.Parameters["@Industry"].Value = _Industry;
                com.Parameters.Add(new SqlParameter("@Amount", SqlDbType.Decimal));
                com.Parameters["@Amount"].Value = _Amount;
                com.Parameters.Add(new SqlParameter("@ImagePath", SqlDbType.NVarChar,200));
                com.Parameters["@ImagePath"].Value = _ImagePath;
                com.Parameters.Add(new SqlParameter("@FilePath", SqlDbType.NVarChar,200));
                com.Parameters["@FilePath"].Value = _FilePath;
                // The date fields are strings assigned to DateTime parameters. The conversion
                // happens when the command executes, so text that does not parse as a date fails
                // there and InsertData returns 0.
                com.Parameters.Add(new SqlParameter("@StartDate", SqlDbType.DateTime));
                com.Parameters["@StartDate"].Value = _StartDate;
                com.Parameters.Add(new SqlParameter("@EndDate", SqlDbType.DateTime));
                com.Parameters["@EndDate"].Value = _EndDate;
                com.Parameters.Add(new SqlParameter("@CreateUser", SqlDbType.Int));
                com.Parameters["@CreateUser"].Value = _CreateUser;
                com.Parameters.Add(new SqlParameter("@CreateDate", SqlDbType.DateTime));
                com.Parameters["@CreateDate"].Value = _CreateDate;
                com.Parameters.Add(new SqlParameter("@ModifyUser", SqlDbType.Int));
                com.Parameters["@ModifyUser"].Value = _ModifyUser;
                com.Parameters.Add(new SqlParameter("@ModifyDate", SqlDbType.DateTime));
                com.Parameters["@ModifyDate"].Value = _ModifyDate;
                com.ExecuteNonQuery();
                // The same command and open connection are reused so that @@identity reads the
                // last identity generated in this session. That is the row just inserted unless
                // something else in the session, such as a trigger, inserted after it. The
                // parameters still attached to the command go unused by this query.
                com.CommandText = "select @@identity";
                // @@identity comes back as a decimal, and Convert.ToInt32 turns a value such as 17
                // into the int 17.
                return Convert.ToInt32(com.ExecuteScalar());
            }
            catch
            {
                // Any exception is swallowed here and 0 serves as the failure value. The finally
                // block still closes the connection after either return.
                return 0;
            }
            finally
            {
                cnn.Close();
            }
        }


		/// <summary>
		/// Overwrites every column of the row whose pk_Project equals id with the current fields,
		/// including CreateUser and CreateDate. An object that was not first filled by GetData
		/// therefore writes its defaults over them. Unlike InsertData, this method has no catch, so
		/// failures propagate to the caller. An id that matches no row updates nothing and raises
		/// no error.
		/// </summary>
		public void UpdateData(int id)
        {
            SqlConnection cnn = new SqlConnection(Connection.ConnString());
            try
            {
                cnn.Open();
                string sql = "update Project_List set fk_Customer=@fk_Customer,fk_User=@fk_User,fk_Department=@fk_Department,TypeID=@TypeID,StatusID=@StatusID,LevelID=@LevelID,Number=@Number,Title=@Title,Description=@Description,Remark=@Remark,Note=@Note,Industry=@Industry,Amount=@Amount,ImagePath=@ImagePath,FilePath=@FilePath,StartDate=@StartDate,EndDate=@EndDate,CreateUser=@CreateUser,CreateDate=@CreateDate,ModifyUser=@ModifyUser,ModifyDate=@ModifyDate where pk_Project=@pk_Project";
                SqlCommand com = new SqlCommand(sql, cnn);
                com.Parameters.Add(new SqlParameter("@fk_Customer", SqlDbType.Int));
                com.Parameters["@fk_Customer"].Value = _fk_Customer;
                com.Parameters.Add(new SqlParameter("@fk_User", SqlDbType.Int));
                com.Parameters["@fk_User"].Value = _fk_User;
                com.Parameters.Add(new SqlParameter("@fk_Department", SqlDbType.Int));
                com.Parameters["@fk_Department"].Value = _fk_Department;
                com.Parameters.Add(new SqlParameter("@TypeID", SqlDbType.Int));
                com.Parameters["@TypeID"].Value = _TypeID;
                com.Parameters.Add(new SqlParameter("@StatusID", SqlDbType.Int));
                com.Parameters["@StatusID"].Value = _StatusID;
                com.Parameters.Add(new SqlParameter("@LevelID", SqlDbType.Int));
                com.Parameters["@LevelID"].Value = _LevelID;
                com.Parameters.Add(new SqlParameter("@Number", SqlDbType.NVarChar,100));
                com.Parameters["@Number"].Value = _Number;
                com.Parameters.Add(new SqlParameter("@Title", SqlDbType.NVarChar,100));
                com.Parameters["@Title"].Value = _Title;
                com.Parameters.Add(new SqlParameter("@Description", SqlDbType.NVarChar, -1));
                com.Parameters["@Description"].Value = _Description;
                com.Parameters.Add(new SqlParameter("@Remark", SqlDbType.NVarChar,500));
                com.Parameters["@Remark"].Value = _Remark;
                com.Parameters.Add(new SqlParameter("@Note", SqlDbType.NVarChar, 500));
                com.Parameters["@Note"].Value = _Note;
                com.Parameters.Add(new SqlParameter("@Industry", SqlDbType.NVarChar,50));
                com.Parameters["@Industry"].Value = _Industry;
                com.Parameters.Add(new SqlParameter("@Amount", SqlDbType.Decimal));
                com.Parameters["@Amount"].Value = _Amount;
                com.Parameters.Add(new SqlParameter("@ImagePath", SqlDbType.NVarChar,200));
                com.Parameters["@ImagePath"].Value = _ImagePath;
                com.Parameters.Add(new SqlParameter("@FilePath", SqlDbType.NVarChar,200));
                com.Parameters["@FilePath"].Value = _FilePath;
                com.Parameters.Add(new SqlParameter("@StartDate", SqlDbType.DateTime));
                com.Parameters["@StartDate"].Value = _StartDate;
                com.Parameters.Add(new SqlParameter("@EndDate", SqlDbType.DateTime));
                com.Parameters["@EndDate"].Value = _EndDate;
                com.Parameters.Add(new SqlParameter("@CreateUser", SqlDbType.Int));
                com.Parameters["@CreateUser"].Value = _CreateUser;
                com.Parameters.Add(new SqlParameter("@CreateDate", SqlDbType.DateTime));
                com.Parameters["@CreateDate"].Value = _CreateDate;
                com.Parameters.Add(new SqlParameter("@ModifyUser", SqlDbType.Int));
                com.Parameters["@ModifyUser"].Value = _ModifyUser;
                com.Parameters.Add(new SqlParameter("@ModifyDate", SqlDbType.DateTime));
                com.Parameters["@ModifyDate"].Value = _ModifyDate;
                // The key comes from the id argument, not from _pk_Project, so the row updated can
                // differ from the one this object was loaded from.
                com.Parameters.Add(new SqlParameter("@pk_Project", SqlDbType.Int));
                com.Parameters["@pk_Project"].Value = id;
                com.ExecuteNonQuery();
            }
            finally
            {
                // The connection is closed whether the update succeeded or threw.
                cnn.Close();
            }
		}


		/// <summary>
		/// Builds the delete statement by appending the integer id to the text and passes it to
		/// Sql.SqlQuery, instead of binding a parameter as the other methods do. Because id is an
		/// int, the appended text is always a plain number.
		/// </summary>
		public void DeleteData(int id)
		{
			Sql.SqlQuery("delete from Project_List where pk_Project=" + id);
		}
		
		
	}
}
