/*
 * Maps one row of the Owner_List table onto a plain object and moves it to and from SQL Server.
 * Each property is backed by a private field named after a column; GetData fills those fields from
 * the row with a given pk_Owner, while InsertData and UpdateData send the current field values as
 * typed parameters. Each of these three methods opens its own connection from
 * Connection.ConnString() and closes it in a finally block, so an instance holds no connection
 * between calls. A typical edit loads with GetData, changes properties, then calls UpdateData with
 * the same id.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using SolneLia.Office;

namespace SolneLia.Office.Owner
{
	public class List
	{
		/// <summary>
		/// Each field mirrors one Owner_List column; until GetData or a setter runs, ints are 0,
		/// IsLogin is false and strings are null.
		/// </summary>
		private int _pk_Owner;
		private int _fk_User;
		private int _fk_Department;
		private int _TypeID;
		private int _StatusID;
		private int _ParentID;
		private string _Number;
		private string _Name;
		private string _Contact;
		private int _Sex;
		/// <summary>
		/// Birthday, CreateDate and ModifyDate are held as text rather than DateTime, so they
		/// round-trip through ToString on read and through the provider's string-to-DateTime
		/// conversion on write.
		/// </summary>
		private string _Birthday;
		private string _IDNumber;
		private string _SocialMedia;
		private string _Job;
		private string _Address;
		private string _ImagePath;
		private string _Description;
		private bool _IsLogin;
		private string _Password;
		private int _CreateUser;
		private string _CreateDate;
		private int _ModifyUser;
		private string _ModifyDate;
		/// <summary>
		/// Only GetData writes this field; InsertData returns the new key but does not store it
		/// here.
		/// </summary>
		public int pk_Owner
		{
			get{return _pk_Owner;}
			set{_pk_Owner=value;}
		}
		public int fk_User
		{
			get{return _fk_User;}
			set{_fk_User=value;}
		}
		public int fk_Department
		{
			get{return _fk_Department;}
			set{_fk_Department=value;}
		}
		public int TypeID
		{
			get{return _TypeID;}
			set{_TypeID=value;}
		}
		public int StatusID
		{
			get{return _StatusID;}
			set{_StatusID=value;}
		}
		public int ParentID
		{
			get{return _ParentID;}
			set{_ParentID=value;}
		}
		public string Number
		{
			get{return _Number;}
			set{_Number=value;}
		}
		public string Name
		{
			get{return _Name;}
			set{_Name=value;}
		}
		public string Contact
		{
			get{return _Contact;}
			set{_Contact=value;}
		}
		public int Sex
		{
			get{return _Sex;}
			set{_Sex=value;}
		}
		public string Birthday
		{
			get{return _Birthday;}
			set{_Birthday=value;}
		}
		public string IDNumber
		{
			get{return _IDNumber;}
			set{_IDNumber=value;}
		}
		public string SocialMedia
		{
			get{return _SocialMedia;}
			set{_SocialMedia=value;}
		}
		public string Job
		{
			get{return _Job;}
			set{_Job=value;}
		}
		public string Address
		{
			get{return _Address;}
			set{_Address=value;}
		}
		public string ImagePath
		{
			get{return _ImagePath;}
			set{_ImagePath=value;}
		}
		public string Description
		{
			get{return _Description;}
			set{_Description=value;}
		}
		public bool IsLogin
		{
			get{return _IsLogin;}
			set{_IsLogin=value;}
		}
		public string Password
		{
			get{return _Password;}
			set{_Password=value;}
		}
		public int CreateUser
		{
			get{return _CreateUser;}
			set{_CreateUser=value;}
		}
		public string CreateDate
		{
			get{return _CreateDate;}
			set{_CreateDate=value;}
		}
		public int ModifyUser
		{
			get{return _ModifyUser;}
			set{_ModifyUser=value;}
		}
		public string ModifyDate
		{
			get{return _ModifyDate;}
			set{_ModifyDate=value;}
		}
		/// <summary>
		/// Loads the first row whose pk_Owner equals id into the fields; if no row matches, every
		/// field keeps its previous value and no error is raised, so callers cannot tell a miss
		/// from a hit by the return.
		/// </summary>
		public void GetData(int id)
		{
			SqlConnection conn = new SqlConnection(Connection.ConnString());
			try
			{
				conn.Open();
				string sql = "select * from Owner_List where pk_Owner=@pk_Owner";
				SqlCommand cmd=new SqlCommand(sql,conn);
				cmd.Parameters.Add(new SqlParameter("@pk_Owner",SqlDbType.Int));
				cmd.Parameters["@pk_Owner"].Value=id;
				// The reader is not closed separately; it stays open until conn.Close in the
				// finally block.
				SqlDataReader dr=cmd.ExecuteReader();
				if(dr.Read())
				{
					// Each value goes through ToString first, so a NULL integer column becomes an
					// empty string and Convert.ToInt32 throws a FormatException, which leaves the
					// object partly filled and propagates to the caller.
					_pk_Owner=Convert.ToInt32(dr["pk_Owner"].ToString());
					_fk_User=Convert.ToInt32(dr["fk_User"].ToString());
					_fk_Department=Convert.ToInt32(dr["fk_Department"].ToString());
					_TypeID=Convert.ToInt32(dr["TypeID"].ToString());
					_StatusID=Convert.ToInt32(dr["StatusID"].ToString());
					_ParentID=Convert.ToInt32(dr["ParentID"].ToString());
					_Number=dr["Number"].ToString();
					_Name=dr["Name"].ToString();
					_Contact=dr["Contact"].ToString();
					_Sex=Convert.ToInt32(dr["Sex"].ToString());
					// A NULL Birthday reads back as an empty string, which InsertData and
					// UpdateData turn back into SQL NULL, so an unchanged NULL survives a
					// load-then-save.
					_Birthday=dr["Birthday"].ToString();
					_IDNumber=dr["IDNumber"].ToString();
					_SocialMedia=dr["SocialMedia"].ToString();
					_Job=dr["Job"].ToString();
					_Address=dr["Address"].ToString();
					_ImagePath=dr["ImagePath"].ToString();
					_Description=dr["Description"].ToString();
					// A bit column arrives as a bool whose ToString is "True" or "False", which
					// Convert.ToBoolean parses back, for example true to "True" to true.
					_IsLogin=Convert.ToBoolean(dr["IsLogin"].ToString());
					_Password=dr["Password"].ToString();
					_CreateUser=Convert.ToInt32(dr["CreateUser"].ToString());
					_CreateDate=dr["CreateDate"].ToString();
					_ModifyUser=Convert.ToInt32(dr["ModifyUser"].ToString());
					_ModifyDate=dr["ModifyDate"].ToString();
				}
			}
			finally
			{
				conn.Close();
			}
		}
		/// <summary>
		/// Inserts the fields as a new row, leaving pk_Owner for the database to assign, and
		/// returns that new key, or 0 if anything in the open, insert or key lookup throws.
		/// </summary>
		public int InsertData()
		{
			SqlConnection conn = new SqlConnection(Connection.ConnString());
			try
			{
				conn.Open();
				string sql = "insert into Owner_List(fk_User,fk_Department,TypeID,StatusID,ParentID,Number,Name,Contact,Sex,Birthday,IDNumber,SocialMedia,Job,Address,ImagePath,Description,IsLogin,Password,CreateUser,CreateDate,ModifyUser,ModifyDate) values (@fk_User,@fk_Department,@TypeID,@StatusID,@ParentID,@Number,@Name,@Contact,@Sex,@Birthday,@IDNumber,@SocialMedia,@Job,@Address,@ImagePath,@Description,@IsLogin,@Password,@CreateUser,@CreateDate,@ModifyUser,@ModifyDate)";
				SqlCommand cmd=new SqlCommand(sql,conn);
				cmd.Parameters.Add(new SqlParameter("@fk_User",SqlDbType.Int));
				cmd.Parameters["@fk_User"].Value=_fk_User;
				cmd.Parameters.Add(new SqlParameter("@fk_Department",SqlDbType.Int));
				cmd.Parameters["@fk_Department"].Value=_fk_Department;
				cmd.Parameters.Add(new SqlParameter("@TypeID",SqlDbType.Int));
				cmd.Parameters["@TypeID"].Value=_TypeID;
				cmd.Parameters.Add(new SqlParameter("@StatusID",SqlDbType.Int));
				cmd.Parameters["@StatusID"].Value=_StatusID;
				cmd.Parameters.Add(new SqlParameter("@ParentID",SqlDbType.Int));
				cmd.Parameters["@ParentID"].Value=_ParentID;
				// The declared lengths 50, 200 and 500 set how much of each string is sent as an
				// NVarChar parameter.
				cmd.Parameters.Add(new SqlParameter("@Number",SqlDbType.NVarChar,50));
				cmd.Parameters["@Number"].Value=_Number;
				cmd.Parameters.Add(new SqlParameter("@Name",SqlDbType.NVarChar,50));
				cmd.Parameters["@Name"].Value=_Name;
				cmd.Parameters.Add(new SqlParameter("@Contact",SqlDbType.NVarChar,50));
				cmd.Parameters["@Contact"].Value=_Contact;
				cmd.Parameters.Add(new SqlParameter("@Sex",SqlDbType.Int));
				cmd.Parameters["@Sex"].Value=_Sex;
				cmd.Parameters.Add(new SqlParameter("@Birthday",SqlDbType.DateTime));
				// An empty Birthday string is sent as SQL NULL; any other text must be something
				// the provider can convert to a DateTime.
				if(_Birthday!=""){
					cmd.Parameters["@Birthday"].Value=_Birthday;
				}else{
				cmd.Parameters["@Birthday"].Value=DBNull.Value;
				}
				cmd.Parameters.Add(new SqlParameter("@IDNumber",SqlDbType.NVarChar,50));
				cmd.Parameters["@IDNumber"].Value=_IDNumber;
				cmd.Parameters.Add(new SqlParameter("@SocialMedia",SqlDbType.NVarChar,50));
				cmd.Parameters["@SocialMedia"].Value=_SocialMedia;
				cmd.Parameters.Add(new SqlParameter("@Job",SqlDbType.NVarChar,50));
				cmd.Parameters["@Job"].Value=_Job;
				cmd.Parameters.Add(new SqlParameter("@Address",SqlDbType.NVarChar,50));
				cmd.Parameters["@Address"].Value=_Address;
				cmd.Parameters.Add(new SqlParameter("@ImagePath",SqlDbType.NVarChar,200));
				cmd.Parameters["@ImagePath"].Value=_ImagePath;
				cmd.Parameters.Add(new SqlParameter("@Description",SqlDbType.NVarChar,500));
				cmd.Parameters["@Description"].Value=_Description;
				cmd.Parameters.Add(new SqlParameter("@IsLogin",SqlDbType.Bit));
				cmd.Parameters["@IsLogin"].Value=_IsLogin;
				cmd.Parameters.Add(new SqlParameter("@Password",SqlDbType.NVarChar,50));
				cmd.Parameters["@Password"].Value=_Password;
				cmd.Parameters.Add(new SqlParameter("@CreateUser",SqlDbType.Int));
				cmd.Parameters["@CreateUser"].Value=_CreateUser;
				// Unlike Birthday, CreateDate and ModifyDate are sent as they are, so they must
				// already hold text convertible to a DateTime.
				cmd.Parameters.Add(new SqlParameter("@CreateDate",SqlDbType.DateTime));
				cmd.Parameters["@CreateDate"].Value=_CreateDate;
				cmd.Parameters.Add(new SqlParameter("@ModifyUser",SqlDbType.Int));
				cmd.Parameters["@ModifyUser"].Value=_ModifyUser;
				cmd.Parameters.Add(new SqlParameter("@ModifyDate",SqlDbType.DateTime));
				cmd.Parameters["@ModifyDate"].Value=_ModifyDate;
				cmd.ExecuteNonQuery();
				// The same command and open connection are reused so that @@identity reads the
				// identity value generated by the insert just run in this session; the leftover
				// parameters are ignored by this query.
				cmd.CommandText="select @@identity";
				return Convert.ToInt32(cmd.ExecuteScalar());
			}
			catch{
				// Any exception is swallowed here, so 0 is the only failure signal; the finally
				// block still closes the connection after either return.
				return 0;
			}
			finally
			{
				conn.Close();
			}
		}
		/// <summary>
		/// Overwrites every column of the row matching id with the current fields, including
		/// CreateUser and CreateDate, so all properties should be loaded or set first or defaults
		/// of 0 and null are written; exceptions are not caught and reach the caller.
		/// </summary>
		public void UpdateData(int id)
		{
			SqlConnection conn = new SqlConnection(Connection.ConnString());
			try
			{
				conn.Open();
				string sql = "update Owner_List set fk_User=@fk_User,fk_Department=@fk_Department,TypeID=@TypeID,StatusID=@StatusID,ParentID=@ParentID,Number=@Number,Name=@Name,Contact=@Contact,Sex=@Sex,Birthday=@Birthday,IDNumber=@IDNumber,SocialMedia=@SocialMedia,Job=@Job,Address=@Address,ImagePath=@ImagePath,Description=@Description,IsLogin=@IsLogin,Password=@Password,CreateUser=@CreateUser,CreateDate=@CreateDate,ModifyUser=@ModifyUser,ModifyDate=@ModifyDate where pk_Owner=@pk_Owner";
				SqlCommand cmd=new SqlCommand(sql,conn);
				cmd.Parameters.Add(new SqlParameter("@fk_User",SqlDbType.Int));
				cmd.Parameters["@fk_User"].Value=_fk_User;
				cmd.Parameters.Add(new SqlParameter("@fk_Department",SqlDbType.Int));
				cmd.Parameters["@fk_Department"].Value=_fk_Department;
				cmd.Parameters.Add(new SqlParameter("@TypeID",SqlDbType.Int));
				cmd.Parameters["@TypeID"].Value=_TypeID;
				cmd.Parameters.Add(new SqlParameter("@StatusID",SqlDbType.Int));
				cmd.Parameters["@StatusID"].Value=_StatusID;
				cmd.Parameters.Add(new SqlParameter("@ParentID",SqlDbType.Int));
				cmd.Parameters["@ParentID"].Value=_ParentID;
				cmd.Parameters.Add(new SqlParameter("@Number",SqlDbType.NVarChar,50));
				cmd.Parameters["@Number"].Value=_Number;
				cmd.Parameters.Add(new SqlParameter("@Name",SqlDbType.NVarChar,50));
				cmd.Parameters["@Name"].Value=_Name;
				cmd.Parameters.Add(new SqlParameter("@Contact",SqlDbType.NVarChar,50));
				cmd.Parameters["@Contact"].Value=_Contact;
				cmd.Parameters.Add(new SqlParameter("@Sex",SqlDbType.Int));
				cmd.Parameters["@Sex"].Value=_Sex;
				cmd.Parameters.Add(new SqlParameter("@Birthday",SqlDbType.DateTime));
				// Same empty-to-NULL mapping as in InsertData, so a Birthday loaded as NULL is
				// saved back as NULL.
				if(_Birthday!=""){
					cmd.Parameters["@Birthday"].Value=_Birthday;
				}else{
				cmd.Parameters["@Birthday"].Value=DBNull.Value;
				}
				cmd.Parameters.Add(new SqlParameter("@IDNumber",SqlDbType.NVarChar,50));
				cmd.Parameters["@IDNumber"].Value=_IDNumber;
				cmd.Parameters.Add(new SqlParameter("@SocialMedia",SqlDbType.NVarChar,50));
				cmd.Parameters["@SocialMedia"].Value=_SocialMedia;
				cmd.Parameters.Add(new SqlParameter("@Job",SqlDbType.NVarChar,50));
				cmd.Parameters["@Job"].Value=_Job;
				cmd.Parameters.Add(new SqlParameter("@Address",SqlDbType.NVarChar,50));
				cmd.Parameters["@Address"].Value=_Address;
				cmd.Parameters.Add(new SqlParameter("@ImagePath",SqlDbType.NVarChar,200));
				cmd.Parameters["@ImagePath"].Value=_ImagePath;
				cmd.Parameters.Add(new SqlParameter("@Description",SqlDbType.NVarChar,500));
				cmd.Parameters["@Description"].Value=_Description;
				cmd.Parameters.Add(new SqlParameter("@IsLogin",SqlDbType.Bit));
				cmd.Parameters["@IsLogin"].Value=_IsLogin;
				cmd.Parameters.Add(new SqlParameter("@Password",SqlDbType.NVarChar,50));
				cmd.Parameters["@Password"].Value=_Password;
				cmd.Parameters.Add(new SqlParameter("@CreateUser",SqlDbType.Int));
				cmd.Parameters["@CreateUser"].Value=_CreateUser;
				cmd.Parameters.Add(new SqlParameter("@CreateDate",SqlDbType.DateTime));
				cmd.Parameters["@CreateDate"].Value=_CreateDate;
				cmd.Parameters.Add(new SqlParameter("@ModifyUser",SqlDbType.Int));
				cmd.Parameters["@ModifyUser"].Value=_ModifyUser;
				cmd.Parameters.Add(new SqlParameter("@ModifyDate",SqlDbType.DateTime));
				cmd.Parameters["@ModifyDate"].Value=_ModifyDate;
				// The key comes from the id argument, not from the pk_Owner field, so the row
				// updated is the one named by the caller even if the object was loaded from
				// another.
				cmd.Parameters.Add(new SqlParameter("@pk_Owner",SqlDbType.Int));
				cmd.Parameters["@pk_Owner"].Value=id;
				// If no row has that pk_Owner, the statement affects nothing and the method
				// returns normally.
				cmd.ExecuteNonQuery();
			}
			finally
			{
				conn.Close();
			}
		}
		/// <summary>
		/// Removes the row with the given key by handing a built SQL string to Sql.SqlQuery; no
		/// connection is opened in this method itself.
		/// </summary>
		public void DeleteData(int id)
		{
			// Because id is an int, the text is always a plain number, for example id 42 gives
			// "delete from Owner_List where pk_Owner=42".
			string sql="delete from Owner_List where pk_Owner="+id;
			Sql.SqlQuery(sql);
		}
	}
}
