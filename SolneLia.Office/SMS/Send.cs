/*
 * Maps one row of the SMS_Send table onto an in-memory object and back through ADO.NET SqlClient.
 * InsertData writes the current field values as a new row and returns its identity. GetData(id)
 * loads a row into the private fields, UpdateData(id) writes every field back over the row with
 * that key, and DeleteData(id) removes it. Each method opens its own connection from
 * Connection.ConnString() and closes it in a finally block, so only the field values carry over
 * between calls. To change a row, call GetData, set the properties, then call UpdateData with the
 * same id, because UpdateData overwrites all fifteen non-key columns.
 */
using System;
using System.Web;
using System.Data;

namespace SolneLia.Office.SMS
{
	public class Send
	{
		/// <summary>
		/// Filled by GetData or by the setter; InsertData neither sends nor updates it, and
		/// UpdateData and DeleteData take the key as an argument instead.
		/// </summary>
		private int _pk_Send;
		private int _fk_SMS;
		private int _fk_Template;
		private int _fk_Group;
		private int _fk_Member;
		private string _SendTo;
		private string _Title;
		private string _Body;
		private string _ReceiveName;
		private int _TypeID;
		private int _StatusID;
		private bool _IsSend;
		private int _CreateUser;
		/// <summary>
		/// Dates are held as text: GetData stores the reader value's ToString output, and the write
		/// methods pass this text to a DateTime parameter, so it must be a string that can be
		/// turned into a date.
		/// </summary>
		private string _CreateDate;
		private int _ModifyUser;
		private string _ModifyDate;
		public int pk_Send
		{
			get{ return _pk_Send; }
			set{ _pk_Send = value; }
		}
		public int fk_SMS
		{
			get{ return _fk_SMS; }
			set{ _fk_SMS = value; }
		}
		public int fk_Template
		{
			get{ return _fk_Template; }
			set{ _fk_Template = value; }
		}
		public int fk_Group
		{
			get{ return _fk_Group; }
			set{ _fk_Group = value; }
		}
		public int fk_Member
		{
			get{ return _fk_Member; }
			set{ _fk_Member = value; }
		}
		public string SendTo
		{
			get{ return _SendTo; }
			set{ _SendTo = value; }
		}
		public string Title
		{
			get{ return _Title; }
			set{ _Title = value; }
		}
		public string Body
		{
			get{ return _Body; }
			set{ _Body = value; }
		}
		public string ReceiveName
		{
			get{ return _ReceiveName; }
			set{ _ReceiveName = value; }
		}
		public int TypeID
		{
			get{ return _TypeID; }
			set{ _TypeID = value; }
		}
		public int StatusID
		{
			get{ return _StatusID; }
			set{ _StatusID = value; }
		}
		public bool IsSend
		{
			get{ return _IsSend; }
			set{ _IsSend = value; }
		}
		public int CreateUser
		{
			get{ return _CreateUser; }
			set{ _CreateUser = value; }
		}
		public string CreateDate
		{
			get{ return _CreateDate; }
			set{ _CreateDate = value; }
		}
		public int ModifyUser
		{
			get{ return _ModifyUser; }
			set{ _ModifyUser = value; }
		}
		public string ModifyDate
		{
			get{ return _ModifyDate; }
			set{ _ModifyDate = value; }
		}
		/// <summary>
		/// Loads the row whose pk_Send equals id into the fields, using only the first row read. If
		/// no row matches, every field keeps its earlier value and nothing is thrown, so set
		/// pk_Send to 0 beforehand and check it afterwards to detect a miss.
		/// </summary>
		public void GetData(int id)
		{
			System.Data.SqlClient.SqlConnection conn = new System.Data.SqlClient.SqlConnection(Connection.ConnString());
			try 
			{
				conn.Open();
				string strSql;
				strSql = "select * from SMS_Send where pk_Send=@pk_Send";
				System.Data.SqlClient.SqlCommand cmd = new System.Data.SqlClient.SqlCommand(strSql, conn);
				cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@pk_Send", System.Data.SqlDbType.Int));
				cmd.Parameters["@pk_Send"].Value = id;
				System.Data.SqlClient.SqlDataReader dr = cmd.ExecuteReader();
				// The reader is not closed on its own; closing the connection in the finally block
				// ends it.
				if(dr.Read())
				{
					// Integer columns go through ToString and Convert.ToInt32. A database NULL
					// becomes an empty string, which Convert.ToInt32 rejects with a
					// FormatException; the exception leaves the method after the connection is
					// closed, and the fields assigned before it stay overwritten.
					_pk_Send = Convert.ToInt32(dr["pk_Send"].ToString());
					_fk_SMS = Convert.ToInt32(dr["fk_SMS"].ToString());
					_fk_Template = Convert.ToInt32(dr["fk_Template"].ToString());
					_fk_Group = Convert.ToInt32(dr["fk_Group"].ToString());
					_fk_Member = Convert.ToInt32(dr["fk_Member"].ToString());
					_SendTo = dr["SendTo"].ToString();
					_Title = dr["Title"].ToString();
					_Body = dr["Body"].ToString();
					_ReceiveName = dr["ReceiveName"].ToString();
					_TypeID = Convert.ToInt32(dr["TypeID"].ToString());
					_StatusID = Convert.ToInt32(dr["StatusID"].ToString());
					// Parses the text of the bit value, so "True" gives true; a NULL gives an
					// empty string and throws.
					_IsSend = Convert.ToBoolean(dr["IsSend"].ToString());
					_CreateUser = Convert.ToInt32(dr["CreateUser"].ToString());
					// If the column holds a date, its text is DateTime.ToString under the current
					// culture, so the format depends on the culture the code runs with.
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
		/// Inserts the fields as a new row and returns the new key. It returns 0 when anything in
		/// the try block throws, such as a failed open, a value that cannot become a date, or a
		/// rejected insert, and the exception itself is discarded. The caller must keep the
		/// returned id because _pk_Send is not updated.
		/// </summary>
		public int InsertData()
		{
			System.Data.SqlClient.SqlConnection conn = new System.Data.SqlClient.SqlConnection(Connection.ConnString());
			try
			{
				conn.Open();
				string strSql;
				// Values are passed as they stand and are not turned into DBNull, so string fields
				// that are still null do not become database NULLs; set them before the call.
				strSql = "insert into SMS_Send(fk_SMS,fk_Template,fk_Group,fk_Member,SendTo,Title,Body,ReceiveName,TypeID,StatusID,IsSend,CreateUser,CreateDate,ModifyUser,ModifyDate) values (@fk_SMS,@fk_Template,@fk_Group,@fk_Member,@SendTo,@Title,@Body,@ReceiveName,@TypeID,@StatusID,@IsSend,@CreateUser,@CreateDate,@ModifyUser,@ModifyDate)";
				System.Data.SqlClient.SqlCommand cmd = new System.Data.SqlClient.SqlCommand(strSql, conn);
				cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@fk_SMS", System.Data.SqlDbType.Int));
				cmd.Parameters["@fk_SMS"].Value = _fk_SMS;
				cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@fk_Template", System.Data.SqlDbType.Int));
				cmd.Parameters["@fk_Template"].Value = _fk_Template;
				cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@fk_Group", System.Data.SqlDbType.Int));
				cmd.Parameters["@fk_Group"].Value = _fk_Group;
				cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@fk_Member", System.Data.SqlDbType.Int));
				cmd.Parameters["@fk_Member"].Value = _fk_Member;
				// With a fixed Size, a longer string is cut to that many characters before it is
				// sent, so a 250-character SendTo arrives as its first 200.
				cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@SendTo", System.Data.SqlDbType.NVarChar, 200));
				cmd.Parameters["@SendTo"].Value = _SendTo;
				cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Title", System.Data.SqlDbType.NVarChar, 100));
				cmd.Parameters["@Title"].Value = _Title;
				cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Body", System.Data.SqlDbType.NVarChar, 1000));
				cmd.Parameters["@Body"].Value = _Body;
				cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@ReceiveName", System.Data.SqlDbType.NVarChar, 200));
				cmd.Parameters["@ReceiveName"].Value = _ReceiveName;
				cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@TypeID", System.Data.SqlDbType.Int));
				cmd.Parameters["@TypeID"].Value = _TypeID;
				cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@StatusID", System.Data.SqlDbType.Int));
				cmd.Parameters["@StatusID"].Value = _StatusID;
				cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@IsSend", System.Data.SqlDbType.Bit));
				cmd.Parameters["@IsSend"].Value = _IsSend;
				cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@CreateUser", System.Data.SqlDbType.Int));
				cmd.Parameters["@CreateUser"].Value = _CreateUser;
				// The string held in _CreateDate is converted to a date only when the command
				// runs; a text that does not parse makes ExecuteNonQuery throw, and the catch then
				// returns 0.
				cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@CreateDate", System.Data.SqlDbType.DateTime));
				cmd.Parameters["@CreateDate"].Value = _CreateDate;
				cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@ModifyUser", System.Data.SqlDbType.Int));
				cmd.Parameters["@ModifyUser"].Value = _ModifyUser;
				cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@ModifyDate", System.Data.SqlDbType.DateTime));
				cmd.Parameters["@ModifyDate"].Value = _ModifyDate;
				cmd.ExecuteNonQuery();
				// The same command is reused on the still-open connection because @@identity is
				// scoped to the session. It must run before conn.Close to return the key generated
				// by this insert.
				cmd.CommandText = "select @@identity";
				// @@identity comes back as a decimal, which Convert.ToInt32 narrows. If no
				// identity was generated the value is DBNull, which throws, so the catch returns
				// 0.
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
		/// Writes all fifteen non-key columns, including CreateUser and CreateDate, of the row
		/// whose pk_Send equals id. Unlike InsertData it has no catch, so failures reach the caller
		/// after the connection is closed. An id with no row updates nothing and raises no error.
		/// </summary>
		public void UpdateData(int id)
		{
			System.Data.SqlClient.SqlConnection conn = new System.Data.SqlClient.SqlConnection(Connection.ConnString());
			try
			{
				conn.Open();
				string strSql;
				strSql = "update SMS_Send set fk_SMS=@fk_SMS,fk_Template=@fk_Template,fk_Group=@fk_Group,fk_Member=@fk_Member,SendTo=@SendTo,Title=@Title,Body=@Body,ReceiveName=@ReceiveName,TypeID=@TypeID,StatusID=@StatusID,IsSend=@IsSend,CreateUser=@CreateUser,CreateDate=@CreateDate,ModifyUser=@ModifyUser,ModifyDate=@ModifyDate where pk_Send=@pk_Send";
				System.Data.SqlClient.SqlCommand cmd = new System.Data.SqlClient.SqlCommand(strSql, conn);
				cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@fk_SMS", System.Data.SqlDbType.Int));
				cmd.Parameters["@fk_SMS"].Value = _fk_SMS;
				cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@fk_Template", System.Data.SqlDbType.Int));
				cmd.Parameters["@fk_Template"].Value = _fk_Template;
				cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@fk_Group", System.Data.SqlDbType.Int));
				cmd.Parameters["@fk_Group"].Value = _fk_Group;
				cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@fk_Member", System.Data.SqlDbType.Int));
				cmd.Parameters["@fk_Member"].Value = _fk_Member;
				cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@SendTo", System.Data.SqlDbType.NVarChar, 200));
				cmd.Parameters["@SendTo"].Value = _SendTo;
				cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Title", System.Data.SqlDbType.NVarChar, 100));
				cmd.Parameters["@Title"].Value = _Title;
				cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Body", System.Data.SqlDbType.NVarChar, 1000));
				cmd.Parameters["@Body"].Value = _Body;
				cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@ReceiveName", System.Data.SqlDbType.NVarChar, 200));
				cmd.Parameters["@ReceiveName"].Value = _ReceiveName;
				cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@TypeID", System.Data.SqlDbType.Int));
				cmd.Parameters["@TypeID"].Value = _TypeID;
				cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@StatusID", System.Data.SqlDbType.Int));
				cmd.Parameters["@StatusID"].Value = _StatusID;
				cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@IsSend", System.Data.SqlDbType.Bit));
				cmd.Parameters["@IsSend"].Value = _IsSend;
				cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@CreateUser", System.Data.SqlDbType.Int));
				cmd.Parameters["@CreateUser"].Value = _CreateUser;
				cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@CreateDate", System.Data.SqlDbType.DateTime));
				cmd.Parameters["@CreateDate"].Value = _CreateDate;
				cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@ModifyUser", System.Data.SqlDbType.Int));
				cmd.Parameters["@ModifyUser"].Value = _ModifyUser;
				cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@ModifyDate", System.Data.SqlDbType.DateTime));
				cmd.Parameters["@ModifyDate"].Value = _ModifyDate;
				// The target row comes from the id argument, not from _pk_Send.
				cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@pk_Send", System.Data.SqlDbType.Int));
				cmd.Parameters["@pk_Send"].Value = id;
				cmd.ExecuteNonQuery();
			} 
			finally 
			{
				conn.Close();
			}
		}
		/// <summary>
		/// Builds the statement by concatenating the integer, so id 42 gives "delete from SMS_Send
		/// where pk_Send=42", and passes it to Sql.SqlQuery.
		/// </summary>
		public void DeleteData(int id)
		{
			Sql.SqlQuery("delete from SMS_Send where pk_Send="+id);
		}
	}
}
