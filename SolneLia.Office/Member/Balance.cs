/*
 * Maps one row of the Member_Balance table to an object. The fields mirror the table's columns.
 * GetData fills them from the row with a given pk_Balance, InsertData and UpdateData write them
 * back through parameterised commands, and DeleteData removes a row by key. Every method except
 * DeleteData opens its own connection from Connection.ConnString() and closes it in a finally
 * block, so no connection is held between calls. UpdateData and DeleteData take the key as an
 * argument rather than reading the object's pk_Balance, and AmountTotal is stored as its own
 * value, never computed from Amount1 and Amount2 here.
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
	public class Balance
	{
		#region 宣告區
		/// <summary>
		/// Set only by GetData; InsertData does not send it, and UpdateData and DeleteData target
		/// the row given by their id argument instead.
		/// </summary>
		private int _pk_Balance;
		private int _fk_Member;
		private int _TypeID;
		private int _StatusID;
		private decimal _Amount1;
		private decimal _Amount2;
		private decimal _AmountTotal;
		private string _Title;
		private string _Remark;
		/// <summary>
		/// Dates are held as text. GetData keeps the reader's string form, and InsertData and
		/// UpdateData put the text into a DateTime parameter, so it must be text SQL Server can
		/// convert.
		/// </summary>
		private string _CreateDate;
		private int _CreateUserID;
		private string _ModifyDate;
		private int _ModifyUserID;
		#endregion
		#region 屬性區
		public int pk_Balance
		{
			get { return _pk_Balance;  }
			set { _pk_Balance = value; }
		}

		public int fk_Member
		{
			get { return _fk_Member;  }
			set { _fk_Member = value; }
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

		public decimal Amount1
		{
			get { return _Amount1;  }
			set { _Amount1 = value; }
		}

		public decimal Amount2
		{
			get { return _Amount2;  }
			set { _Amount2 = value; }
		}

		public decimal AmountTotal
		{
			get { return _AmountTotal;  }
			set { _AmountTotal = value; }
		}

		public string Title
		{
			get { return _Title;  }
			set { _Title = value; }
		}

		public string Remark
		{
			get { return _Remark;  }
			set { _Remark = value; }
		}

		public string CreateDate
		{
			get { return _CreateDate;  }
			set { _CreateDate = value; }
		}
		public int CreateUserID
		{
			get { return _CreateUserID;  }
			set { _CreateUserID = value; }
		}
		public string ModifyDate
		{
			get { return _ModifyDate;  }
			set { _ModifyDate = value; }
		}
		public int ModifyUserID
		{
			get { return _ModifyUserID;  }
			set { _ModifyUserID = value; }
		}
		#endregion
		#region 取得資料
		/// <summary>
		/// Loads the row whose pk_Balance equals id into the fields. If no row matches, Read
		/// returns false and every field keeps its previous value, so a fresh object stays at its
		/// defaults (0, 0m, null). Exceptions from opening or reading reach the caller, and the
		/// finally block still closes the connection.
		/// </summary>
		public void  GetData(int id)
		{
			SqlConnection MyConnection = new SqlConnection(Connection.ConnString());
			try
			{
				MyConnection.Open();
				string strSQL="select * from Member_Balance where pk_Balance=@pk_Balance";
				SqlCommand cmd = new SqlCommand(strSQL,MyConnection);
				cmd.Parameters.Add(new SqlParameter("@pk_Balance",System.Data.SqlDbType.Int));
				cmd.Parameters["@pk_Balance"].Value=id;
				SqlDataReader MyReader;
				MyReader = cmd.ExecuteReader();
				if (MyReader.Read())
				{
					// Each number is read through its text form and parsed back. A NULL column
					// reads as an empty string, which Convert.ToInt32 and Convert.ToDecimal reject
					// with a FormatException.
					this._pk_Balance =Convert.ToInt32(MyReader["pk_Balance"].ToString());
					this._fk_Member =Convert.ToInt32(MyReader["fk_Member"].ToString());
					this._TypeID =Convert.ToInt32(MyReader["TypeID"].ToString());
					this._StatusID =Convert.ToInt32(MyReader["StatusID"].ToString());
					this._Amount1 =Convert.ToDecimal(MyReader["Amount1"].ToString());
					this._Amount2 =Convert.ToDecimal(MyReader["Amount2"].ToString());
					this._AmountTotal =Convert.ToDecimal(MyReader["AmountTotal"].ToString());
					this._Title = MyReader["Title"].ToString();
					this._Remark = MyReader["Remark"].ToString();
					this._CreateDate = MyReader["CreateDate"].ToString();
					this._CreateUserID =Convert.ToInt32(MyReader["CreateUserID"].ToString());
					this._ModifyDate = MyReader["ModifyDate"].ToString();
					// ModifyUserID is the one column checked for DBNull here, so a row with no
					// modifying user loads as 0 instead of throwing.
					if (MyReader["ModifyUserID"] != DBNull.Value)
					{
						this._ModifyUserID =Convert.ToInt32(MyReader["ModifyUserID"].ToString());
					}
					else
					{
						this._ModifyUserID =0;
					}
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
		/// Inserts the fields as a new row and returns its new key; the object's own pk_Balance is
		/// neither sent nor updated with the result. Any exception, including a failed open or a
		/// date string that cannot convert, is caught and turned into a return value of 0, so
		/// callers should treat 0 as failure.
		/// </summary>
		public int InsertData()
		{
			SqlConnection MyConnection=new SqlConnection(Connection.ConnString());
			try
			{
				MyConnection.Open();
				string strSQL="insert into Member_Balance(fk_Member,TypeID,StatusID,Amount1,Amount2,AmountTotal,Title,Remark,CreateDate,CreateUserID,ModifyDate,ModifyUserID) values (@fk_Member,@TypeID,@StatusID,@Amount1,@Amount2,@AmountTotal,@Title,@Remark,@CreateDate,@CreateUserID,@ModifyDate,@ModifyUserID)";
				SqlCommand cmd=new SqlCommand(strSQL,MyConnection);
				cmd.Parameters.Add(new SqlParameter("@fk_Member",System.Data.SqlDbType.Int));
				cmd.Parameters["@fk_Member"].Value=_fk_Member;
				cmd.Parameters.Add(new SqlParameter("@TypeID",System.Data.SqlDbType.Int));
				cmd.Parameters["@TypeID"].Value=_TypeID;
				cmd.Parameters.Add(new SqlParameter("@StatusID",System.Data.SqlDbType.Int));
				cmd.Parameters["@StatusID"].Value=_StatusID;
				cmd.Parameters.Add(new SqlParameter("@Amount1",System.Data.SqlDbType.Decimal));
				cmd.Parameters["@Amount1"].Value=_Amount1;
				cmd.Parameters.Add(new SqlParameter("@Amount2",System.Data.SqlDbType.Decimal));
				cmd.Parameters["@Amount2"].Value=_Amount2;
				cmd.Parameters.Add(new SqlParameter("@AmountTotal",System.Data.SqlDbType.Decimal));
				cmd.Parameters["@AmountTotal"].Value=_AmountTotal;
				// Size 100 here and 200 for Remark are the lengths declared for the two text
				// parameters.
				cmd.Parameters.Add(new SqlParameter("@Title",System.Data.SqlDbType.NVarChar,100));
				cmd.Parameters["@Title"].Value=_Title;
				cmd.Parameters.Add(new SqlParameter("@Remark",System.Data.SqlDbType.NVarChar,200));
				cmd.Parameters["@Remark"].Value=_Remark;
				cmd.Parameters.Add(new SqlParameter("@CreateDate",System.Data.SqlDbType.DateTime));
				cmd.Parameters["@CreateDate"].Value=_CreateDate;
				cmd.Parameters.Add(new SqlParameter("@CreateUserID",System.Data.SqlDbType.Int));
				cmd.Parameters["@CreateUserID"].Value=_CreateUserID;
				cmd.Parameters.Add(new SqlParameter("@ModifyDate",System.Data.SqlDbType.DateTime));
				cmd.Parameters["@ModifyDate"].Value=_ModifyDate;
				cmd.Parameters.Add(new SqlParameter("@ModifyUserID",System.Data.SqlDbType.Int));
				cmd.Parameters["@ModifyUserID"].Value=_ModifyUserID;
				cmd.ExecuteNonQuery();
				// The same command and connection are reused so that @@identity is read in the
				// session that did the insert. The earlier parameters stay attached but the new
				// text does not use them. For example, if the insert creates row 57, ExecuteScalar
				// returns 57 as a decimal and Convert.ToInt32 turns it into 57.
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
		/// Overwrites every column of the row with pk_Balance = id, CreateDate and CreateUserID
		/// included. The object should therefore hold the full current row, for example after
		/// GetData(id), before a partial change, because unset fields are written as their
		/// defaults. If no row matches, nothing changes and no error is raised. Unlike InsertData,
		/// exceptions are not caught.
		/// </summary>
		public void  UpdateData(int id)
		{
			SqlConnection MyConnection=new SqlConnection(Connection.ConnString());
			try
			{
				MyConnection.Open();
				string strSQL = "update Member_Balance set fk_Member=@fk_Member,TypeID=@TypeID,StatusID=@StatusID,Amount1=@Amount1,Amount2=@Amount2,AmountTotal=@AmountTotal,Title=@Title,Remark=@Remark,CreateDate=@CreateDate,CreateUserID=@CreateUserID,ModifyDate=@ModifyDate,ModifyUserID=@ModifyUserID where pk_Balance=@pk_Balance";
				SqlCommand cmd=new SqlCommand(strSQL,MyConnection);
				cmd.Parameters.Add(new SqlParameter("@fk_Member",System.Data.SqlDbType.Int));
				cmd.Parameters["@fk_Member"].Value=_fk_Member;
				cmd.Parameters.Add(new SqlParameter("@TypeID",System.Data.SqlDbType.Int));
				cmd.Parameters["@TypeID"].Value=_TypeID;
				cmd.Parameters.Add(new SqlParameter("@StatusID",System.Data.SqlDbType.Int));
				cmd.Parameters["@StatusID"].Value=_StatusID;
				cmd.Parameters.Add(new SqlParameter("@Amount1",System.Data.SqlDbType.Decimal));
				cmd.Parameters["@Amount1"].Value=_Amount1;
				cmd.Parameters.Add(new SqlParameter("@Amount2",System.Data.SqlDbType.Decimal));
				cmd.Parameters["@Amount2"].Value=_Amount2;
				cmd.Parameters.Add(new SqlParameter("@AmountTotal",System.Data.SqlDbType.Decimal));
				cmd.Parameters["@AmountTotal"].Value=_AmountTotal;
				cmd.Parameters.Add(new SqlParameter("@Title",System.Data.SqlDbType.NVarChar,100));
				cmd.Parameters["@Title"].Value=_Title;
				cmd.Parameters.Add(new SqlParameter("@Remark",System.Data.SqlDbType.NVarChar,200));
				cmd.Parameters["@Remark"].Value=_Remark;
				cmd.Parameters.Add(new SqlParameter("@CreateDate",System.Data.SqlDbType.DateTime));
				cmd.Parameters["@CreateDate"].Value=_CreateDate;
				cmd.Parameters.Add(new SqlParameter("@CreateUserID",System.Data.SqlDbType.Int));
				cmd.Parameters["@CreateUserID"].Value=_CreateUserID;
				cmd.Parameters.Add(new SqlParameter("@ModifyDate",System.Data.SqlDbType.DateTime));
				cmd.Parameters["@ModifyDate"].Value=_ModifyDate;
				cmd.Parameters.Add(new SqlParameter("@ModifyUserID",System.Data.SqlDbType.Int));
				cmd.Parameters["@ModifyUserID"].Value=_ModifyUserID;
				// The row is chosen by the id argument, not by the pk_Balance field.
				cmd.Parameters.Add(new SqlParameter("@pk_Balance",System.Data.SqlDbType.Int));
				cmd.Parameters["@pk_Balance"].Value=id;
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
		/// Builds the statement by appending id to the text and hands it to Sql.SqlQuery; unlike
		/// the other methods it opens no connection of its own.
		/// </summary>
		public void  DeleteData(int id)
		{
			string strSQL = "delete from Member_Balance where pk_Balance=" + id;
			Sql.SqlQuery(strSQL);
		}
		#endregion
	}
}
