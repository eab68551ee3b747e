/*
 * Maps one row of the Mail_Send table onto an in-memory object and moves it to and from SQL
 * Server. To add a row, callers fill the properties and call InsertData, which returns the new
 * key. To change a row, callers load it with GetData, change properties, and call UpdateData with
 * the same key to overwrite every column. The insert, load and update methods read and write only
 * the private fields behind the properties, and each opens its own connection, so no setup is
 * shared between calls beyond the connection string. DeleteData removes a row by key through a
 * separate helper.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Newtonsoft.Json;

namespace SolneLia.Office.Mail
{
	/// <summary>
	/// Holds a single mail record. An instance created with new starts with zero keys, false IsSend
	/// and null strings until GetData or the setters fill it.
	/// </summary>
	public class Send
	{
		private int _pk_Send;
		private int _fk_Account;
		private int _fk_Template;
		private int _fk_Group;
		private int _fk_Member;
		private string _MailTo;
		private string _MailCc;
		private string _MailBcc;
		private string _Subject;
		private string _Body;
		private string _ReceiveName;
		private int _TypeID;
		private int _StatusID;
		private bool _IsSend;
		private int _CreateUser;
		/// <summary>
		/// Dates are held as text. GetData stores whatever the reader's value prints as, and both
		/// writes bind this string to a DateTime parameter, so it has to be text the provider can
		/// turn into a date or the command fails.
		/// </summary>
		private string _CreateDate;
		private int _ModifyUser;
		private string _ModifyDate;
		public int pk_Send
		{
			get{return _pk_Send;}
			set{_pk_Send=value;}
		}
		public int fk_Account
		{
			get{return _fk_Account;}
			set{_fk_Account=value;}
		}
		public int fk_Template
		{
			get{return _fk_Template;}
			set{_fk_Template=value;}
		}
		public int fk_Group
		{
			get{return _fk_Group;}
			set{_fk_Group=value;}
		}
		public int fk_Member
		{
			get{return _fk_Member;}
			set{_fk_Member=value;}
		}
		public string MailTo
		{
			get{return _MailTo;}
			set{_MailTo=value;}
		}
		public string MailCc
		{
			get{return _MailCc;}
			set{_MailCc=value;}
		}
		public string MailBcc
		{
			get{return _MailBcc;}
			set{_MailBcc=value;}
		}
		public string Subject
		{
			get{return _Subject;}
			set{_Subject=value;}
		}
		public string Body
		{
			get{return _Body;}
			set{_Body=value;}
		}
		public string ReceiveName
		{
			get{return _ReceiveName;}
			set{_ReceiveName=value;}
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
		public bool IsSend
		{
			get{return _IsSend;}
			set{_IsSend=value;}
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
		//====================================================================================\\
		// Load Data By id Method
		public void GetData(int id)
		{
			// Loads the row whose pk_Send equals id into the fields. When no row matches,
			// dr.Read() is false and every field keeps its earlier value, so on a fresh instance a
			// miss leaves pk_Send at 0.
			SqlConnection conn = new SqlConnection(Connection.ConnString());
			try
			{
				conn.Open();
				string queryString = "select * from Mail_Send where pk_Send=@pk_Send";
				SqlCommand cmd = new SqlCommand(queryString, conn);

				cmd.Parameters.Add(new SqlParameter("@pk_Send", SqlDbType.Int));
				cmd.Parameters["@pk_Send"].Value = id;
				SqlDataReader dr = cmd.ExecuteReader();
				if (dr.Read())
				{
					// Every number goes through ToString and then Convert.ToInt32. A NULL in any
					// of these columns prints as an empty string and throws FormatException, and
					// the fields set before it keep their new values.
					_pk_Send = Convert.ToInt32(dr["pk_Send"].ToString());
					_fk_Account = Convert.ToInt32(dr["fk_Account"].ToString());
					_fk_Template = Convert.ToInt32(dr["fk_Template"].ToString());
					_fk_Group = Convert.ToInt32(dr["fk_Group"].ToString());
					_fk_Member = Convert.ToInt32(dr["fk_Member"].ToString());
					_MailTo = dr["MailTo"].ToString();
					_MailCc = dr["MailCc"].ToString();
					_MailBcc = dr["MailBcc"].ToString();
					_Subject = dr["Subject"].ToString();
					_Body = dr["Body"].ToString();
					_ReceiveName = dr["ReceiveName"].ToString();
					_TypeID = Convert.ToInt32(dr["TypeID"].ToString());
					_StatusID = Convert.ToInt32(dr["StatusID"].ToString());
					// A bit column prints as "True" or "False", which Convert.ToBoolean parses
					// back.
					_IsSend = Convert.ToBoolean(dr["IsSend"].ToString());
					_CreateUser = Convert.ToInt32(dr["CreateUser"].ToString());
					_CreateDate = dr["CreateDate"].ToString();
					_ModifyUser = Convert.ToInt32(dr["ModifyUser"].ToString());
					_ModifyDate = dr["ModifyDate"].ToString();
				}
			}
			finally
			{
				// Closing in finally releases the connection even when the read or a conversion
				// throws; the exception still reaches the caller.
				conn.Close();
			}

		}

		//====================================================================================\\
		// Insert Data Method
		public int InsertData()
		{
			// Adds a row from the current field values and returns its new key, or 0 on any
			// failure. pk_Send is not written, so the database supplies that column, and the field
			// itself is not updated with the returned key.
			SqlConnection conn = new SqlConnection(Connection.ConnString()); 
			try 
			{
				conn.Open();
				string queryString = "insert into Mail_Send(fk_Account,fk_Template,fk_Group,fk_Member,MailTo,MailCc,MailBcc,Subject,Body,ReceiveName,TypeID,StatusID,IsSend,CreateUser,CreateDate,ModifyUser,ModifyDate) values (@fk_Account,@fk_Template,@fk_Group,@fk_Member,@MailTo,@MailCc,@MailBcc,@Subject,@Body,@ReceiveName,@TypeID,@StatusID,@IsSend,@CreateUser,@CreateDate,@ModifyUser,@ModifyDate)";
				SqlCommand cmd = new SqlCommand(queryString, conn);
				
				
				
				cmd.Parameters.Add(new SqlParameter("@fk_Account", SqlDbType.Int));
				cmd.Parameters["@fk_Account"].Value = _fk_Account;
				cmd.Parameters.Add(new SqlParameter("@fk_Template", SqlDbType.Int));
				cmd.Parameters["@fk_Template"].Value = _fk_Template;
				cmd.Parameters.Add(new SqlParameter("@fk_Group", SqlDbType.Int));
				cmd.Parameters["@fk_Group"].Value = _fk_Group;
				cmd.Parameters.Add(new SqlParameter("@fk_Member", SqlDbType.Int));
				cmd.Parameters["@fk_Member"].Value = _fk_Member;
				// Strings longer than the declared size are cut to that length when sent: 200
				// here, 1000 for Cc and Bcc. Body uses -1, which means nvarchar(max) with no cap.
				cmd.Parameters.Add(new SqlParameter("@MailTo", SqlDbType.NVarChar, 200));
				cmd.Parameters["@MailTo"].Value = _MailTo;
				cmd.Parameters.Add(new SqlParameter("@MailCc", SqlDbType.NVarChar, 1000));
				cmd.Parameters["@MailCc"].Value = _MailCc;
				cmd.Parameters.Add(new SqlParameter("@MailBcc", SqlDbType.NVarChar, 1000));
				cmd.Parameters["@MailBcc"].Value = _MailBcc;
				cmd.Parameters.Add(new SqlParameter("@Subject", SqlDbType.NVarChar, 200));
				cmd.Parameters["@Subject"].Value = _Subject;
				cmd.Parameters.Add(new SqlParameter("@Body", SqlDbType.NVarChar, -1));
				cmd.Parameters["@Body"].Value = _Body;
				cmd.Parameters.Add(new SqlParameter("@ReceiveName", SqlDbType.NVarChar, 200));
				cmd.Parameters["@ReceiveName"].Value = _ReceiveName;
				cmd.Parameters.Add(new SqlParameter("@TypeID", SqlDbType.Int));
				cmd.Parameters["@TypeID"].Value = _TypeID;
				cmd.Parameters.Add(new SqlParameter("@StatusID", SqlDbType.Int));
				cmd.Parameters["@StatusID"].Value = _StatusID;
				cmd.Parameters.Add(new SqlParameter("@IsSend", SqlDbType.Bit));
				cmd.Parameters["@IsSend"].Value = _IsSend;
				cmd.Parameters.Add(new SqlParameter("@CreateUser", SqlDbType.Int));
				cmd.Parameters["@CreateUser"].Value = _CreateUser;
				// The string field is converted to a date when the command runs. An unparseable
				// value throws, which the catch below turns into 0.
				cmd.Parameters.Add(new SqlParameter("@CreateDate", SqlDbType.DateTime));
				cmd.Parameters["@CreateDate"].Value = _CreateDate;
				cmd.Parameters.Add(new SqlParameter("@ModifyUser", SqlDbType.Int));
				cmd.Parameters["@ModifyUser"].Value = _ModifyUser;
				cmd.Parameters.Add(new SqlParameter("@ModifyDate", SqlDbType.DateTime));
				cmd.Parameters["@ModifyDate"].Value = _ModifyDate;
                cmd.ExecuteNonQuery();

                // Reusing the same command and still-open connection keeps the identity query in
                // the session that did the insert, so it returns the key just created. The
                // parameters stay attached but this text does not use them.
                cmd.CommandText = "select @@identity";
                return Convert.ToInt32(cmd.ExecuteScalar());

            }
            catch
            {
                // Any exception, from opening the connection to converting the key, is swallowed
                // here, so 0 is the only sign of failure; the finally still closes the connection.
                return 0;
            }
            finally
			{
				conn.Close();
			}

        }
		
		//====================================================================================\\
		// Update Data Method
		public void UpdateData(int id)
		{
			// Overwrites every column of the row whose pk_Send equals id with the current fields,
			// including CreateUser and CreateDate, so those must hold the loaded values, for
			// example from GetData, or they are replaced. The id argument, not the pk_Send field,
			// picks the row. If no row matches, nothing changes and no error is raised. Unlike
			// InsertData, exceptions here propagate to the caller.
			SqlConnection conn = new SqlConnection(Connection.ConnString()); 
			try 
			{
				conn.Open();
				string queryString = "update Mail_Send set fk_Account=@fk_Account,fk_Template=@fk_Template,fk_Group=@fk_Group,fk_Member=@fk_Member,MailTo=@MailTo,MailCc=@MailCc,MailBcc=@MailBcc,Subject=@Subject,Body=@Body,ReceiveName=@ReceiveName,TypeID=@TypeID,StatusID=@StatusID,IsSend=@IsSend,CreateUser=@CreateUser,CreateDate=@CreateDate,ModifyUser=@ModifyUser,ModifyDate=@ModifyDate where pk_Send=@pk_Send";
				SqlCommand cmd = new SqlCommand(queryString, conn);
				
				
				
				cmd.Parameters.Add(new SqlParameter("@fk_Account", SqlDbType.Int));
				cmd.Parameters["@fk_Account"].Value = _fk_Account;
				cmd.Parameters.Add(new SqlParameter("@fk_Template", SqlDbType.Int));
				cmd.Parameters["@fk_Template"].Value = _fk_Template;
				cmd.Parameters.Add(new SqlParameter("@fk_Group", SqlDbType.Int));
				cmd.Parameters["@fk_Group"].Value = _fk_Group;
				cmd.Parameters.Add(new SqlParameter("@fk_Member", SqlDbType.Int));
				cmd.Parameters["@fk_Member"].Value = _fk_Member;
				cmd.Parameters.Add(new SqlParameter("@MailTo", SqlDbType.NVarChar, 200));
				cmd.Parameters["@MailTo"].Value = _MailTo;
				cmd.Parameters.Add(new SqlParameter("@MailCc", SqlDbType.NVarChar, 1000));
				cmd.Parameters["@MailCc"].Value = _MailCc;
				cmd.Parameters.Add(new SqlParameter("@MailBcc", SqlDbType.NVarChar, 1000));
				cmd.Parameters["@MailBcc"].Value = _MailBcc;
				cmd.Parameters.Add(new SqlParameter("@Subject", SqlDbType.NVarChar, 200));
				cmd.Parameters["@Subject"].Value = _Subject;
				cmd.Parameters.Add(new SqlParameter("@Body", SqlDbType.NVarChar, -1));
				cmd.Parameters["@Body"].Value = _Body;
				cmd.Parameters.Add(new SqlParameter("@ReceiveName", SqlDbType.NVarChar, 200));
				cmd.Parameters["@ReceiveName"].Value = _ReceiveName;
				cmd.Parameters.Add(new SqlParameter("@TypeID", SqlDbType.Int));
				cmd.Parameters["@TypeID"].Value = _TypeID;
				cmd.Parameters.Add(new SqlParameter("@StatusID", SqlDbType.Int));
				cmd.Parameters["@StatusID"].Value = _StatusID;
				cmd.Parameters.Add(new SqlParameter("@IsSend", SqlDbType.Bit));
				cmd.Parameters["@IsSend"].Value = _IsSend;
				cmd.Parameters.Add(new SqlParameter("@CreateUser", SqlDbType.Int));
				cmd.Parameters["@CreateUser"].Value = _CreateUser;
				cmd.Parameters.Add(new SqlParameter("@CreateDate", SqlDbType.DateTime));
				cmd.Parameters["@CreateDate"].Value = _CreateDate;
				cmd.Parameters.Add(new SqlParameter("@ModifyUser", SqlDbType.Int));
				cmd.Parameters["@ModifyUser"].Value = _ModifyUser;
				cmd.Parameters.Add(new SqlParameter("@ModifyDate", SqlDbType.DateTime));
				cmd.Parameters["@ModifyDate"].Value = _ModifyDate;
				// The key parameter is added last; parameters are matched by name, so its position
				// among the others does not matter.
				cmd.Parameters.Add(new SqlParameter("@pk_Send", SqlDbType.Int));
				cmd.Parameters["@pk_Send"].Value = id;
				cmd.ExecuteNonQuery();
			}
			finally
			{
				conn.Close();
			}
		}
		//====================================================================================\\
		// Delete Data Method
		public void DeleteData(int id)
		{
			// Builds the statement by appending id to the text, so id 42 gives "delete from
			// Mail_Send where pk_Send=42", and passes it to Sql.SqlQuery. Nothing comes back to
			// the caller, so a missing row goes unnoticed here.
			Sql.SqlQuery("delete from Mail_Send where pk_Send="+id);
		}
	}

}
