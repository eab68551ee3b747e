/*
 * Maps one row of the Project_Follow table onto an object and moves it between the object and the
 * database. Private fields mirror the columns, and plain properties expose them. GetData fills the
 * fields from the row whose pk_Follow matches an id. InsertData writes the fields as a new row and
 * returns its new key, UpdateData overwrites every column of an existing row from the fields, and
 * DeleteData removes a row by key. Dates stay strings throughout: they are read back as text and
 * handed to DateTime parameters on write. Because UpdateData writes all columns, a caller normally
 * calls GetData, changes properties, then calls UpdateData.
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
	public class Follow
	{
   	
    	/// <summary>
    	/// Mirror the Project_Follow columns of the same names. Only GetData sets pk_Follow:
    	/// InsertData returns the new key without storing it, and UpdateData takes the key from its
    	/// argument.
    	/// </summary>
    	int _pk_Follow, _fk_Project, _fk_Item, _fk_User, _fk_Department, _TypeID, _StatusID;
    	string _Title, _Description;
    	int _CreateUser;
    	/// <summary>
    	/// Dates are held as text. GetData stores the reader value's ToString form, and the write
    	/// methods pass that string to a DateTime parameter, so it must be convertible to a date by
    	/// the provider.
    	/// </summary>
    	string _CreateDate;
    	int _ModifyUser;
    	string _ModifyDate;
   
    	public int pk_Follow
    	{
        	get { return _pk_Follow; }
        	set { _pk_Follow = value; }
    	}
    
    	public int fk_Project
    	{
        	get { return _fk_Project; }
        	set { _fk_Project = value; }
    	}
    
    	public int fk_Item
    	{
        	get { return _fk_Item; }
        	set { _fk_Item = value; }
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
    	/// Loads the row with pk_Follow equal to id into the fields. If no row matches, Read
    	/// returns false and every field keeps its previous value, so a miss shows only if
    	/// pk_Follow was set to something else beforehand. Exceptions reach the caller after the
    	/// finally block closes the connection.
    	/// </summary>
    	public void GetData(int id)
    	{
    		SqlConnection conn = new SqlConnection(Connection.ConnString());
      		try
      		{
        		conn.Open();
         
        		string sql = "select * from Project_Follow where pk_Follow=@pk_Follow";

        		SqlCommand cmd = new SqlCommand(sql, conn);
        		cmd.Parameters.Add(new SqlParameter("@pk_Follow", SqlDbType.Int));
        	
        		cmd.Parameters["@pk_Follow"].Value = id;
        		
		        SqlDataReader myReader = cmd.ExecuteReader();
        	
				if (myReader.Read())
				{
                	// Integer columns go through ToString and then Convert.ToInt32. A NULL column
                	// becomes an empty string, which Convert.ToInt32 rejects with a
                	// FormatException, so these columns must hold values for the load to succeed.
                	this._pk_Follow = Convert.ToInt32(myReader["pk_Follow"].ToString());
                	
                	this._fk_Project = Convert.ToInt32(myReader["fk_Project"].ToString());
                	this._fk_Item = Convert.ToInt32(myReader["fk_Item"].ToString());
                	this._fk_User = Convert.ToInt32(myReader["fk_User"].ToString());
                	this._fk_Department = Convert.ToInt32(myReader["fk_Department"].ToString());
                	
                	this._TypeID = Convert.ToInt32(myReader["TypeID"].ToString());
                	this._StatusID = Convert.ToInt32(myReader["StatusID"].ToString());
                	// Text columns use ToString directly, so a NULL Title or Description is stored
                	// as an empty string rather than null.
                	this._Title = myReader["Title"].ToString();
                	this._Description = myReader["Description"].ToString();
                	this._CreateUser = Convert.ToInt32(myReader["CreateUser"].ToString());
                	this._CreateDate = myReader["CreateDate"].ToString();
                	this._ModifyUser = Convert.ToInt32(myReader["ModifyUser"].ToString());
                	this._ModifyDate = myReader["ModifyDate"].ToString();
            	}
      		}
      		finally
      		{
        		// Closing the connection here also releases the reader opened above.
        		conn.Close();
      		}
    	}
    	
		/// <summary>
		/// Inserts the fields as a new row and returns the identity value the database gave it, or
		/// 0 if any step fails. The returned key is not copied into pk_Follow, so a caller that
		/// needs it must keep the return value.
		/// </summary>
		public int InsertData()
    	{
    		SqlConnection conn = new SqlConnection(Connection.ConnString());
      		try
      		{
        		conn.Open();
        	
        		// pk_Follow is left out of the column list, so the database assigns it.
        		string sql = "insert into Project_Follow(fk_Project,fk_Item,fk_User,fk_Department,TypeID,StatusID,Title,Description,CreateUser,CreateDate,ModifyUser,ModifyDate) values (@fk_Project,@fk_Item,@fk_User,@fk_Department,@TypeID,@StatusID,@Title,@Description,@CreateUser,@CreateDate,@ModifyUser,@ModifyDate)";
				
        		SqlCommand cmd = new SqlCommand(sql, conn);
        				
        		cmd.Parameters.Add(new SqlParameter("@fk_Project", SqlDbType.Int));
   		     	cmd.Parameters["@fk_Project"].Value = _fk_Project;
				
				cmd.Parameters.Add(new SqlParameter("@fk_Item", SqlDbType.Int));
   		     	cmd.Parameters["@fk_Item"].Value = _fk_Item;
				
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
   		     	
   		     	// Size -1 declares the parameter as nvarchar(max), so Description is not bounded
   		     	// here the way Title is at 100.
   		     	cmd.Parameters.Add(new SqlParameter("@Description", SqlDbType.NVarChar, -1));
   		     	cmd.Parameters["@Description"].Value = _Description;
   		     	
   		     	cmd.Parameters.Add(new SqlParameter("@CreateUser", SqlDbType.Int));
   		     	cmd.Parameters["@CreateUser"].Value = _CreateUser;
   		     	
   		     	cmd.Parameters.Add(new SqlParameter("@CreateDate", SqlDbType.DateTime));
   		     	cmd.Parameters["@CreateDate"].Value = _CreateDate;
   		     	
   		     	cmd.Parameters.Add(new SqlParameter("@ModifyUser", SqlDbType.Int));
   		     	cmd.Parameters["@ModifyUser"].Value = _ModifyUser;
   		     	
   		     	cmd.Parameters.Add(new SqlParameter("@ModifyDate", SqlDbType.DateTime));
   		     	cmd.Parameters["@ModifyDate"].Value = _ModifyDate;
   		     	
   		     	cmd.ExecuteNonQuery();
   		   
            	// The same command on the same open connection runs select @@identity. That
            	// returns the last identity value created in this connection's session, which
            	// would not include the insert on a new connection. The parameters still attached
            	// are ignored because the new text does not reference them.
            	cmd.CommandText = "select @@identity";
				
				return Convert.ToInt32(cmd.ExecuteScalar());
      		}
      		catch
      		{
      			// Any exception is swallowed and reported as 0, so 0 is the failure signal for
      			// callers. This covers opening the connection, the insert, and converting a NULL
      			// identity, where Convert.ToInt32 of DBNull throws.
      			return 0;
      		}
      		finally
      		{
        		conn.Close();
      		}
    	}
    	
		/// <summary>
		/// Overwrites every column of the row whose pk_Follow equals id with the current fields,
		/// including CreateUser and CreateDate, so fields left at defaults replace stored data.
		/// There is no catch, so errors reach the caller. An id with no row changes nothing and
		/// gives no signal.
		/// </summary>
		public void UpdateData(int id)
    	{
    		SqlConnection conn = new SqlConnection(Connection.ConnString());
      		try
      		{
        		conn.Open();
        	
        		string sql = "update Project_Follow set fk_Project=@fk_Project,fk_Item=@fk_Item,fk_User=@fk_User,fk_Department=@fk_Department,TypeID=@TypeID,StatusID=@StatusID,Title=@Title,Description=@Description,CreateUser=@CreateUser,CreateDate=@CreateDate,ModifyUser=@ModifyUser,ModifyDate=@ModifyDate where pk_Follow=@pk_Follow";

        		SqlCommand cmd = new SqlCommand(sql, conn);
        		
        		cmd.Parameters.Add(new SqlParameter("@fk_Project", SqlDbType.Int));
   		     	cmd.Parameters["@fk_Project"].Value = _fk_Project;
				
				cmd.Parameters.Add(new SqlParameter("@fk_Item", SqlDbType.Int));
   		     	cmd.Parameters["@fk_Item"].Value = _fk_Item;
				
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
   		     	
   		     	cmd.Parameters.Add(new SqlParameter("@CreateUser", SqlDbType.Int));
   		     	cmd.Parameters["@CreateUser"].Value = _CreateUser;
   		     	
   		     	cmd.Parameters.Add(new SqlParameter("@CreateDate", SqlDbType.DateTime));
   		     	cmd.Parameters["@CreateDate"].Value = _CreateDate;
   		     	
   		     	cmd.Parameters.Add(new SqlParameter("@ModifyUser", SqlDbType.Int));
   		     	cmd.Parameters["@ModifyUser"].Value = _ModifyUser;
   		     	
   		     	cmd.Parameters.Add(new SqlParameter("@ModifyDate", SqlDbType.DateTime));
   		     	cmd.Parameters["@ModifyDate"].Value = _ModifyDate;
   		     	
   		     	// The key comes from the id argument, not from the pk_Follow field.
   		     	cmd.Parameters.Add(new SqlParameter("@pk_Follow", SqlDbType.Int));
		     	cmd.Parameters["@pk_Follow"].Value = id;
		     	
   		     	cmd.ExecuteNonQuery();
      		}
      		finally
      		{
        		conn.Close();
      		}
    	}
    	
		/// <summary>
		/// Removes the row whose pk_Follow equals id. The integer is appended to the statement text
		/// and the statement is run through Sql.SqlQuery, with no connection handling in this
		/// method.
		/// </summary>
		public void DeleteData(int id)
    	{
    		Sql.SqlQuery("delete from Project_Follow where pk_Follow=" + id);
    	}
    
	}
}
