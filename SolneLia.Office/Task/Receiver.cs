/*
 * Maps one row of the Task_Receiver table onto a mutable object; each row ties a task (fk_Task) to
 * a user and department, with read and receive flags, dates and a status. GetData loads a row by
 * pk_Receiver, InsertData adds the fields as a new row and returns its identity, UpdateData
 * rewrites every non-key column of the row with the given key, and DeleteData removes one. Each
 * method opens and closes its own connection, and dates pass as strings.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace SolneLia.Office.Task
{
	/// <summary>
	/// Summary description for Receiver.
	/// </summary>
	public class Receiver
	{
		#region Property
		/// <summary>
		/// Set only by GetData; InsertData and UpdateData never read it.
		/// </summary>
		private int _pk_Receiver;
		private int _fk_Task;
		private int _fk_User;
		private int _fk_Department;
		/// <summary>
		/// Each flag and its date (IsRead with ReadDate, IsReceive with ReceiveDate) are separate
		/// fields, and nothing here keeps them consistent, so callers set both.
		/// </summary>
		private bool _IsRead;
		/// <summary>
		/// Holds the DateTime column's text after GetData and is sent to a DateTime-typed parameter
		/// on write.
		/// </summary>
		private string _ReadDate;
		private bool _IsReceive;
		private string _ReceiveDate;
		private int _StatusID;

		public int pk_Receiver
		{
			get
			{
				return _pk_Receiver;
			}
			set
			{
				_pk_Receiver = value;
			}
		}
		public int fk_Task
		{
			get
			{
				return _fk_Task;
			}
			set
			{
				_fk_Task = value;
			}
		}
		public int fk_User
		{
			get
			{
				return _fk_User;
			}
			set
			{
				_fk_User = value;
			}
		}
		public int fk_Department
		{
			get
			{
				return _fk_Department;
			}
			set
			{
				_fk_Department = value;
			}
		}
		public bool IsRead
		{
			get
			{
				return _IsRead;
			}
			set
			{
				_IsRead = value;
			}
		}
		public string ReadDate
		{
			get
			{
				return _ReadDate;
			}
			set
			{
				_ReadDate = value;
			}
		}
		public bool IsReceive
		{
			get
			{
				return _IsReceive;
			}
			set
			{
				_IsReceive = value;
			}
		}
		public string ReceiveDate
		{
			get
			{
				return _ReceiveDate;
			}
			set
			{
				_ReceiveDate = value;
			}
		}
		public int StatusID
		{
			get
			{
				return _StatusID;
			}
			set
			{
				_StatusID = value;
			}
		}
		#endregion

		/// <summary>
		/// Loads the row whose pk_Receiver equals id. On no match the fields keep their previous
		/// values, and exceptions propagate after the connection closes.
		/// </summary>
		public void GetData(int id)
		{
			SqlConnection cn = new SqlConnection(Connection.ConnString());

			try
			{
				cn.Open();
				string sql = "select * from Task_Receiver where pk_Receiver=@pk_Receiver";
				SqlCommand cm = new SqlCommand(sql,cn);
				cm.Parameters.Add(new SqlParameter("@pk_Receiver", SqlDbType.Int));
				cm.Parameters["@pk_Receiver"].Value = id;

				SqlDataReader result =  cm.ExecuteReader();

				if(result.Read())
				{
					// Integer columns go through their text; a NULL one gives an empty string,
					// which Convert.ToInt32 rejects with a FormatException.
					_pk_Receiver = Convert.ToInt32(result["pk_Receiver"].ToString());
					_fk_Task = Convert.ToInt32(result["fk_Task"].ToString());
					_fk_User = Convert.ToInt32(result["fk_User"].ToString());
					_fk_Department = Convert.ToInt32(result["fk_Department"].ToString());
					// "True" or "False" text is parsed back to a bool. A NULL IsRead throws, while
					// a NULL ReadDate simply becomes an empty string.
					_IsRead = Convert.ToBoolean(result["IsRead"].ToString());
					_ReadDate = result["ReadDate"].ToString();
					_IsReceive = Convert.ToBoolean(result["IsReceive"].ToString());
					_ReceiveDate = result["ReceiveDate"].ToString();
					_StatusID = Convert.ToInt32(result["StatusID"].ToString());
				}
			}
			finally
			{
				cn.Close();
			}
		}

		/// <summary>
		/// Inserts the eight non-key fields as a new row and returns the generated pk_Receiver
		/// without storing it in the field; any exception yields 0.
		/// </summary>
		public int InsertData()
		{
			SqlConnection cn = new SqlConnection(Connection.ConnString());

			try
			{
				cn.Open();
				string sql = "insert into Task_Receiver(fk_Task,fk_User,fk_Department,IsRead,ReadDate,IsReceive,ReceiveDate,StatusID) values (@fk_Task,@fk_User,@fk_Department,@IsRead,@ReadDate,@IsReceive,@ReceiveDate,@StatusID)";
				SqlCommand cm = new SqlCommand(sql,cn);
				cm.Parameters.Add(new SqlParameter("@fk_Task", SqlDbType.Int));
				cm.Parameters["@fk_Task"].Value = _fk_Task;
				cm.Parameters.Add(new SqlParameter("@fk_User", SqlDbType.Int));
				cm.Parameters["@fk_User"].Value = _fk_User;
				cm.Parameters.Add(new SqlParameter("@fk_Department", SqlDbType.Int));
				cm.Parameters["@fk_Department"].Value = _fk_Department;
				cm.Parameters.Add(new SqlParameter("@IsRead", SqlDbType.Bit));
				cm.Parameters["@IsRead"].Value = _IsRead;
				cm.Parameters.Add(new SqlParameter("@ReadDate", SqlDbType.DateTime));
				cm.Parameters["@ReadDate"].Value = _ReadDate;
				cm.Parameters.Add(new SqlParameter("@IsReceive", SqlDbType.Bit));
				cm.Parameters["@IsReceive"].Value = _IsReceive;
				cm.Parameters.Add(new SqlParameter("@ReceiveDate", SqlDbType.DateTime));
				cm.Parameters["@ReceiveDate"].Value = _ReceiveDate;
				cm.Parameters.Add(new SqlParameter("@StatusID", SqlDbType.Int));
				cm.Parameters["@StatusID"].Value = _StatusID;

				cm.ExecuteNonQuery();

				// LASTID
				cm.CommandText = "select @@identity";
				// Reads the session's last identity through the same command and connection,
				// narrowing the decimal result to int.
				return Convert.ToInt32(cm.ExecuteScalar());
			}
			catch
			{
				// Callers must read 0 as no row inserted.
				return 0;
			}
			finally
			{
				cn.Close();
			}
		}
		/// <summary>
		/// Rewrites all eight non-key columns of the row keyed by id, so unloaded fields are
		/// written as their defaults. An unmatched id changes nothing, and errors propagate because
		/// there is no catch.
		/// </summary>
		public void UpdateData(int id)
		{
			SqlConnection cn = new SqlConnection(Connection.ConnString());

			try
			{
				cn.Open();
				string sql = "update Task_Receiver set fk_Task=@fk_Task,fk_User=@fk_User,fk_Department=@fk_Department,IsRead=@IsRead,ReadDate=@ReadDate,IsReceive=@IsReceive,ReceiveDate=@ReceiveDate,StatusID=@StatusID where pk_Receiver=@pk_Receiver";
				SqlCommand cm = new SqlCommand(sql,cn);
				cm.Parameters.Add(new SqlParameter("@fk_Task", SqlDbType.Int));
				cm.Parameters["@fk_Task"].Value = _fk_Task;
				cm.Parameters.Add(new SqlParameter("@fk_User", SqlDbType.Int));
				cm.Parameters["@fk_User"].Value = _fk_User;
				cm.Parameters.Add(new SqlParameter("@fk_Department", SqlDbType.Int));
				cm.Parameters["@fk_Department"].Value = _fk_Department;
				cm.Parameters.Add(new SqlParameter("@IsRead", SqlDbType.Bit));
				cm.Parameters["@IsRead"].Value = _IsRead;
				cm.Parameters.Add(new SqlParameter("@ReadDate", SqlDbType.DateTime));
				cm.Parameters["@ReadDate"].Value = _ReadDate;
				cm.Parameters.Add(new SqlParameter("@IsReceive", SqlDbType.Bit));
				cm.Parameters["@IsReceive"].Value = _IsReceive;
				cm.Parameters.Add(new SqlParameter("@ReceiveDate", SqlDbType.DateTime));
				cm.Parameters["@ReceiveDate"].Value = _ReceiveDate;
				cm.Parameters.Add(new SqlParameter("@StatusID", SqlDbType.Int));
				cm.Parameters["@StatusID"].Value = _StatusID;
				cm.Parameters.Add(new SqlParameter("@pk_Receiver", SqlDbType.Int));
				cm.Parameters["@pk_Receiver"].Value = id;

				cm.ExecuteNonQuery();
			}
			finally
			{
				cn.Close();
			}
		}
		/// <summary>
		/// Appends the integer to the statement, e.g. id 12 gives "delete from Task_Receiver where
		/// pk_Receiver=12", and runs it through Sql.SqlQuery.
		/// </summary>
		public void DeleteData(int id)
		{
			Sql.SqlQuery("delete from Task_Receiver where pk_Receiver=" + id);
		}
		/// <summary>
		/// Fields start at 0, false or null until filled.
		/// </summary>
		public Receiver()
		{
		}
	}
}
