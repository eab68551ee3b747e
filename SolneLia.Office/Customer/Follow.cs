/*
 * Maps one row of the Customer_Follow table onto private fields with matching properties and moves
 * it to and from SQL Server with ADO.NET. GetData fills the fields from the row whose key equals
 * the given id. InsertData writes the fields as a new row and returns its identity. UpdateData
 * overwrites that row's columns from the fields, and DeleteData removes the row. The fields are
 * the state all four share: reads fill them and writes read them, so an edit normally loads with
 * GetData, changes properties, then calls UpdateData. GetData, InsertData and UpdateData each open
 * their own connection and close it in a finally block.
 */
using System;
using System.Data;
using System.Data.SqlClient;



namespace SolneLia.Office.Customer
{
	public class Follow
	{	
		/// <summary>
		/// Primary key, set by GetData; neither InsertData nor UpdateData sends it, so assigning it
		/// never changes the database.
		/// </summary>
		private int _pk_Follow;
		private int _fk_Customer;
		private int _fk_User;
		private int _fk_Department;
		private int _TypeID;
		private int _StatusID;
		private string _Title;
		private string _Description;
		/// <summary>
		/// Dates are kept as strings: GetData stores the reader value's ToString, and the writers
		/// hand these strings to DateTime parameters, so they must convert to a date when the
		/// command runs.
		/// </summary>
		private string _FollowDate;
		private string _NextFollow;
		private string _Remark;
		/// <summary>
		/// Audit columns get no defaults here; whatever the fields hold is written by both
		/// InsertData and UpdateData.
		/// </summary>
		private int _CreateUser;
		private string _CreateDate;
		private int _ModifyUser;
		private string _ModifyDate;

		public int pk_Follow 
		{
			get { return _pk_Follow; }
			set { _pk_Follow = value; }
		}
		
		public int fk_Customer 
		{
			get { return _fk_Customer; }
			set { _fk_Customer = value; }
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
		
		public string FollowDate 
		{
			get { return _FollowDate; }
			set { _FollowDate = value; }
		}
		
		public string NextFollow 
		{
			get { return _NextFollow; }
			set { _NextFollow = value; }
		}
		
		public string Remark 
		{
			get { return _Remark; }
			set { _Remark = value; }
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
		/// Loads the row whose pk_Follow equals id into the fields. When no row matches, Read
		/// returns false and every field keeps its previous value, so a miss shows only as
		/// pk_Follow not changing (0 on a new instance).
		/// </summary>
		public void GetData(int id) 
		{
			SqlConnection _conn = new SqlConnection(Connection.ConnString());
			try
			{
				_conn.Open();
				string SqlQuery = "select * from Customer_Follow where pk_Follow=@pk_Follow";
				SqlCommand cmdQuery = new SqlCommand (SqlQuery , _conn);
				// The key travels as a typed Int parameter, not as query text.
				cmdQuery.Parameters.Add(new SqlParameter("@pk_Follow", SqlDbType.Int));
				cmdQuery.Parameters["@pk_Follow"].Value = id;
				SqlDataReader drQuery = cmdQuery.ExecuteReader();
				// Only the first returned row is used.
				if (drQuery.Read()) 
				{
					 // Integer columns go through ToString and Convert.ToInt32; a NULL column
					 // gives DBNull, whose ToString is empty, so Convert throws FormatException
					 // and the load stops with earlier fields already assigned.
					 _pk_Follow = Convert.ToInt32(drQuery["pk_Follow"].ToString());
					 _fk_Customer = Convert.ToInt32(drQuery["fk_Customer"].ToString());
					 _fk_User = Convert.ToInt32(drQuery["fk_User"].ToString());
					 _fk_Department = Convert.ToInt32(drQuery["fk_Department"].ToString());
					 _TypeID = Convert.ToInt32(drQuery["TypeID"].ToString());
					 _StatusID = Convert.ToInt32(drQuery["StatusID"].ToString());
					 // A NULL string column is stored as an empty string, because DBNull.ToString
					 // returns empty.
					 _Title = drQuery["Title"].ToString();
					 _Description = drQuery["Description"].ToString();
					 // The date becomes text in the current culture's default DateTime format,
					 // which is the form the writers later convert back.
					 _FollowDate = drQuery["FollowDate"].ToString();
					 _NextFollow = drQuery["NextFollow"].ToString();
					 _Remark = drQuery["Remark"].ToString();
					 _CreateUser = Convert.ToInt32(drQuery["CreateUser"].ToString());
					 _CreateDate = drQuery["CreateDate"].ToString();
					 _ModifyUser = Convert.ToInt32(drQuery["ModifyUser"].ToString());
					 _ModifyDate = drQuery["ModifyDate"].ToString();
				}
			}			
			finally
			{
				 // Runs on success and on exception, so the connection is released even when a
				 // conversion above throws.
				 _conn.Close();
			}
		}

		/// <summary>
		/// Inserts the fields as a new row and returns the new identity value; any exception, from
		/// opening the connection to a date string that will not convert, is caught and 0 is
		/// returned instead.
		/// </summary>
		public int InsertData() 
		{
			SqlConnection _conn = new SqlConnection(Connection.ConnString());
			try
			{
				_conn.Open();
				// pk_Follow is not in the column list, so the database assigns the key.
				string SqlQuery = "insert into Customer_Follow(fk_Customer,fk_User,fk_Department,TypeID,StatusID,Title,Description,FollowDate,NextFollow,Remark,CreateUser,CreateDate,ModifyUser,ModifyDate)";
				SqlQuery += " values (@fk_Customer,@fk_User,@fk_Department,@TypeID,@StatusID,@Title,@Description,@FollowDate,@NextFollow,@Remark,@CreateUser,@CreateDate,@ModifyUser,@ModifyDate)";
				SqlCommand cmdInsert = new SqlCommand (SqlQuery , _conn);
				cmdInsert.Parameters.Add(new SqlParameter("@fk_Customer", SqlDbType.Int));
				cmdInsert.Parameters["@fk_Customer"].Value = _fk_Customer;
				cmdInsert.Parameters.Add(new SqlParameter("@fk_User", SqlDbType.Int));
				cmdInsert.Parameters["@fk_User"].Value = _fk_User;
				cmdInsert.Parameters.Add(new SqlParameter("@fk_Department", SqlDbType.Int));
				cmdInsert.Parameters["@fk_Department"].Value = _fk_Department;
				cmdInsert.Parameters.Add(new SqlParameter("@TypeID", SqlDbType.Int));
				cmdInsert.Parameters["@TypeID"].Value = _TypeID;
				cmdInsert.Parameters.Add(new SqlParameter("@StatusID", SqlDbType.Int));
				cmdInsert.Parameters["@StatusID"].Value = _StatusID;
				cmdInsert.Parameters.Add(new SqlParameter("@Title", SqlDbType.NVarChar,100));
				cmdInsert.Parameters["@Title"].Value = _Title;
				// A size of -1 declares nvarchar(max).
				cmdInsert.Parameters.Add(new SqlParameter("@Description", SqlDbType.NVarChar,-1));
				cmdInsert.Parameters["@Description"].Value = _Description;
				cmdInsert.Parameters.Add(new SqlParameter("@FollowDate", SqlDbType.DateTime));
				cmdInsert.Parameters["@FollowDate"].Value = _FollowDate;
				cmdInsert.Parameters.Add(new SqlParameter("@NextFollow", SqlDbType.DateTime));
				cmdInsert.Parameters["@NextFollow"].Value = _NextFollow;
				cmdInsert.Parameters.Add(new SqlParameter("@Remark", SqlDbType.NVarChar,500));
				cmdInsert.Parameters["@Remark"].Value = _Remark;
				cmdInsert.Parameters.Add(new SqlParameter("@CreateUser", SqlDbType.Int));
				cmdInsert.Parameters["@CreateUser"].Value = _CreateUser;
				cmdInsert.Parameters.Add(new SqlParameter("@CreateDate", SqlDbType.DateTime));
				cmdInsert.Parameters["@CreateDate"].Value = _CreateDate;
				cmdInsert.Parameters.Add(new SqlParameter("@ModifyUser", SqlDbType.Int));
				cmdInsert.Parameters["@ModifyUser"].Value = _ModifyUser;
				cmdInsert.Parameters.Add(new SqlParameter("@ModifyDate", SqlDbType.DateTime));
				cmdInsert.Parameters["@ModifyDate"].Value = _ModifyDate;
				cmdInsert.ExecuteNonQuery();
				// @@identity returns the last identity value made in the session, so it has to run
				// on this same open connection right after the insert; the old parameters stay
				// attached but the new text does not use them.
				cmdInsert.CommandText = "select @@identity";
				// @@identity comes back as a decimal and is narrowed to int, e.g. 57 becomes 57.
				return Convert.ToInt32(cmdInsert.ExecuteScalar());
			}
			catch
			{
				 // 0 is the failure value, so callers should read 0 as no row created.
				 return 0;
			}   
			finally
			{
				 _conn.Close();
			}
		}

		
		/// <summary>
		/// Overwrites the row with key id from the fields, including CreateUser and CreateDate, so
		/// the instance should be filled by GetData first or those columns take whatever the fields
		/// hold. The id argument, not pk_Follow, picks the row; exceptions propagate, unlike
		/// InsertData.
		/// </summary>
		public void UpdateData(int id) 
		{
			SqlConnection _conn = new SqlConnection(Connection.ConnString());
			try
			{
				_conn.Open();
				string SqlQuery = "update Customer_Follow set fk_Customer=@fk_Customer,fk_User=@fk_User,fk_Department=@fk_Department,TypeID=@TypeID,StatusID=@StatusID,Title=@Title,Description=@Description,FollowDate=@FollowDate,NextFollow=@NextFollow,Remark=@Remark,CreateUser=@CreateUser,CreateDate=@CreateDate,ModifyUser=@ModifyUser,ModifyDate=@ModifyDate where pk_Follow=@pk_Follow";
				SqlCommand cmdUpdate = new SqlCommand (SqlQuery , _conn);
				cmdUpdate.Parameters.Add(new SqlParameter("@fk_Customer", SqlDbType.Int));
				cmdUpdate.Parameters["@fk_Customer"].Value = _fk_Customer;
				cmdUpdate.Parameters.Add(new SqlParameter("@fk_User", SqlDbType.Int));
				cmdUpdate.Parameters["@fk_User"].Value = _fk_User;
				cmdUpdate.Parameters.Add(new SqlParameter("@fk_Department", SqlDbType.Int));
				cmdUpdate.Parameters["@fk_Department"].Value = _fk_Department;
				cmdUpdate.Parameters.Add(new SqlParameter("@TypeID", SqlDbType.Int));
				cmdUpdate.Parameters["@TypeID"].Value = _TypeID;
				cmdUpdate.Parameters.Add(new SqlParameter("@StatusID", SqlDbType.Int));
				cmdUpdate.Parameters["@StatusID"].Value = _StatusID;
				cmdUpdate.Parameters.Add(new SqlParameter("@Title", SqlDbType.NVarChar,100));
				cmdUpdate.Parameters["@Title"].Value = _Title;
				cmdUpdate.Parameters.Add(new SqlParameter("@Description", SqlDbType.NVarChar,-1));
				cmdUpdate.Parameters["@Description"].Value = _Description;
				cmdUpdate.Parameters.Add(new SqlParameter("@FollowDate", SqlDbType.DateTime));
				cmdUpdate.Parameters["@FollowDate"].Value = _FollowDate;
				cmdUpdate.Parameters.Add(new SqlParameter("@NextFollow", SqlDbType.DateTime));
				cmdUpdate.Parameters["@NextFollow"].Value = _NextFollow;
				cmdUpdate.Parameters.Add(new SqlParameter("@Remark", SqlDbType.NVarChar,500));
				cmdUpdate.Parameters["@Remark"].Value = _Remark;
				cmdUpdate.Parameters.Add(new SqlParameter("@CreateUser", SqlDbType.Int));
				cmdUpdate.Parameters["@CreateUser"].Value = _CreateUser;
				cmdUpdate.Parameters.Add(new SqlParameter("@CreateDate", SqlDbType.DateTime));
				cmdUpdate.Parameters["@CreateDate"].Value = _CreateDate;
				cmdUpdate.Parameters.Add(new SqlParameter("@ModifyUser", SqlDbType.Int));
				cmdUpdate.Parameters["@ModifyUser"].Value = _ModifyUser;
				cmdUpdate.Parameters.Add(new SqlParameter("@ModifyDate", SqlDbType.DateTime));
				cmdUpdate.Parameters["@ModifyDate"].Value = _ModifyDate;
				cmdUpdate.Parameters.Add(new SqlParameter("@pk_Follow", SqlDbType.Int));
				cmdUpdate.Parameters["@pk_Follow"].Value = id;
				// The affected-row count is ignored, so an id with no row completes without any
				// sign.
				cmdUpdate.ExecuteNonQuery();
			}			
			finally
			{
				 _conn.Close();
			}               
		}

		
		/// <summary>
		/// Deletes by key through the Sql.SqlQuery helper; id is an int, so only its digits, plus a
		/// minus sign when negative, are joined into the statement text.
		/// </summary>
		public void DeleteData(int id) 
		{			
			Sql.SqlQuery("delete from Customer_Follow where pk_Follow=" + id);
		}

	}
}
