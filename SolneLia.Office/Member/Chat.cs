/*
 * Maps one row of the Member_Chat table to an object, following the same pattern as the balance
 * record. GetData loads the row with a given pk_Chat into the fields, InsertData adds the fields
 * as a new row and returns its key, UpdateData overwrites the row with a given key, and DeleteData
 * removes it. GetData, InsertData and UpdateData each open and close their own connection, so the
 * object holds only data between calls. Contents is sent as an unbounded text parameter, and
 * CreateDate is kept as text for SQL Server to convert on write.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;
namespace SolneLia.Office.Member
{
	public class Chat
	{
		#region 宣告區
		/// <summary>
		/// Filled only by GetData; the update and delete methods take the key from their id
		/// argument.
		/// </summary>
		private int _pk_Chat;
		private int _fk_Member;
		private int _ReceiveUser;
		private int _ReplyUser;
		private int _TypeID;
		private int _StatusID;
		private int _fk_ID;
		private string _ChatType;
		/// <summary>
		/// Held as text and written through a 50-character parameter; this class neither creates
		/// nor checks its value.
		/// </summary>
		private string _Guid;
		private string _Contents;
		private string _CreateDate;
		#endregion
		#region 屬性區
		public int pk_Chat
		{
			get { return _pk_Chat;  }
			set { _pk_Chat = value; }
		}

		public int fk_Member
		{
			get { return _fk_Member;  }
			set { _fk_Member = value; }
		}

		public int ReceiveUser
		{
			get { return _ReceiveUser;  }
			set { _ReceiveUser = value; }
		}

		public int ReplyUser
		{
			get { return _ReplyUser;  }
			set { _ReplyUser = value; }
		}

		public int TypeID
		{
			get { return _TypeID;  }
			set { _TypeID = value; }
		}

		public int StatusID
		{
			get { return _StatusID;  }
			set { _StatusID = value; }
		}

		public int fk_ID
		{
			get { return _fk_ID;  }
			set { _fk_ID = value; }
		}

		public string ChatType
		{
			get { return _ChatType;  }
			set { _ChatType = value; }
		}

		public string Guid
		{
			get { return _Guid;  }
			set { _Guid = value; }
		}

		public string Contents
		{
			get { return _Contents;  }
			set { _Contents = value; }
		}

		public string CreateDate
		{
			get { return _CreateDate;  }
			set { _CreateDate = value; }
		}
		#endregion
		#region 取得資料
		/// <summary>
		/// Loads the matching row into the fields; with no match every field keeps its previous
		/// value. Every numeric column, ReplyUser and fk_ID included, is parsed from its text form
		/// with no DBNull check. A NULL in any of them raises a FormatException, which reaches the
		/// caller after the finally block closes the connection.
		/// </summary>
		public void  GetData(int id)
		{
			SqlConnection MyConnection = new SqlConnection(Connection.ConnString());
			try
			{
				MyConnection.Open();
				string strSQL="select * from Member_Chat where pk_Chat=@pk_Chat";
				SqlCommand cmd = new SqlCommand(strSQL,MyConnection);
				cmd.Parameters.Add(new SqlParameter("@pk_Chat",System.Data.SqlDbType.Int));
				cmd.Parameters["@pk_Chat"].Value=id;
				SqlDataReader MyReader;
				MyReader = cmd.ExecuteReader();
				if (MyReader.Read())
				{
					this._pk_Chat =Convert.ToInt32(MyReader["pk_Chat"].ToString());
					this._fk_Member =Convert.ToInt32(MyReader["fk_Member"].ToString());
					this._ReceiveUser =Convert.ToInt32(MyReader["ReceiveUser"].ToString());
					this._ReplyUser =Convert.ToInt32(MyReader["ReplyUser"].ToString());
					this._TypeID =Convert.ToInt32(MyReader["TypeID"].ToString());
					this._StatusID =Convert.ToInt32(MyReader["StatusID"].ToString());
					this._fk_ID =Convert.ToInt32(MyReader["fk_ID"].ToString());
					// Text columns and CreateDate keep the reader's string form, and a NULL reads
					// as an empty string.
					this._ChatType = MyReader["ChatType"].ToString();
					this._Guid = MyReader["Guid"].ToString();
					this._Contents = MyReader["Contents"].ToString();
					this._CreateDate = MyReader["CreateDate"].ToString();
				}
			}
			finally
			{
				MyConnection.Close();
			}
		}
		#endregion
		#region 新增一筆資料
		/// <summary>
		/// Returns the new row's key, or 0 if anything throws, because the catch absorbs every
		/// exception; the object's pk_Chat is left unchanged.
		/// </summary>
		public int InsertData()
		{
			SqlConnection MyConnection=new SqlConnection(Connection.ConnString());
			try
			{
				MyConnection.Open();
				string strSQL="insert into Member_Chat(fk_Member,ReceiveUser,ReplyUser,TypeID,StatusID,fk_ID,ChatType,Guid,Contents,CreateDate) values (@fk_Member,@ReceiveUser,@ReplyUser,@TypeID,@StatusID,@fk_ID,@ChatType,@Guid,@Contents,@CreateDate)";
				SqlCommand cmd=new SqlCommand(strSQL,MyConnection);
				cmd.Parameters.Add(new SqlParameter("@fk_Member",System.Data.SqlDbType.Int));
				cmd.Parameters["@fk_Member"].Value=_fk_Member;
				cmd.Parameters.Add(new SqlParameter("@ReceiveUser",System.Data.SqlDbType.Int));
				cmd.Parameters["@ReceiveUser"].Value=_ReceiveUser;
				cmd.Parameters.Add(new SqlParameter("@ReplyUser",System.Data.SqlDbType.Int));
				cmd.Parameters["@ReplyUser"].Value=_ReplyUser;
				cmd.Parameters.Add(new SqlParameter("@TypeID",System.Data.SqlDbType.Int));
				cmd.Parameters["@TypeID"].Value=_TypeID;
				cmd.Parameters.Add(new SqlParameter("@StatusID",System.Data.SqlDbType.Int));
				cmd.Parameters["@StatusID"].Value=_StatusID;
				cmd.Parameters.Add(new SqlParameter("@fk_ID",System.Data.SqlDbType.Int));
				cmd.Parameters["@fk_ID"].Value=_fk_ID;
				// ChatType is declared with size 10.
				cmd.Parameters.Add(new SqlParameter("@ChatType",System.Data.SqlDbType.NVarChar,10));
				cmd.Parameters["@ChatType"].Value=_ChatType;
				cmd.Parameters.Add(new SqlParameter("@Guid",System.Data.SqlDbType.NVarChar,50));
				cmd.Parameters["@Guid"].Value=_Guid;
				// Size -1 declares the parameter as nvarchar(max), so the parameter itself sets no
				// length limit on Contents.
				cmd.Parameters.Add(new SqlParameter("@Contents",System.Data.SqlDbType.NVarChar,-1));
				cmd.Parameters["@Contents"].Value=_Contents;
				cmd.Parameters.Add(new SqlParameter("@CreateDate",System.Data.SqlDbType.DateTime));
				cmd.Parameters["@CreateDate"].Value=_CreateDate;
				cmd.ExecuteNonQuery();
				// Read on the same connection so @@identity refers to this session's last insert.
				// For example, a new row 812 comes back as decimal 812 and converts to int 812.
				cmd.CommandText = "select @@identity";
				return Convert.ToInt32(cmd.ExecuteScalar());
			}
			catch
			{
				return 0;
			}
			finally
			{
				MyConnection.Close();
			}
		}
		#endregion
		#region 更新資料
		/// <summary>
		/// Replaces all ten data columns of the row with pk_Chat = id, CreateDate included, so call
		/// GetData first when changing only some fields. A missing row is a silent no-op, and
		/// exceptions propagate to the caller.
		/// </summary>
		public void  UpdateData(int id)
		{
			SqlConnection MyConnection=new SqlConnection(Connection.ConnString());
			try
			{
				MyConnection.Open();
				string strSQL="update Member_Chat set fk_Member=@fk_Member,ReceiveUser=@ReceiveUser,ReplyUser=@ReplyUser,TypeID=@TypeID,StatusID=@StatusID,fk_ID=@fk_ID,ChatType=@ChatType,Guid=@Guid,Contents=@Contents,CreateDate=@CreateDate where pk_Chat=@pk_Chat";
				SqlCommand cmd=new SqlCommand(strSQL,MyConnection);
				cmd.Parameters.Add(new SqlParameter("@fk_Member",System.Data.SqlDbType.Int));
				cmd.Parameters["@fk_Member"].Value=_fk_Member;
				cmd.Parameters.Add(new SqlParameter("@ReceiveUser",System.Data.SqlDbType.Int));
				cmd.Parameters["@ReceiveUser"].Value=_ReceiveUser;
				cmd.Parameters.Add(new SqlParameter("@ReplyUser",System.Data.SqlDbType.Int));
				cmd.Parameters["@ReplyUser"].Value=_ReplyUser;
				cmd.Parameters.Add(new SqlParameter("@TypeID",System.Data.SqlDbType.Int));
				cmd.Parameters["@TypeID"].Value=_TypeID;
				cmd.Parameters.Add(new SqlParameter("@StatusID",System.Data.SqlDbType.Int));
				cmd.Parameters["@StatusID"].Value=_StatusID;
				cmd.Parameters.Add(new SqlParameter("@fk_ID",System.Data.SqlDbType.Int));
				cmd.Parameters["@fk_ID"].Value=_fk_ID;
				cmd.Parameters.Add(new SqlParameter("@ChatType",System.Data.SqlDbType.NVarChar,10));
				cmd.Parameters["@ChatType"].Value=_ChatType;
				cmd.Parameters.Add(new SqlParameter("@Guid",System.Data.SqlDbType.NVarChar,50));
				cmd.Parameters["@Guid"].Value=_Guid;
				cmd.Parameters.Add(new SqlParameter("@Contents",System.Data.SqlDbType.NVarChar,-1));
				cmd.Parameters["@Contents"].Value=_Contents;
				cmd.Parameters.Add(new SqlParameter("@CreateDate",System.Data.SqlDbType.DateTime));
				cmd.Parameters["@CreateDate"].Value=_CreateDate;
				// The key comes from the id argument, not from the pk_Chat field.
				cmd.Parameters.Add(new SqlParameter("@pk_Chat",System.Data.SqlDbType.Int));
				cmd.Parameters["@pk_Chat"].Value=id;
				cmd.ExecuteNonQuery();
			}
			finally
			{
				MyConnection.Close();
			}
		}
		#endregion
		#region 刪除資料
		/// <summary>
		/// Appends id to the statement text and passes it to Sql.SqlQuery, without opening a
		/// connection here.
		/// </summary>
		public void  DeleteData(int id)
		{
			string strSQL="delete from Member_Chat where pk_Chat=" + id;
			Sql.SqlQuery(strSQL);
		}
		#endregion
	}
}
