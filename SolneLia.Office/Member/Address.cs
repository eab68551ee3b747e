/*
 * Maps one row of the Member_Address table onto an object with one property per column, and loads,
 * inserts, updates or deletes that row. GetData fills the private fields from the row whose key
 * matches. InsertData and UpdateData send the current field values as typed parameters, so callers
 * set the properties first. Each of those three opens its own connection from
 * Connection.ConnString() and closes it in finally, while DeleteData passes SQL text to
 * Sql.SqlQuery. CreateDate is held as text and becomes a date only when it is bound to a DateTime
 * parameter.
 */
using System;
namespace SolneLia.Office.Member
{
public class Address
{
	/// <summary> 
	/// pk_Address
	/// </summary> 
	private int _pk_Address;
	public int pk_Address
	{
		set{ _pk_Address=value;}
		get{return _pk_Address;}
	}

	/// <summary> 
	/// fk_Member
	/// </summary> 
	private int _fk_Member;
	public int fk_Member
	{
		set{ _fk_Member=value;}
		get{return _fk_Member;}
	}

	/// <summary> 
	/// 联系人
	/// </summary> 
	private string _FullName;
	public string FullName
	{
		set{ _FullName=value;}
		get{return _FullName;}
	}

	/// <summary> 
	/// 手机号码
	/// </summary> 
	private string _CellPhone;
	public string CellPhone
	{
		set{ _CellPhone=value;}
		get{return _CellPhone;}
	}

	/// <summary> 
	/// 联系地址
	/// </summary> 
	private string _AddressInfo;
	public string AddressInfo
	{
		set{ _AddressInfo=value;}
		get{return _AddressInfo;}
	}

	/// <summary> 
	/// Display
	/// </summary> 
	private string _Display;
	public string Display
	{
		set{ _Display=value;}
		get{return _Display;}
	}

	/// <summary> 
	/// 是否默认
	/// </summary> 
	private bool _IsMain;
	public bool IsMain
	{
		set{ _IsMain=value;}
		get{return _IsMain;}
	}

	/// <summary> 
	/// CreateDate
	/// </summary> 
	private string _CreateDate;
	/// <summary>
	/// Kept as a string: GetData stores the reader's text form of the column, and the insert and
	/// update convert it back when sending, so the text must be one that SQL Server's date
	/// conversion accepts.
	/// </summary>
	public string CreateDate
	{
		set{ _CreateDate=value;}
		get{return _CreateDate;}
	}


    /// <summary>
    /// Copies the row with key id into the fields; if no row matches, Read returns false and every
    /// field keeps its earlier value, so a caller cannot tell a miss from a hit by the result
    /// alone.
    /// </summary>
    public void GetData(int id)
    {
        //创建一个对象并初始化
        System.Data.SqlClient.SqlConnection conn = new System.Data.SqlClient.SqlConnection(SolneLia.Office.Connection.ConnString());

        //声明异常捕获块
        try
        {
            //打开数据库
            conn.Open();

            //定义SQL语句
            string cmdString = "select * from Member_Address where pk_Address=@pk_Address";
            System.Data.SqlClient.SqlCommand cmd = new System.Data.SqlClient.SqlCommand(cmdString, conn);

            cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@pk_Address", System.Data.SqlDbType.Int));
            cmd.Parameters["@pk_Address"].Value = id;

            //读取信息，如果读取到数据，则逐一读入数据类
            System.Data.SqlClient.SqlDataReader sdr = cmd.ExecuteReader();
            // Only the first row is read; pk_Address is expected to match at most one.
            if (sdr.Read())
            {
                	// The integer and bit columns go through ToString and then Convert, so a NULL
                	// in pk_Address, fk_Member or IsMain becomes an empty string and makes Convert
                	// throw, leaving the fields set so far already changed.
                	_pk_Address = Convert.ToInt32(sdr["pk_Address"].ToString());
	_fk_Member = Convert.ToInt32(sdr["fk_Member"].ToString());
	_FullName = sdr["FullName"].ToString();
	_CellPhone = sdr["CellPhone"].ToString();
	_AddressInfo = sdr["AddressInfo"].ToString();
	_Display = sdr["Display"].ToString();
	// A bit column's text form is "True" or "False", which Convert.ToBoolean parses.
	_IsMain = Convert.ToBoolean(sdr["IsMain"].ToString());
	_CreateDate = sdr["CreateDate"].ToString();
            }
        }
        finally
        {
            //关闭数据库
            conn.Close();
        }
    }


    /// <summary>
    /// Returns the new row's identity, or 0 when any step throws, including a failed open, a
    /// rejected value or a CreateDate that cannot be read as a date; _pk_Address is not updated.
    /// </summary>
    public int InsertData()
    {
        //创建一个对象并初始化
        System.Data.SqlClient.SqlConnection conn = new System.Data.SqlClient.SqlConnection(SolneLia.Office.Connection.ConnString());

        //声明异常捕获块
        try
        {
            //打开数据库
            conn.Open();

            //定义Insert语句
            string cmdString = "insert into Member_Address(fk_Member,FullName,CellPhone,AddressInfo,Display,IsMain,CreateDate) ";
              cmdString += "values (@fk_Member,@FullName,@CellPhone,@AddressInfo,@Display,@IsMain,@CreateDate)";
            System.Data.SqlClient.SqlCommand cmd = new System.Data.SqlClient.SqlCommand(cmdString, conn);

                cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@fk_Member", System.Data.SqlDbType.Int));
    cmd.Parameters["@fk_Member"].Value = _fk_Member;
    // The sizes 50, 20, 500 and 10 give each parameter a fixed length, and SqlClient cuts longer
    // input strings to that length.
    cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@FullName", System.Data.SqlDbType.NVarChar, 50));
    // A null string here leaves the parameter without a value, so the insert fails and the method
    // returns 0.
    cmd.Parameters["@FullName"].Value = _FullName;
    cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@CellPhone", System.Data.SqlDbType.NVarChar, 20));
    cmd.Parameters["@CellPhone"].Value = _CellPhone;
    cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@AddressInfo", System.Data.SqlDbType.NVarChar, 500));
    cmd.Parameters["@AddressInfo"].Value = _AddressInfo;
    cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Display", System.Data.SqlDbType.NVarChar, 10));
    cmd.Parameters["@Display"].Value = _Display;
    cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@IsMain", System.Data.SqlDbType.Bit));
    cmd.Parameters["@IsMain"].Value = _IsMain;
    cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@CreateDate", System.Data.SqlDbType.DateTime));
    cmd.Parameters["@CreateDate"].Value = _CreateDate;

            cmd.ExecuteNonQuery();

            //返回一个新自增的ID
            cmd.CommandText = "select @@identity";
            return Convert.ToInt32(cmd.ExecuteScalar());
        }
        catch
        {
            //不能添加，返回0
            return 0;
        }
        finally
        {
            //关闭数据库
            conn.Close();
        }
    }


    /// <summary>
    /// Overwrites every column of row id with the current field values, CreateDate included; id,
    /// not _pk_Address, picks the row. There is no catch block, so errors reach the caller after
    /// the connection is closed, and a missing id changes nothing without any signal.
    /// </summary>
    public void UpdateData(int id)
    {
        //创建一个对象并初始化
        System.Data.SqlClient.SqlConnection conn = new System.Data.SqlClient.SqlConnection(SolneLia.Office.Connection.ConnString());

        //声明异常捕获块
        try
        {
            //打开数据库
            conn.Open();

            //定义Update语句
            string cmdString = "update Member_Address set fk_Member=@fk_Member,FullName=@FullName,CellPhone=@CellPhone,AddressInfo=@AddressInfo,Display=@Display,IsMain=@IsMain,";
                cmdString += "CreateDate=@CreateDate where pk_Address=@pk_Address";
            System.Data.SqlClient.SqlCommand cmd = new System.Data.SqlClient.SqlCommand(cmdString, conn);

                cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@fk_Member", System.Data.SqlDbType.Int));
    cmd.Parameters["@fk_Member"].Value = _fk_Member;
    cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@FullName", System.Data.SqlDbType.NVarChar, 50));
    cmd.Parameters["@FullName"].Value = _FullName;
    cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@CellPhone", System.Data.SqlDbType.NVarChar, 20));
    cmd.Parameters["@CellPhone"].Value = _CellPhone;
    cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@AddressInfo", System.Data.SqlDbType.NVarChar, 500));
    cmd.Parameters["@AddressInfo"].Value = _AddressInfo;
    cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Display", System.Data.SqlDbType.NVarChar, 10));
    cmd.Parameters["@Display"].Value = _Display;
    cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@IsMain", System.Data.SqlDbType.Bit));
    cmd.Parameters["@IsMain"].Value = _IsMain;
    cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@CreateDate", System.Data.SqlDbType.DateTime));
    cmd.Parameters["@CreateDate"].Value = _CreateDate;
            cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@pk_Address", System.Data.SqlDbType.Int));
            cmd.Parameters["@pk_Address"].Value = id;

            cmd.ExecuteNonQuery();
        }
        finally
        {
            //关闭数据库
            conn.Close();
        }
    }



        public void DeleteData(int id)
{
  // The int is formatted straight into the text, for example id 42 gives "delete from
  // Member_Address where pk_Address=42".
  SolneLia.Office.Sql.SqlQuery("delete from Member_Address where pk_Address="+id+"");
}

}
}
