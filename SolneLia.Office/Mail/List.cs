/*
 * Maps one row of the Mail_List table onto an object. Each column has a private field and a
 * matching public property, and three methods move the whole row between the object and the
 * database. GetData fills the fields from the row whose pk_Mail equals the given id. InsertData
 * writes every field except pk_Mail as a new row and returns the new key, and UpdateData rewrites
 * every column of an existing row from the fields. DeleteData removes a row by key without reading
 * or changing the fields, and each method opens and closes its own connection, so nothing is held
 * open between calls.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace SolneLia.Office.Mail
{
  /// <summary>
  /// Holds no connection or command between calls, so an instance is just a bag of column values;
  /// the fields below keep whatever was last set through a property or loaded by GetData.
  /// </summary>
  public class List
  {
    /// <summary>
    /// Stays 0 until GetData loads a row. InsertData neither reads nor sets it, so after an insert
    /// the new key exists only in InsertData's return value unless the caller copies it here.
    /// </summary>
    private int _pk_Mail = 0;
    private int _fk_Account = 0;
    private int _fk_User = 0;
    private int _fk_Department = 0;
    private int _TypeID = 0;
    private int _StatusID = 0;
    private int _ParentID = 0;
    private int _MailType = 0;
    /// <summary>
    /// String columns start as null, while any row loaded by GetData leaves them non-null, because
    /// a database NULL comes back through ToString as an empty string.
    /// </summary>
    private string _MailFrom = null;
    private string _MailTo = null;
    private string _MailCc = null;
    private string _MailBcc = null;
    private string _Subject = null;
    private string _Body = null;
    /// <summary>
    /// Flag fields start false and are sent as Bit parameters, so true and false reach the database
    /// as 1 and 0.
    /// </summary>
    private bool _IsBodyHtml = false;
    private bool _IsInternal = false;
    private bool _IsSent = false;
    /// <summary>
    /// Date columns are kept as text. GetData stores the reader's date formatted by ToString, and
    /// InsertData and UpdateData hand that text to a DateTime parameter, which converts it when the
    /// command runs.
    /// </summary>
    private string _SentDate = null;
    private bool _IsStar = false;
    private bool _IsAttachment = false;
    private string _AttachmentList = null;
    private bool _IsForward = false;
    private bool _IsRead = false;
    private string _ReadDate = null;
    /// <summary>
    /// Kept as a plain int with no range check; whatever value is set is written as is.
    /// </summary>
    private int _Priority = 0;
    private bool _IsReply = false;
    private string _ReplyDate = null;
    private int _fk_Company = 0;
    private int _CreateUser = 0;
    private string _CreateDate = null;
    private int _ModifyUser = 0;
    private string _ModifyDate = null;
    public int pk_Mail
    {
      get
      {
        return _pk_Mail;
      }
      set
      {
        _pk_Mail = value;
      }
    }
    public int fk_Account
    {
      get
      {
        return _fk_Account;
      }
      set
      {
        _fk_Account = value;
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
    public int TypeID
    {
      get
      {
        return _TypeID;
      }
      set
      {
        _TypeID = value;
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
    public int ParentID
    {
      get
      {
        return _ParentID;
      }
      set
      {
        _ParentID = value;
      }
    }
    public int MailType
    {
      get
      {
        return _MailType;
      }
      set
      {
        _MailType = value;
      }
    }
    public string MailFrom
    {
      get
      {
        return _MailFrom;
      }
      set
      {
        _MailFrom = value;
      }
    }
    public string MailTo
    {
      get
      {
        return _MailTo;
      }
      set
      {
        _MailTo = value;
      }
    }
    public string MailCc
    {
      get
      {
        return _MailCc;
      }
      set
      {
        _MailCc = value;
      }
    }
    public string MailBcc
    {
      get
      {
        return _MailBcc;
      }
      set
      {
        _MailBcc = value;
      }
    }
    public string Subject
    {
      get
      {
        return _Subject;
      }
      set
      {
        _Subject = value;
      }
    }
    public string Body
    {
      get
      {
        return _Body;
      }
      set
      {
        _Body = value;
      }
    }
    public bool IsBodyHtml
    {
      get
      {
        return _IsBodyHtml;
      }
      set
      {
        _IsBodyHtml = value;
      }
    }
    public bool IsInternal
    {
      get
      {
        return _IsInternal;
      }
      set
      {
        _IsInternal = value;
      }
    }
    public bool IsSent
    {
      get
      {
        return _IsSent;
      }
      set
      {
        _IsSent = value;
      }
    }
    public string SentDate
    {
      get
      {
        return _SentDate;
      }
      set
      {
        _SentDate = value;
      }
    }
    public bool IsStar
    {
      get
      {
        return _IsStar;
      }
      set
      {
        _IsStar = value;
      }
    }
    public bool IsAttachment
    {
      get
      {
        return _IsAttachment;
      }
      set
      {
        _IsAttachment = value;
      }
    }
    public string AttachmentList
    {
      get
      {
        return _AttachmentList;
      }
      set
      {
        _AttachmentList = value;
      }
    }
    public bool IsForward
    {
      get
      {
        return _IsForward;
      }
      set
      {
        _IsForward = value;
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
    public int Priority
    {
      get
      {
        return _Priority;
      }
      set
      {
        _Priority = value;
      }
    }
    public bool IsReply
    {
      get
      {
        return _IsReply;
      }
      set
      {
        _IsReply = value;
      }
    }
    public string ReplyDate
    {
      get
      {
        return _ReplyDate;
      }
      set
      {
        _ReplyDate = value;
      }
    }
    public int fk_Company
    {
      get
      {
        return _fk_Company;
      }
      set
      {
        _fk_Company = value;
      }
    }
    public int CreateUser
    {
      get
      {
        return _CreateUser;
      }
      set
      {
        _CreateUser = value;
      }
    }
    public string CreateDate
    {
      get
      {
        return _CreateDate;
      }
      set
      {
        _CreateDate = value;
      }
    }
    public int ModifyUser
    {
      get
      {
        return _ModifyUser;
      }
      set
      {
        _ModifyUser = value;
      }
    }
    public string ModifyDate
    {
      get
      {
        return _ModifyDate;
      }
      set
      {
        _ModifyDate = value;
      }
    }
   
    /// <summary>
    /// Loads the row with key id into the fields, overwriting all 32 of them, pk_Mail included. If
    /// no row matches, Read returns false and every field keeps its previous value, so a caller
    /// cannot tell a miss from a hit except by checking pk_Mail. Exceptions are not caught here;
    /// the finally block only closes the connection and lets them reach the caller.
    /// </summary>
    public void GetData(int id)
    {
      // Opened inside the try so that a failure in Open still runs the finally block and closes
      // this connection.
      SqlConnection Conn = new SqlConnection(Connection.ConnString());
      try
      {
        Conn.Open();
        string strSql =
                    "select * from Mail_List where pk_Mail=@pk_Mail";
        SqlCommand Cmd = new SqlCommand(strSql, Conn);
        // The key is sent as an Int parameter rather than pasted into the SQL text, so id needs no
        // quoting or formatting.
        Cmd.Parameters.Add(new SqlParameter("@pk_Mail", SqlDbType.Int));
        Cmd.Parameters["@pk_Mail"].Value = id;
        SqlDataReader DataRead = Cmd.ExecuteReader();
        // Only the first row is read; pk_Mail is the match condition, so at most one row is
        // expected.
        if (DataRead.Read())
        {
				
          // Each number goes through its text form: a column value of 42 becomes "42" and then 42.
          // A NULL in any integer column becomes an empty string, which Convert.ToInt32 rejects
          // with a FormatException that leaves this method.
          _pk_Mail = Convert.ToInt32(DataRead["pk_Mail"].ToString());     
          _fk_Account = Convert.ToInt32(DataRead["fk_Account"].ToString());     
          _fk_User = Convert.ToInt32(DataRead["fk_User"].ToString());     
          _fk_Department = Convert.ToInt32(DataRead["fk_Department"].ToString());     
          _TypeID = Convert.ToInt32(DataRead["TypeID"].ToString());     
          _StatusID = Convert.ToInt32(DataRead["StatusID"].ToString());     
          _ParentID = Convert.ToInt32(DataRead["ParentID"].ToString());     
          _MailType = Convert.ToInt32(DataRead["MailType"].ToString());     
          // String columns are copied as text with no conversion, so a NULL here simply becomes an
          // empty string.
          _MailFrom = DataRead["MailFrom"].ToString();     
          _MailTo = DataRead["MailTo"].ToString();     
          _MailCc = DataRead["MailCc"].ToString();     
          _MailBcc = DataRead["MailBcc"].ToString();     
          _Subject = DataRead["Subject"].ToString();     
          _Body = DataRead["Body"].ToString();     
          // A bit column is read as a bool whose text is "True" or "False", and Convert.ToBoolean
          // parses that text back, so true round-trips to true.
          _IsBodyHtml = Convert.ToBoolean(DataRead["IsBodyHtml"].ToString());     
          _IsInternal = Convert.ToBoolean(DataRead["IsInternal"].ToString());     
          _IsSent = Convert.ToBoolean(DataRead["IsSent"].ToString());     
          // The stored date is formatted with the current culture's ToString, so the exact text
          // depends on the machine's settings.
          _SentDate = DataRead["SentDate"].ToString();     
          _IsStar = Convert.ToBoolean(DataRead["IsStar"].ToString());     
          _IsAttachment = Convert.ToBoolean(DataRead["IsAttachment"].ToString());     
          _AttachmentList = DataRead["AttachmentList"].ToString();     
          _IsForward = Convert.ToBoolean(DataRead["IsForward"].ToString());     
          _IsRead = Convert.ToBoolean(DataRead["IsRead"].ToString());     
          _ReadDate = DataRead["ReadDate"].ToString();     
          _Priority = Convert.ToInt32(DataRead["Priority"].ToString());     
          _IsReply = Convert.ToBoolean(DataRead["IsReply"].ToString());     
          _ReplyDate = DataRead["ReplyDate"].ToString();     
          _fk_Company = Convert.ToInt32(DataRead["fk_Company"].ToString());     
          _CreateUser = Convert.ToInt32(DataRead["CreateUser"].ToString());     
          _CreateDate = DataRead["CreateDate"].ToString();     
          _ModifyUser = Convert.ToInt32(DataRead["ModifyUser"].ToString());     
          _ModifyDate = DataRead["ModifyDate"].ToString();     
        }
      }
      finally
      {
        Conn.Close();
      }
    }
    
    /// <summary>
    /// Inserts the fields as a new Mail_List row and returns the key the database assigned, or 0 if
    /// anything fails. The pk_Mail field is not sent, because the key is produced by the database.
    /// The field is also left unchanged afterwards.
    /// </summary>
    public int InsertData()
    {

      SqlConnection Conn = new SqlConnection(Connection.ConnString());
      try
      {
        Conn.Open();
        // Lists 31 columns, every field except pk_Mail, in the same order as the parameters added
        // below; a new column must be added to the column list, the values list and the parameter
        // list together.
        string strSql =
                    "insert into Mail_List(fk_Account,fk_User,fk_Department,TypeID,StatusID,ParentID,MailType,MailFrom,MailTo,MailCc,MailBcc,Subject,Body,IsBodyHtml,IsInternal,IsSent,SentDate,IsStar,IsAttachment,AttachmentList,IsForward,IsRead,ReadDate,Priority,IsReply,ReplyDate,fk_Company,CreateUser,CreateDate,ModifyUser,ModifyDate) values (@fk_Account,@fk_User,@fk_Department,@TypeID,@StatusID,@ParentID,@MailType,@MailFrom,@MailTo,@MailCc,@MailBcc,@Subject,@Body,@IsBodyHtml,@IsInternal,@IsSent,@SentDate,@IsStar,@IsAttachment,@AttachmentList,@IsForward,@IsRead,@ReadDate,@Priority,@IsReply,@ReplyDate,@fk_Company,@CreateUser,@CreateDate,@ModifyUser,@ModifyDate)";

        SqlCommand Cmd = new SqlCommand(strSql, Conn);
        Cmd.Parameters.Add(new SqlParameter("@fk_Account", SqlDbType.Int));
        Cmd.Parameters["@fk_Account"].Value = _fk_Account;
        Cmd.Parameters.Add(new SqlParameter("@fk_User", SqlDbType.Int));
        Cmd.Parameters["@fk_User"].Value = _fk_User;
        Cmd.Parameters.Add(new SqlParameter("@fk_Department", SqlDbType.Int));
        Cmd.Parameters["@fk_Department"].Value = _fk_Department;
        Cmd.Parameters.Add(new SqlParameter("@TypeID", SqlDbType.Int));
        Cmd.Parameters["@TypeID"].Value = _TypeID;
        Cmd.Parameters.Add(new SqlParameter("@StatusID", SqlDbType.Int));
        Cmd.Parameters["@StatusID"].Value = _StatusID;
        Cmd.Parameters.Add(new SqlParameter("@ParentID", SqlDbType.Int));
        Cmd.Parameters["@ParentID"].Value = _ParentID;
        Cmd.Parameters.Add(new SqlParameter("@MailType", SqlDbType.Int));
        Cmd.Parameters["@MailType"].Value = _MailType;
        // Each text parameter carries a size that matches its column width, such as 100 for the
        // sender, 2000 for each address list, 200 for the subject and 500 for the attachment list.
        // Values longer than the size are cut to that length when sent.
        Cmd.Parameters.Add(new SqlParameter("@MailFrom", SqlDbType.NVarChar,100));
        Cmd.Parameters["@MailFrom"].Value = _MailFrom;
        Cmd.Parameters.Add(new SqlParameter("@MailTo", SqlDbType.NVarChar,2000));
        Cmd.Parameters["@MailTo"].Value = _MailTo;
        Cmd.Parameters.Add(new SqlParameter("@MailCc", SqlDbType.NVarChar,2000));
        Cmd.Parameters["@MailCc"].Value = _MailCc;
        Cmd.Parameters.Add(new SqlParameter("@MailBcc", SqlDbType.NVarChar,2000));
        Cmd.Parameters["@MailBcc"].Value = _MailBcc;
        Cmd.Parameters.Add(new SqlParameter("@Subject", SqlDbType.NVarChar,200));
        Cmd.Parameters["@Subject"].Value = _Subject;
        // A size of -1 declares an nvarchar(max) parameter, so the body has no length limit on the
        // client side.
        Cmd.Parameters.Add(new SqlParameter("@Body", SqlDbType.NVarChar,-1));
        Cmd.Parameters["@Body"].Value = _Body;
        Cmd.Parameters.Add(new SqlParameter("@IsBodyHtml", SqlDbType.Bit));
        Cmd.Parameters["@IsBodyHtml"].Value = _IsBodyHtml;
        Cmd.Parameters.Add(new SqlParameter("@IsInternal", SqlDbType.Bit));
        Cmd.Parameters["@IsInternal"].Value = _IsInternal;
        Cmd.Parameters.Add(new SqlParameter("@IsSent", SqlDbType.Bit));
        Cmd.Parameters["@IsSent"].Value = _IsSent;
        // The string field is assigned to a DateTime parameter; it must be text that the date
        // conversion accepts, or the insert fails and the method returns 0.
        Cmd.Parameters.Add(new SqlParameter("@SentDate", SqlDbType.DateTime));
        Cmd.Parameters["@SentDate"].Value = _SentDate;
        Cmd.Parameters.Add(new SqlParameter("@IsStar", SqlDbType.Bit));
        Cmd.Parameters["@IsStar"].Value = _IsStar;
        Cmd.Parameters.Add(new SqlParameter("@IsAttachment", SqlDbType.Bit));
        Cmd.Parameters["@IsAttachment"].Value = _IsAttachment;
        Cmd.Parameters.Add(new SqlParameter("@AttachmentList", SqlDbType.NVarChar,500));
        Cmd.Parameters["@AttachmentList"].Value = _AttachmentList;
        Cmd.Parameters.Add(new SqlParameter("@IsForward", SqlDbType.Bit));
        Cmd.Parameters["@IsForward"].Value = _IsForward;
        Cmd.Parameters.Add(new SqlParameter("@IsRead", SqlDbType.Bit));
        Cmd.Parameters["@IsRead"].Value = _IsRead;
        Cmd.Parameters.Add(new SqlParameter("@ReadDate", SqlDbType.DateTime));
        Cmd.Parameters["@ReadDate"].Value = _ReadDate;
        Cmd.Parameters.Add(new SqlParameter("@Priority", SqlDbType.Int));
        Cmd.Parameters["@Priority"].Value = _Priority;
        Cmd.Parameters.Add(new SqlParameter("@IsReply", SqlDbType.Bit));
        Cmd.Parameters["@IsReply"].Value = _IsReply;
        Cmd.Parameters.Add(new SqlParameter("@ReplyDate", SqlDbType.DateTime));
        Cmd.Parameters["@ReplyDate"].Value = _ReplyDate;
        Cmd.Parameters.Add(new SqlParameter("@fk_Company", SqlDbType.Int));
        Cmd.Parameters["@fk_Company"].Value = _fk_Company;
        Cmd.Parameters.Add(new SqlParameter("@CreateUser", SqlDbType.Int));
        Cmd.Parameters["@CreateUser"].Value = _CreateUser;
        Cmd.Parameters.Add(new SqlParameter("@CreateDate", SqlDbType.DateTime));
        Cmd.Parameters["@CreateDate"].Value = _CreateDate;
        Cmd.Parameters.Add(new SqlParameter("@ModifyUser", SqlDbType.Int));
        Cmd.Parameters["@ModifyUser"].Value = _ModifyUser;
        Cmd.Parameters.Add(new SqlParameter("@ModifyDate", SqlDbType.DateTime));
        Cmd.Parameters["@ModifyDate"].Value = _ModifyDate;
        // The insert runs first, and the identity query below must follow it on the same open
        // connection, because @@identity reports the last identity value generated in this
        // connection's session.
        Cmd.ExecuteNonQuery();
        // The same command object is reused with new text; the parameters stay attached but the
        // new query does not reference them.
        Cmd.CommandText = "select @@identity";
        // For example, if the database assigned key 1057 to the new row, this returns 1057; the
        // caller must store it, since _pk_Mail is not updated here.
        return Convert.ToInt32(Cmd.ExecuteScalar());
      }

      catch
      {
        // Any exception, from opening the connection, from the insert or from the identity query,
        // is swallowed and turned into 0. A caller therefore treats 0 as failure and gets no
        // detail about the cause.
        return 0;
      }
      finally
      {
        // Runs after either return above, so the connection is closed on success and on failure
        // alike.
        Conn.Close();
      }
    }
    
    /// <summary>
    /// Overwrites every column of the row whose pk_Mail equals id with the current field values,
    /// including CreateUser and CreateDate. A caller changing only a few values should load the row
    /// with GetData first, or the other columns are replaced by the field defaults. The key comes
    /// from the id argument, not from _pk_Mail. If no row matches, nothing changes and no error is
    /// raised. Unlike InsertData, exceptions are not caught and reach the caller after the
    /// connection is closed.
    /// </summary>
    public void UpdateData(int id)
    {
      SqlConnection Conn = new SqlConnection(Connection.ConnString());
      try
      {
        Conn.Open();
        // The column list matches the insert statement plus a where clause on pk_Mail; keep both
        // statements and their parameter lists in step when columns change.
        string strSql =
                    "update Mail_List set fk_Account=@fk_Account,fk_User=@fk_User,fk_Department=@fk_Department,TypeID=@TypeID,StatusID=@StatusID,ParentID=@ParentID,MailType=@MailType,MailFrom=@MailFrom,MailTo=@MailTo,MailCc=@MailCc,MailBcc=@MailBcc,Subject=@Subject,Body=@Body,IsBodyHtml=@IsBodyHtml,IsInternal=@IsInternal,IsSent=@IsSent,SentDate=@SentDate,IsStar=@IsStar,IsAttachment=@IsAttachment,AttachmentList=@AttachmentList,IsForward=@IsForward,IsRead=@IsRead,ReadDate=@ReadDate,Priority=@Priority,IsReply=@IsReply,ReplyDate=@ReplyDate,fk_Company=@fk_Company,CreateUser=@CreateUser,CreateDate=@CreateDate,ModifyUser=@ModifyUser,ModifyDate=@ModifyDate where pk_Mail=@pk_Mail";

        SqlCommand Cmd = new SqlCommand(strSql, Conn);
        Cmd.Parameters.Add(new SqlParameter("@fk_Account", SqlDbType.Int));
        Cmd.Parameters["@fk_Account"].Value = _fk_Account;
        Cmd.Parameters.Add(new SqlParameter("@fk_User", SqlDbType.Int));
        Cmd.Parameters["@fk_User"].Value = _fk_User;
        Cmd.Parameters.Add(new SqlParameter("@fk_Department", SqlDbType.Int));
        Cmd.Parameters["@fk_Department"].Value = _fk_Department;
        Cmd.Parameters.Add(new SqlParameter("@TypeID", SqlDbType.Int));
        Cmd.Parameters["@TypeID"].Value = _TypeID;
        Cmd.Parameters.Add(new SqlParameter("@StatusID", SqlDbType.Int));
        Cmd.Parameters["@StatusID"].Value = _StatusID;
        Cmd.Parameters.Add(new SqlParameter("@ParentID", SqlDbType.Int));
        Cmd.Parameters["@ParentID"].Value = _ParentID;
        Cmd.Parameters.Add(new SqlParameter("@MailType", SqlDbType.Int));
        Cmd.Parameters["@MailType"].Value = _MailType;
        Cmd.Parameters.Add(new SqlParameter("@MailFrom", SqlDbType.NVarChar,100));
        Cmd.Parameters["@MailFrom"].Value = _MailFrom;
        Cmd.Parameters.Add(new SqlParameter("@MailTo", SqlDbType.NVarChar,2000));
        Cmd.Parameters["@MailTo"].Value = _MailTo;
        Cmd.Parameters.Add(new SqlParameter("@MailCc", SqlDbType.NVarChar,2000));
        Cmd.Parameters["@MailCc"].Value = _MailCc;
        Cmd.Parameters.Add(new SqlParameter("@MailBcc", SqlDbType.NVarChar,2000));
        Cmd.Parameters["@MailBcc"].Value = _MailBcc;
        Cmd.Parameters.Add(new SqlParameter("@Subject", SqlDbType.NVarChar,200));
        Cmd.Parameters["@Subject"].Value = _Subject;
        Cmd.Parameters.Add(new SqlParameter("@Body", SqlDbType.NVarChar,-1));
        Cmd.Parameters["@Body"].Value = _Body;
        Cmd.Parameters.Add(new SqlParameter("@IsBodyHtml", SqlDbType.Bit));
        Cmd.Parameters["@IsBodyHtml"].Value = _IsBodyHtml;
        Cmd.Parameters.Add(new SqlParameter("@IsInternal", SqlDbType.Bit));
        Cmd.Parameters["@IsInternal"].Value = _IsInternal;
        Cmd.Parameters.Add(new SqlParameter("@IsSent", SqlDbType.Bit));
        Cmd.Parameters["@IsSent"].Value = _IsSent;
        Cmd.Parameters.Add(new SqlParameter("@SentDate", SqlDbType.DateTime));
        Cmd.Parameters["@SentDate"].Value = _SentDate;
        Cmd.Parameters.Add(new SqlParameter("@IsStar", SqlDbType.Bit));
        Cmd.Parameters["@IsStar"].Value = _IsStar;
        Cmd.Parameters.Add(new SqlParameter("@IsAttachment", SqlDbType.Bit));
        Cmd.Parameters["@IsAttachment"].Value = _IsAttachment;
        Cmd.Parameters.Add(new SqlParameter("@AttachmentList", SqlDbType.NVarChar,500));
        Cmd.Parameters["@AttachmentList"].Value = _AttachmentList;
        Cmd.Parameters.Add(new SqlParameter("@IsForward", SqlDbType.Bit));
        Cmd.Parameters["@IsForward"].Value = _IsForward;
        Cmd.Parameters.Add(new SqlParameter("@IsRead", SqlDbType.Bit));
        Cmd.Parameters["@IsRead"].Value = _IsRead;
        Cmd.Parameters.Add(new SqlParameter("@ReadDate", SqlDbType.DateTime));
        Cmd.Parameters["@ReadDate"].Value = _ReadDate;
        Cmd.Parameters.Add(new SqlParameter("@Priority", SqlDbType.Int));
        Cmd.Parameters["@Priority"].Value = _Priority;
        Cmd.Parameters.Add(new SqlParameter("@IsReply", SqlDbType.Bit));
        Cmd.Parameters["@IsReply"].Value = _IsReply;
        Cmd.Parameters.Add(new SqlParameter("@ReplyDate", SqlDbType.DateTime));
        Cmd.Parameters["@ReplyDate"].Value = _ReplyDate;
        Cmd.Parameters.Add(new SqlParameter("@fk_Company", SqlDbType.Int));
        Cmd.Parameters["@fk_Company"].Value = _fk_Company;
        Cmd.Parameters.Add(new SqlParameter("@CreateUser", SqlDbType.Int));
        Cmd.Parameters["@CreateUser"].Value = _CreateUser;
        Cmd.Parameters.Add(new SqlParameter("@CreateDate", SqlDbType.DateTime));
        Cmd.Parameters["@CreateDate"].Value = _CreateDate;
        Cmd.Parameters.Add(new SqlParameter("@ModifyUser", SqlDbType.Int));
        Cmd.Parameters["@ModifyUser"].Value = _ModifyUser;
        Cmd.Parameters.Add(new SqlParameter("@ModifyDate", SqlDbType.DateTime));
        Cmd.Parameters["@ModifyDate"].Value = _ModifyDate;
        // Added last, though order does not matter here because parameters are matched by name.
        Cmd.Parameters.Add(new SqlParameter("@pk_Mail", SqlDbType.Int));
        Cmd.Parameters["@pk_Mail"].Value = id;
        Cmd.ExecuteNonQuery();
      }
      finally
      {
        Conn.Close();
      }
    }
    
    /// <summary>
    /// Deletes the row with key id without reading or clearing this object's fields, so the object
    /// still holds the deleted row's values afterwards. The statement text is built by appending
    /// the integer to the SQL; for example, id 42 gives "delete from Mail_List where pk_Mail=42".
    /// The statement is then handed to Sql.SqlQuery, which runs it, and a key with no row deletes
    /// nothing.
    /// </summary>
    public void DeleteData(int id)
    {
      Sql.SqlQuery("delete from Mail_List where pk_Mail=" + id);
    }
  }
}
