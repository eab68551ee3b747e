/*
 * Maps one row of the Project_Item table onto an object, in the same shape used for Project_Follow
 * rows. Private fields mirror the columns, properties expose them, and four methods copy data
 * between the object and the database. GetData reads the row with a given pk_Item into the fields,
 * InsertData writes them as a new row and returns its identity, UpdateData rewrites every column
 * of an existing row, and DeleteData removes one. An item also carries a completion number, two
 * paths, a user list and two pairs of dates, all dates kept as strings. Since UpdateData writes
 * every column, callers load with GetData before changing properties.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;

namespace SolneLia.Office.Project
{
	/// <summary>
	/// Holds one Project_Item row. No constructor is declared, so a new instance starts with zeros
	/// and nulls until GetData or the property setters fill it.
	/// </summary>
	public class Item
	{
   	
    	/// <summary>
    	/// Column mirrors for Project_Item. Only GetData sets pk_Item: InsertData returns the new
    	/// key without storing it, and UpdateData takes the key from its argument.
    	/// </summary>
    	int _pk_Item, _fk_Project, _fk_User, _fk_Department, _TypeID, _StatusID;
    	string _Title, _Description;
    	/// <summary>
    	/// Complete is read and written as a whole number, and this class puts no bound on its
    	/// range.
    	/// </summary>
    	int _Complete;
		/// <summary>
		/// On write these become sized parameters: Visual as non-Unicode varchar of 10, and
		/// ImagePath and FilePath as nvarchar of 200.
		/// </summary>
		string _Visual, _ImagePath, _FilePath;
		/// <summary>
		/// UserList is one string sent as nvarchar of 1000. This class does not interpret any
		/// structure inside it.
		/// </summary>
		string _UserList;
		/// <summary>
		/// Two pairs of dates, the plain pair and the pair with the True suffix, all held as text.
		/// Each is read as the reader value's ToString and written through a DateTime parameter, so
		/// the string must be one the provider can convert to a date.
		/// </summary>
		string _StartDate, _EndDate, _StartDateTrue, _EndDateTrue;
    	/// <summary>
    	/// Audit columns. UpdateData writes CreateUser and CreateDate as well, so they must still
    	/// hold the stored values when an update runs.
    	/// </summary>
    	int _CreateUser;
    	string _CreateDate;
    	int _ModifyUser;
    	string _ModifyDate;
   
    	public int pk_Item
    	{
        	get { return _pk_Item; }
        	set { _pk_Item = value; }
    	}
    
    	public int fk_Project
    	{
        	get { return _fk_Project; }
        	set { _fk_Project = value; }
    	}
    
    	public int fk_User
    	{
        	get { return _fk_User; }
        	set { _fk_User = value; }
    	}
	
		public int fk_Department
    	{
        	get { return _fk_Department; }
        	set { _fk_Department = value; }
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
    
    	public int Complete
    	{
        	get { return _Complete; }
        	set { _Complete = value; }
    	}
    
    	public string Visual
    	{
      		get { return _Visual; }
      		set { _Visual = value; }
    	}

    	public string ImagePath
    	{
      		get { return _ImagePath; }
      		set { _ImagePath = value; }
    	}

    	public string FilePath
    	{
      		get { return _FilePath; }
      		set { _FilePath = value; }
    	}
   
    	public string UserList
    	{
      		get { return _UserList; }
      		set { _UserList = value; }
    	}

    	public string StartDate
    	{
      		get { return _StartDate; }
      		set { _StartDate = value; }
    	}
    	    	
    	public string EndDate
    	{
      		get { return _EndDate; }
      		set { _EndDate = value; }
    	}

    	public string StartDateTrue
    	{
      		get { return _StartDateTrue; }
      		set { _StartDateTrue = value; }
    	}
    	    	
    	public string EndDateTrue
    	{
      		get { return _EndDateTrue; }
      		set { _EndDateTrue = value; }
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
    	/// Loads the row with pk_Item equal to id into the fields. If Read finds no row, the fields
    	/// are left exactly as they were, with no return value or exception to flag the miss.
    	/// Errors propagate once finally has closed the connection.
    	/// </summary>
    	public void GetData(int id)
    	{
    		SqlConnection conn = new SqlConnection(Connection.ConnString());
      		try
      		{
        		conn.Open();
         
        		string sql = "select * from Project_Item where pk_Item=@pk_Item";

        		SqlCommand cmd = new SqlCommand(sql, conn);
        		cmd.Parameters.Add(new SqlParameter("@pk_Item", SqlDbType.Int));
        	
        		cmd.Parameters["@pk_Item"].Value = id;
        		
		        SqlDataReader myReader = cmd.ExecuteReader();
        	
				if (myReader.Read())
				{
                	// Integer columns are converted via their string form. A NULL value yields an
                	// empty string, and Convert.ToInt32 throws FormatException on it, leaving the
                	// fields partly filled up to that column.
                	this._pk_Item = Convert.ToInt32(myReader["pk_Item"].ToString());
                	
                	this._fk_Project = Convert.ToInt32(myReader["fk_Project"].ToString());
                	this._fk_User = Convert.ToInt32(myReader["fk_User"].ToString());
                	this._fk_Department = Convert.ToInt32(myReader["fk_Department"].ToString());
                	
                	this._TypeID = Convert.ToInt32(myReader["TypeID"].ToString());
                	this._StatusID = Convert.ToInt32(myReader["StatusID"].ToString());
                	
                	// A NULL in any text column, including ImagePath, FilePath and UserList,
                	// arrives as an empty string, never as null.
                	this._Title = myReader["Title"].ToString();
                	this._Description = myReader["Description"].ToString();
                	this._Complete = Convert.ToInt32(myReader["Complete"].ToString());
                	this._Visual = myReader["Visual"].ToString();
                	this._ImagePath = myReader["ImagePath"].ToString();
                	this._FilePath = myReader["FilePath"].ToString();
                	this._UserList = myReader["UserList"].ToString();
                	
                	// A date column is turned into text by the reader value's ToString, which for
                	// a DateTime uses the current culture's format. A NULL date arrives as an
                	// empty string.
                	this._StartDate = myReader["StartDate"].ToString();
                	this._EndDate = myReader["EndDate"].ToString();
                	this._StartDateTrue = myReader["StartDateTrue"].ToString();
                	this._EndDateTrue = myReader["EndDateTrue"].ToString();
                	
                	this._CreateUser = Convert.ToInt32(myReader["CreateUser"].ToString());
                	this._CreateDate = myReader["CreateDate"].ToString();
                	this._ModifyUser = Convert.ToInt32(myReader["ModifyUser"].ToString());
                	this._ModifyDate = myReader["ModifyDate"].ToString();
            	}
      		}
      		finally
      		{
        		// Closing the connection releases the reader as well.
        		conn.Close();
      		}
    	}
    	
		/// <summary>
		/// Inserts the fields as a new Project_Item row and returns the identity the database
		/// assigned, or 0 on any failure. The object's pk_Item is not updated, so the return value
		/// is the only place the new key appears.
		/// </summary>
		public int InsertData()
    	{
    		SqlConnection conn = new SqlConnection(Connection.ConnString());
      		try
      		{
        		conn.Open();
        	
        		// The column list and the values list are built in parallel pieces whose entries
        		// must line up one to one. A new column needs a name here, a matching placeholder
        		// below, and a parameter added to the command.
        		string sql = "insert into Project_Item";
				sql += "(fk_Project,fk_User,fk_Department,TypeID,StatusID";
				sql += ",Title,Description,Complete,Visual,ImagePath,FilePath,UserList";
        		sql += ",StartDate,EndDate,StartDateTrue,EndDateTrue";
        		sql += ",CreateUser,CreateDate,ModifyUser,ModifyDate) values ";
        		sql += "(@fk_Project,@fk_User,@fk_Department,@TypeID,@StatusID";
        		sql += ",@Title,@Description,@Complete,@Visual,@ImagePath,@FilePath,@UserList";
        		sql += ",@StartDate,@EndDate,@StartDateTrue,@EndDateTrue";
        		sql += ",@CreateUser,@CreateDate,@ModifyUser,@ModifyDate)";
        		
				SqlCommand cmd = new SqlCommand(sql, conn);
				cmd.Parameters.Add(new SqlParameter("@fk_Project", SqlDbType.Int));
   		     	cmd.Parameters["@fk_Project"].Value = _fk_Project;
				cmd.Parameters.Add(new SqlParameter("@fk_User", SqlDbType.Int));
   		     	cmd.Parameters["@fk_User"].Value = _fk_User;
   		     	
				cmd.Parameters.Add(new SqlParameter("@fk_Department", SqlDbType.Int));
   		     	cmd.Parameters["@fk_Department"].Value = _fk_Department;
				cmd.Parameters.Add(new SqlParameter("@TypeID", SqlDbType.Int));
   		     	cmd.Parameters["@TypeID"].Value = _TypeID;
				cmd.Parameters.Add(new SqlParameter("@StatusID", SqlDbType.Int));
   		     	cmd.Parameters["@StatusID"].Value = _StatusID;
   		     	
   		     	cmd.Parameters.Add(new SqlParameter("@Title", SqlDbType.NVarChar, 100));
   		     	cmd.Parameters["@Title"].Value = _Title;
   		     	// Size -1 declares nvarchar(max), so Description has no fixed length here, unlike
   		     	// Title at 100.
   		     	cmd.Parameters.Add(new SqlParameter("@Description", SqlDbType.NVarChar, -1));
   		     	cmd.Parameters["@Description"].Value = _Description;
   		     	cmd.Parameters.Add(new SqlParameter("@Complete", SqlDbType.Int));
   		     	cmd.Parameters["@Complete"].Value = _Complete;
   		     	
				// Visual is the only non-Unicode text parameter, declared as varchar of 10.
				cmd.Parameters.Add(new SqlParameter("@Visual", SqlDbType.VarChar, 10));
   		     	cmd.Parameters["@Visual"].Value = _Visual;
				cmd.Parameters.Add(new SqlParameter("@ImagePath", SqlDbType.NVarChar, 200));
   		     	cmd.Parameters["@ImagePath"].Value = _ImagePath;
				cmd.Parameters.Add(new SqlParameter("@FilePath", SqlDbType.NVarChar, 200));
   		     	cmd.Parameters["@FilePath"].Value = _FilePath;
				cmd.Parameters.Add(new SqlParameter("@UserList", SqlDbType.NVarChar, 1000));
   		     	cmd.Parameters["@UserList"].Value = _UserList;
   		     	
   		     	cmd.Parameters.Add(new SqlParameter("@StartDate", SqlDbType.DateTime));
   		     	cmd.Parameters["@StartDate"].Value = _StartDate;
   		     	cmd.Parameters.Add(new SqlParameter("@EndDate", SqlDbType.DateTime));
   		     	cmd.Parameters["@EndDate"].Value = _EndDate;
   		     	cmd.Parameters.Add(new SqlParameter("@StartDateTrue", SqlDbType.DateTime));
   		     	cmd.Parameters["@StartDateTrue"].Value = _StartDateTrue;
   		     	cmd.Parameters.Add(new SqlParameter("@EndDateTrue", SqlDbType.DateTime));
   		     	cmd.Parameters["@EndDateTrue"].Value = _EndDateTrue;
   		     	
   		     	cmd.Parameters.Add(new SqlParameter("@CreateUser", SqlDbType.Int));
   		     	cmd.Parameters["@CreateUser"].Value = _CreateUser;
   		     	cmd.Parameters.Add(new SqlParameter("@CreateDate", SqlDbType.DateTime));
   		     	cmd.Parameters["@CreateDate"].Value = _CreateDate;
   		     	cmd.Parameters.Add(new SqlParameter("@ModifyUser", SqlDbType.Int));
   		     	cmd.Parameters["@ModifyUser"].Value = _ModifyUser;
   		     	cmd.Parameters.Add(new SqlParameter("@ModifyDate", SqlDbType.DateTime));
   		     	cmd.Parameters["@ModifyDate"].Value = _ModifyDate;
   		     	cmd.ExecuteNonQuery();
            	// Reusing the same command on the still-open connection keeps select @@identity in
            	// the insert's session, so it returns the identity just created. The existing
            	// parameters stay attached but are not referenced by the new text.
            	cmd.CommandText = "select @@identity";
				return Convert.ToInt32(cmd.ExecuteScalar());
      		}
      		catch
      		{
      			// Every exception ends here and becomes 0, whether from opening the connection,
      			// the insert itself, or converting a NULL identity with Convert.ToInt32. Callers
      			// therefore test for 0 to detect failure.
      			return 0;
      		}
      		finally
      		{
        		conn.Close();
      		}
    	}
    	
		/// <summary>
		/// Rewrites every column of the row whose pk_Item equals id from the current fields,
		/// including the create audit columns, so unset fields overwrite stored values. Without a
		/// catch, failures surface to the caller after the connection closes. An id matching no row
		/// updates nothing silently.
		/// </summary>
		public void UpdateData(int id)
    	{
    		SqlConnection conn = new SqlConnection(Connection.ConnString());
      		try
      		{
        		conn.Open();
        	
        		// Each SET pair names the parameter of the same name. The WHERE clause keys on
        		// @pk_Item, which is added after all the column parameters.
        		string sql = "update Project_Item set fk_Project=@fk_Project";
        		sql += ",fk_User=@fk_User,fk_Department=@fk_Department";
        		sql += ",TypeID=@TypeID,StatusID=@StatusID";
        		sql += ",Title=@Title,Description=@Description,Complete=@Complete";
        		sql += ",Visual=@Visual,ImagePath=@ImagePath,FilePath=@FilePath,UserList=@UserList";
        		sql += ",StartDate=@StartDate,EndDate=@EndDate,StartDateTrue=@StartDateTrue,EndDateTrue=@EndDateTrue";
        		sql += ",CreateUser=@CreateUser,CreateDate=@CreateDate";
        		sql += ",ModifyUser=@ModifyUser,ModifyDate=@ModifyDate where pk_Item=@pk_Item";
        	
        		SqlCommand cmd = new SqlCommand(sql, conn);
        		cmd.Parameters.Add(new SqlParameter("@fk_Project", SqlDbType.Int));
   		     	cmd.Parameters["@fk_Project"].Value = _fk_Project;
				cmd.Parameters.Add(new SqlParameter("@fk_User", SqlDbType.Int));
   		     	cmd.Parameters["@fk_User"].Value = _fk_User;
   		     	
				cmd.Parameters.Add(new SqlParameter("@fk_Department", SqlDbType.Int));
   		     	cmd.Parameters["@fk_Department"].Value = _fk_Department;
				cmd.Parameters.Add(new SqlParameter("@TypeID", SqlDbType.Int));
   		     	cmd.Parameters["@TypeID"].Value = _TypeID;
				cmd.Parameters.Add(new SqlParameter("@StatusID", SqlDbType.Int));
   		     	cmd.Parameters["@StatusID"].Value = _StatusID;
   		     	
   		     	cmd.Parameters.Add(new SqlParameter("@Title", SqlDbType.NVarChar, 100));
   		     	cmd.Parameters["@Title"].Value = _Title;
   		     	cmd.Parameters.Add(new SqlParameter("@Description", SqlDbType.NVarChar, -1));
   		     	cmd.Parameters["@Description"].Value = _Description;
   		     	cmd.Parameters.Add(new SqlParameter("@Complete", SqlDbType.Int));
   		     	cmd.Parameters["@Complete"].Value = _Complete;
   		     	
				cmd.Parameters.Add(new SqlParameter("@Visual", SqlDbType.VarChar, 10));
   		     	cmd.Parameters["@Visual"].Value = _Visual;
				cmd.Parameters.Add(new SqlParameter("@ImagePath", SqlDbType.NVarChar, 200));
   		     	cmd.Parameters["@ImagePath"].Value = _ImagePath;
				cmd.Parameters.Add(new SqlParameter("@FilePath", SqlDbType.NVarChar, 200));
   		     	cmd.Parameters["@FilePath"].Value = _FilePath;
				cmd.Parameters.Add(new SqlParameter("@UserList", SqlDbType.NVarChar, 1000));
   		     	cmd.Parameters["@UserList"].Value = _UserList;
   		     	
   		     	cmd.Parameters.Add(new SqlParameter("@StartDate", SqlDbType.DateTime));
   		     	cmd.Parameters["@StartDate"].Value = _StartDate;
   		     	cmd.Parameters.Add(new SqlParameter("@EndDate", SqlDbType.DateTime));
   		     	cmd.Parameters["@EndDate"].Value = _EndDate;
   		     	cmd.Parameters.Add(new SqlParameter("@StartDateTrue", SqlDbType.DateTime));
   		     	cmd.Parameters["@StartDateTrue"].Value = _StartDateTrue;
   		     	cmd.Parameters.Add(new SqlParameter("@EndDateTrue", SqlDbType.DateTime));
   		     	cmd.Parameters["@EndDateTrue"].Value = _EndDateTrue;
   		     	
   		     	cmd.Parameters.Add(new SqlParameter("@CreateUser", SqlDbType.Int));
   		     	cmd.Parameters["@CreateUser"].Value = _CreateUser;
   		     	cmd.Parameters.Add(new SqlParameter("@CreateDate", SqlDbType.DateTime));
   		     	cmd.Parameters["@CreateDate"].Value = _CreateDate;
   		     	cmd.Parameters.Add(new SqlParameter("@ModifyUser", SqlDbType.Int));
   		     	cmd.Parameters["@ModifyUser"].Value = _ModifyUser;
   		     	cmd.Parameters.Add(new SqlParameter("@ModifyDate", SqlDbType.DateTime));
   		     	cmd.Parameters["@ModifyDate"].Value = _ModifyDate;
   		     	
   		     	// The row key comes from the id argument; the pk_Item field is not consulted.
   		     	cmd.Parameters.Add(new SqlParameter("@pk_Item", SqlDbType.Int));
		     	cmd.Parameters["@pk_Item"].Value = id;
   		     	cmd.ExecuteNonQuery();
      		}
      		finally
      		{
        		conn.Close();
      		}
    	}
    	
		/// <summary>
		/// Removes the row whose pk_Item equals id. The integer is appended to the delete statement
		/// and the statement is handed to Sql.SqlQuery, which handles the connection itself.
		/// </summary>
		public void DeleteData(int id)
    	{
    		Sql.SqlQuery("delete from Project_Item where pk_Item=" + id);
    	}
    
	}
}
