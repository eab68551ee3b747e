/*
 * Maps one row of the Supplier_List table to an in-memory object and moves that row between the
 * object and SQL Server. Every value lives in a private field behind a plain property, and the
 * database methods read and write those same fields. GetData fills the fields from the row with a
 * given key. InsertData and UpdateData send every field back as a typed parameter. A typical edit
 * calls GetData(id), changes properties, then calls UpdateData(id), because the update rewrites
 * every column; InsertData hands the new key back to the caller rather than storing it, and
 * DeleteData removes a row by key.
 */
using System.Data.SqlClient;
using System.Data;

namespace SolneLia.Office.Supplier
{
    /// <summary>
    /// A new instance holds zero for every int, false for both flags and null for every string, and
    /// InsertData sends those values as they stand unless each property is set first.
    /// </summary>
    public class List
    {
        #region 字段

        /// <summary>
        /// Only GetData fills this field. InsertData never sends it, and UpdateData and DeleteData
        /// take the key as an argument, so this value never chooses which row gets written.
        /// </summary>
        private int _pk_Supplier;
        /// <summary>
        /// The five int fields are read in GetData by converting the column's text with
        /// Convert.ToInt32, so their columns must hold non-null values for a load to succeed.
        /// </summary>
        private int _fk_User;
        private int _fk_Department;
        private int _TypeID;
        private int _StatusID;
        /// <summary>
        /// Text fields go out as NVarChar parameters whose declared size caps how much is sent:
        /// ShortName and SupplierLevel take 10 characters, Address, Remark and AlertInfo take 500,
        /// and Description is unbounded.
        /// </summary>
        private string _FullName;
        private string _ShortName;
        private string _SupplierType;
        private string _SupplierLevel;
        private string _SupplierProperty;
        private string _SupplierState;
        private string _SupplierSource;
        private string _Industry;
        private string _Nature;
        private string _EmployeNum;
        private string _License;
        private string _Tags;
        private string _Contact;
        private string _Website;
        private string _Email;
        private string _TEL;
        private string _Mobile;
        private string _Fax;
        private string _Wechat;
        private string _QQ;
        private string _Wangwang;
        private string _Weibo;
        private string _ZipCode;
        private string _Country;
        private string _Province;
        private string _City;
        private string _County;
        private string _Address;
        private string _Remark;
        private string _Description;
        private string _ImagePath;
        private string _FilePath;
        /// <summary>
        /// Dates are kept as text. GetData stores the reader's string form of the column, and
        /// InsertData and UpdateData hand the string to a DateTime parameter, so the text must
        /// still parse as a date when the command runs.
        /// </summary>
        private string _StartDate;
        private string _EndDate;
        /// <summary>
        /// Both flags map to bit columns and pass straight through as bool on insert and update.
        /// </summary>
        private bool _IsStar;
        private bool _IsAlert;
        private string _AlertDate;
        private string _AlertInfo;
        /// <summary>
        /// The audit fields are written as they stand by both InsertData and UpdateData, and
        /// nothing here fills them in, so the caller must set the user ids and the create and
        /// modify dates.
        /// </summary>
        private int _CreateUser;
        private string _CreateDate;
        private int _ModifyUser;
        private string _ModifyDate;

        /// <summary>
        /// Setting this changes only the in-memory value; it does not redirect UpdateData or
        /// DeleteData, which both use their id argument.
        /// </summary>
        public int pk_Supplier
        {
            get { return _pk_Supplier; }
            set { _pk_Supplier = value; }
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

        public string FullName
        {
            get { return _FullName; }
            set { _FullName = value; }
        }

        public string ShortName
        {
            get { return _ShortName; }
            set { _ShortName = value; }
        }

        public string SupplierType
        {
            get { return _SupplierType; }
            set { _SupplierType = value; }
        }

        public string SupplierLevel
        {
            get { return _SupplierLevel; }
            set { _SupplierLevel = value; }
        }

        public string SupplierProperty
        {
            get { return _SupplierProperty; }
            set { _SupplierProperty = value; }
        }

        public string SupplierState
        {
            get { return _SupplierState; }
            set { _SupplierState = value; }
        }

        public string SupplierSource
        {
            get { return _SupplierSource; }
            set { _SupplierSource = value; }
        }

        public string Industry
        {
            get { return _Industry; }
            set { _Industry = value; }
        }

        public string Nature
        {
            get { return _Nature; }
            set { _Nature = value; }
        }

        public string EmployeNum
        {
            get { return _EmployeNum; }
            set { _EmployeNum = value; }
        }

        public string License
        {
            get { return _License; }
            set { _License = value; }
        }

        public string Tags
        {
            get { return _Tags; }
            set { _Tags = value; }
        }

        public string Contact
        {
            get { return _Contact; }
            set { _Contact = value; }
        }

        public string Website
        {
            get { return _Website; }
            set { _Website = value; }
        }

        public string Email
        {
            get { return _Email; }
            set { _Email = value; }
        }

        public string TEL
        {
            get { return _TEL; }
            set { _TEL = value; }
        }

        public string Mobile
        {
            get { return _Mobile; }
            set { _Mobile = value; }
        }

        public string Fax
        {
            get { return _Fax; }
            set { _Fax = value; }
        }

        public string Wechat
        {
            get { return _Wechat; }
            set { _Wechat = value; }
        }

        public string QQ
        {
            get { return _QQ; }
            set { _QQ = value; }
        }

        public string Wangwang
        {
            get { return _Wangwang; }
            set { _Wangwang = value; }
        }

        public string Weibo
        {
            get { return _Weibo; }
            set { _Weibo = value; }
        }

        public string ZipCode
        {
            get { return _ZipCode; }
            set { _ZipCode = value; }
        }

        public string Country
        {
            get { return _Country; }
            set { _Country = value; }
        }

        public string Province
        {
            get { return _Province; }
            set { _Province = value; }
        }

        public string City
        {
            get { return _City; }
            set { _City = value; }
        }

        public string County
        {
            get { return _County; }
            set { _County = value; }
        }

        public string Address
        {
            get { return _Address; }
            set { _Address = value; }
        }

        public string Remark
        {
            get { return _Remark; }
            set { _Remark = value; }
        }

        public string Description
        {
            get { return _Description; }
            set { _Description = value; }
        }

        public string ImagePath
        {
            get { return _ImagePath; }
            set { _ImagePath = value; }
        }

        public string FilePath
        {
            get { return _FilePath; }
            set { _FilePath = value; }
        }

        public string StartDate
        {
            get { return _StartDate; }
            set { _StartDate = value; }
        }

        public string EndDate
        {
            get { return _EndDate; }
            set { _EndDate = value; }
        }

        public bool IsStar
        {
            get { return _IsStar; }
            set { _IsStar = value; }
        }

        public bool IsAlert
        {
            get { return _IsAlert; }
            set { _IsAlert = value; }
        }

        public string AlertDate
        {
            get { return _AlertDate; }
            set { _AlertDate = value; }
        }

        public string AlertInfo
        {
            get { return _AlertInfo; }
            set { _AlertInfo = value; }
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

        #endregion

        #region 操作

        /// <summary>
        /// Loads the row whose key equals id into the fields. If no row matches, Read returns false
        /// and every field keeps its earlier value, so a caller can check pk_Supplier afterward; a
        /// fresh object still shows 0.
        /// </summary>
        public void GetData(int id)
        {
            // A new connection is made for each call and closed in the finally block, even when
            // opening, reading or converting throws, and any such exception still reaches the
            // caller.
            SqlConnection cnn = new SqlConnection(Connection.ConnString());

            try
            {
                cnn.Open();
                string sql = "select * from Supplier_List where pk_Supplier=@pk_Supplier";
                SqlCommand cmd = new SqlCommand(sql, cnn);

                // The key travels as a typed Int parameter instead of being pasted into the
                // statement text.
                cmd.Parameters.Add(new SqlParameter("@pk_Supplier", SqlDbType.Int));
                cmd.Parameters["@pk_Supplier"].Value = id;

                SqlDataReader rdr = cmd.ExecuteReader();

                // Only the first row returned is used; the where clause matches the key exactly,
                // so one row is expected.
                if (rdr.Read())
                {
                    // Integer columns are turned into text and then parsed. A NULL column comes
                    // back as DBNull, whose text is empty, and Convert.ToInt32 throws a
                    // FormatException on it; any fields assigned before that line keep their new
                    // values.
                    _pk_Supplier = System.Convert.ToInt32(rdr["pk_Supplier"].ToString());
                    _fk_User = System.Convert.ToInt32(rdr["fk_User"].ToString());
                    _fk_Department = System.Convert.ToInt32(rdr["fk_Department"].ToString());
                    _TypeID = System.Convert.ToInt32(rdr["TypeID"].ToString());
                    _StatusID = System.Convert.ToInt32(rdr["StatusID"].ToString());
                    // A NULL text column comes back as DBNull, whose ToString is an empty string,
                    // so after a successful load none of these string fields is null.
                    _FullName = rdr["FullName"].ToString();
                    _ShortName = rdr["ShortName"].ToString();
                    _SupplierType = rdr["SupplierType"].ToString();
                    _SupplierLevel = rdr["SupplierLevel"].ToString();
                    _SupplierProperty = rdr["SupplierProperty"].ToString();
                    _SupplierState = rdr["SupplierState"].ToString();
                    _SupplierSource = rdr["SupplierSource"].ToString();
                    _Industry = rdr["Industry"].ToString();
                    _Nature = rdr["Nature"].ToString();
                    _EmployeNum = rdr["EmployeNum"].ToString();
                    _License = rdr["License"].ToString();
                    _Tags = rdr["Tags"].ToString();
                    _Contact = rdr["Contact"].ToString();
                    _Website = rdr["Website"].ToString();
                    _Email = rdr["Email"].ToString();
                    _TEL = rdr["TEL"].ToString();
                    _Mobile = rdr["Mobile"].ToString();
                    _Fax = rdr["Fax"].ToString();
                    _Wechat = rdr["Wechat"].ToString();
                    _QQ = rdr["QQ"].ToString();
                    _Wangwang = rdr["Wangwang"].ToString();
                    _Weibo = rdr["Weibo"].ToString();
                    _ZipCode = rdr["ZipCode"].ToString();
                    _Country = rdr["Country"].ToString();
                    _Province = rdr["Province"].ToString();
                    _City = rdr["City"].ToString();
                    _County = rdr["County"].ToString();
                    _Address = rdr["Address"].ToString();
                    _Remark = rdr["Remark"].ToString();
                    _Description = rdr["Description"].ToString();
                    _ImagePath = rdr["ImagePath"].ToString();
                    _FilePath = rdr["FilePath"].ToString();
                    // Date columns come back as DateTime and are stored in their string form under
                    // the current culture; a NULL date becomes an empty string, which a later
                    // insert or update cannot turn back into a date.
                    _StartDate = rdr["StartDate"].ToString();
                    _EndDate = rdr["EndDate"].ToString();
                    // Bit columns come back as bool and make a round trip through text: bit 1
                    // gives true, then "True", and Convert.ToBoolean turns that back into true. A
                    // NULL bit gives an empty string, which Convert.ToBoolean rejects with a
                    // FormatException.
                    _IsStar = System.Convert.ToBoolean(rdr["IsStar"].ToString());
                    _IsAlert = System.Convert.ToBoolean(rdr["IsAlert"].ToString());
                    _AlertDate = rdr["AlertDate"].ToString();
                    _AlertInfo = rdr["AlertInfo"].ToString();
                    _CreateUser = System.Convert.ToInt32(rdr["CreateUser"].ToString());
                    _CreateDate = rdr["CreateDate"].ToString();
                    _ModifyUser = System.Convert.ToInt32(rdr["ModifyUser"].ToString());
                    _ModifyDate = rdr["ModifyDate"].ToString();
                }
            }
            finally
            {
                cnn.Close();
            }
        }

        /// <summary>
        /// Writes the current fields as a new row and returns the key the database generated. Any
        /// failure returns 0 instead of throwing, so callers must treat 0 as failure. The new key
        /// is not copied into _pk_Supplier; to keep working with the row, the caller must store the
        /// returned value itself.
        /// </summary>
        public int InsertData()
        {
            SqlConnection cnn = new SqlConnection(Connection.ConnString());

            // pk_Supplier is left out of both lists, so the database supplies the key. The 46
            // column names and the 46 placeholders are matched by position, so any column added or
            // moved here must appear at the same place in both lists.
            string sql = "insert into Supplier_List(" +
            "fk_User," +
            "fk_Department," +
            "TypeID," +
            "StatusID," +
            "FullName," +
            "ShortName," +
            "SupplierType," +
            "SupplierLevel," +
            "SupplierProperty," +
            "SupplierState," +
            "SupplierSource," +
            "Industry," +
            "Nature," +
            "EmployeNum," +
            "License," +
            "Tags," +
            "Contact," +
            "Website," +
            "Email," +
            "TEL," +
            "Mobile," +
            "Fax," +
            "Wechat," +
            "QQ," +
            "Wangwang," +
            "Weibo," +
            "ZipCode," +
            "Country," +
            "Province," +
            "City," +
            "County," +
            "Address," +
            "Remark," +
            "Description," +
            "ImagePath," +
            "FilePath," +
            "StartDate," +
            "EndDate," +
            "IsStar," +
            "IsAlert," +
            "AlertDate," +
            "AlertInfo," +
            "CreateUser," +
            "CreateDate," +
            "ModifyUser," +
            "ModifyDate" +
            ") values (" +
            "@fk_User," +
            "@fk_Department," +
            "@TypeID," +
            "@StatusID," +
            "@FullName," +
            "@ShortName," +
            "@SupplierType," +
            "@SupplierLevel," +
            "@SupplierProperty," +
            "@SupplierState," +
            "@SupplierSource," +
            "@Industry," +
            "@Nature," +
            "@EmployeNum," +
            "@License," +
            "@Tags," +
            "@Contact," +
            "@Website," +
            "@Email," +
            "@TEL," +
            "@Mobile," +
            "@Fax," +
            "@Wechat," +
            "@QQ," +
            "@Wangwang," +
            "@Weibo," +
            "@ZipCode," +
            "@Country," +
            "@Province," +
            "@City," +
            "@County," +
            "@Address," +
            "@Remark," +
            "@Description," +
            "@ImagePath," +
            "@FilePath," +
            "@StartDate," +
            "@EndDate," +
            "@IsStar," +
            "@IsAlert," +
            "@AlertDate," +
            "@AlertInfo," +
            "@CreateUser," +
            "@CreateDate," +
            "@ModifyUser," +
            "@ModifyDate)";

            // Each placeholder gets one typed parameter, added by a name that must match the SQL
            // text exactly; a placeholder with no matching parameter makes the statement fail, and
            // the method then returns 0.
            SqlCommand cmd = new SqlCommand(sql, cnn);
            cmd.Parameters.Add(new SqlParameter("@fk_User", SqlDbType.Int));
            cmd.Parameters["@fk_User"].Value = _fk_User;
            cmd.Parameters.Add(new SqlParameter("@fk_Department", SqlDbType.Int));
            cmd.Parameters["@fk_Department"].Value = _fk_Department;
            cmd.Parameters.Add(new SqlParameter("@TypeID", SqlDbType.Int));
            cmd.Parameters["@TypeID"].Value = _TypeID;
            cmd.Parameters.Add(new SqlParameter("@StatusID", SqlDbType.Int));
            cmd.Parameters["@StatusID"].Value = _StatusID;
            // For NVarChar parameters the declared size caps what is sent, so a 12-character
            // ShortName two lines down goes out as its first 10 characters. A field that is still
            // null counts as a parameter not supplied, so SQL Server rejects the insert and the
            // method returns 0.
            cmd.Parameters.Add(new SqlParameter("@FullName", SqlDbType.NVarChar, 100));
            cmd.Parameters["@FullName"].Value = _FullName;
            cmd.Parameters.Add(new SqlParameter("@ShortName", SqlDbType.NVarChar, 10));
            cmd.Parameters["@ShortName"].Value = _ShortName;
            cmd.Parameters.Add(new SqlParameter("@SupplierType", SqlDbType.NVarChar, 50));
            cmd.Parameters["@SupplierType"].Value = _SupplierType;
            cmd.Parameters.Add(new SqlParameter("@SupplierLevel", SqlDbType.NVarChar, 10));
            cmd.Parameters["@SupplierLevel"].Value = _SupplierLevel;
            cmd.Parameters.Add(new SqlParameter("@SupplierProperty", SqlDbType.NVarChar, 50));
            cmd.Parameters["@SupplierProperty"].Value = _SupplierProperty;
            cmd.Parameters.Add(new SqlParameter("@SupplierState", SqlDbType.NVarChar, 50));
            cmd.Parameters["@SupplierState"].Value = _SupplierState;
            cmd.Parameters.Add(new SqlParameter("@SupplierSource", SqlDbType.NVarChar, 50));
            cmd.Parameters["@SupplierSource"].Value = _SupplierSource;
            cmd.Parameters.Add(new SqlParameter("@Industry", SqlDbType.NVarChar, 50));
            cmd.Parameters["@Industry"].Value = _Industry;
            cmd.Parameters.Add(new SqlParameter("@Nature", SqlDbType.NVarChar, 50));
            cmd.Parameters["@Nature"].Value = _Nature;
            cmd.Parameters.Add(new SqlParameter("@EmployeNum", SqlDbType.NVarChar, 50));
            cmd.Parameters["@EmployeNum"].Value = _EmployeNum;
            cmd.Parameters.Add(new SqlParameter("@License", SqlDbType.NVarChar, 100));
            cmd.Parameters["@License"].Value = _License;
            cmd.Parameters.Add(new SqlParameter("@Tags", SqlDbType.NVarChar, 200));
            cmd.Parameters["@Tags"].Value = _Tags;
            cmd.Parameters.Add(new SqlParameter("@Contact", SqlDbType.NVarChar, 50));
            cmd.Parameters["@Contact"].Value = _Contact;
            cmd.Parameters.Add(new SqlParameter("@Website", SqlDbType.NVarChar, 100));
            cmd.Parameters["@Website"].Value = _Website;
            cmd.Parameters.Add(new SqlParameter("@Email", SqlDbType.NVarChar, 100));
            cmd.Parameters["@Email"].Value = _Email;
            cmd.Parameters.Add(new SqlParameter("@TEL", SqlDbType.NVarChar, 50));
            cmd.Parameters["@TEL"].Value = _TEL;
            cmd.Parameters.Add(new SqlParameter("@Mobile", SqlDbType.NVarChar, 50));
            cmd.Parameters["@Mobile"].Value = _Mobile;
            cmd.Parameters.Add(new SqlParameter("@Fax", SqlDbType.NVarChar, 50));
            cmd.Parameters["@Fax"].Value = _Fax;
            cmd.Parameters.Add(new SqlParameter("@Wechat", SqlDbType.NVarChar, 50));
            cmd.Parameters["@Wechat"].Value = _Wechat;
            cmd.Parameters.Add(new SqlParameter("@QQ", SqlDbType.NVarChar, 50));
            cmd.Parameters["@QQ"].Value = _QQ;
            cmd.Parameters.Add(new SqlParameter("@Wangwang", SqlDbType.NVarChar, 50));
            cmd.Parameters["@Wangwang"].Value = _Wangwang;
            cmd.Parameters.Add(new SqlParameter("@Weibo", SqlDbType.NVarChar, 50));
            cmd.Parameters["@Weibo"].Value = _Weibo;
            cmd.Parameters.Add(new SqlParameter("@ZipCode", SqlDbType.NVarChar, 50));
            cmd.Parameters["@ZipCode"].Value = _ZipCode;
            cmd.Parameters.Add(new SqlParameter("@Country", SqlDbType.NVarChar, 50));
            cmd.Parameters["@Country"].Value = _Country;
            cmd.Parameters.Add(new SqlParameter("@Province", SqlDbType.NVarChar, 50));
            cmd.Parameters["@Province"].Value = _Province;
            cmd.Parameters.Add(new SqlParameter("@City", SqlDbType.NVarChar, 50));
            cmd.Parameters["@City"].Value = _City;
            cmd.Parameters.Add(new SqlParameter("@County", SqlDbType.NVarChar, 50));
            cmd.Parameters["@County"].Value = _County;
            cmd.Parameters.Add(new SqlParameter("@Address", SqlDbType.NVarChar, 500));
            cmd.Parameters["@Address"].Value = _Address;
            cmd.Parameters.Add(new SqlParameter("@Remark", SqlDbType.NVarChar, 500));
            cmd.Parameters["@Remark"].Value = _Remark;
            // A size of -1 declares nvarchar(max), so Description has no length cap on the client
            // side.
            cmd.Parameters.Add(new SqlParameter("@Description", SqlDbType.NVarChar, -1));
            cmd.Parameters["@Description"].Value = _Description;
            cmd.Parameters.Add(new SqlParameter("@ImagePath", SqlDbType.NVarChar, 200));
            cmd.Parameters["@ImagePath"].Value = _ImagePath;
            cmd.Parameters.Add(new SqlParameter("@FilePath", SqlDbType.NVarChar, 200));
            cmd.Parameters["@FilePath"].Value = _FilePath;
            // The field is a string, and it becomes a DateTime only when the command runs. An
            // empty or unparseable string therefore fails the whole insert, and the method returns
            // 0.
            cmd.Parameters.Add(new SqlParameter("@StartDate", SqlDbType.DateTime));
            cmd.Parameters["@StartDate"].Value = _StartDate;
            cmd.Parameters.Add(new SqlParameter("@EndDate", SqlDbType.DateTime));
            cmd.Parameters["@EndDate"].Value = _EndDate;
            cmd.Parameters.Add(new SqlParameter("@IsStar", SqlDbType.Bit));
            cmd.Parameters["@IsStar"].Value = _IsStar;
            cmd.Parameters.Add(new SqlParameter("@IsAlert", SqlDbType.Bit));
            cmd.Parameters["@IsAlert"].Value = _IsAlert;
            cmd.Parameters.Add(new SqlParameter("@AlertDate", SqlDbType.DateTime));
            cmd.Parameters["@AlertDate"].Value = _AlertDate;
            cmd.Parameters.Add(new SqlParameter("@AlertInfo", SqlDbType.NVarChar, 500));
            cmd.Parameters["@AlertInfo"].Value = _AlertInfo;
            cmd.Parameters.Add(new SqlParameter("@CreateUser", SqlDbType.Int));
            cmd.Parameters["@CreateUser"].Value = _CreateUser;
            cmd.Parameters.Add(new SqlParameter("@CreateDate", SqlDbType.DateTime));
            cmd.Parameters["@CreateDate"].Value = _CreateDate;
            cmd.Parameters.Add(new SqlParameter("@ModifyUser", SqlDbType.Int));
            cmd.Parameters["@ModifyUser"].Value = _ModifyUser;
            cmd.Parameters.Add(new SqlParameter("@ModifyDate", SqlDbType.DateTime));
            cmd.Parameters["@ModifyDate"].Value = _ModifyDate;

            // Opening the connection, running the insert and reading the identity all sit inside
            // one try block, so a failure at any of these steps leads to the catch below.
            try
            {
                cnn.Open();
                // The insert must run before the identity query, and both must share this one open
                // connection, because @@identity reports the last identity value created in the
                // session.
                cmd.ExecuteNonQuery();
                // cmd is reused, so its 46 parameters stay attached to it, but the new text refers
                // to none of them.
                cmd.CommandText = "select @@identity";
                // @@identity comes back as a numeric value, which Convert.ToInt32 narrows to the
                // int returned; for example, 42 becomes 42.
                return System.Convert.ToInt32(cmd.ExecuteScalar());
            }
            catch
            {
                // Every exception ends here, whether from opening the connection, running the
                // insert or converting the key, and yields 0; the finally block still closes the
                // connection afterward.
                return 0;
            }
            finally
            {
                cnn.Close();
            }
        }

        /// <summary>
        /// Overwrites every column of the row keyed by id with the current fields, CreateUser and
        /// CreateDate included, so load the row with GetData first and change only what should
        /// change. Nothing is caught: errors reach the caller after the connection closes. An id
        /// that matches no row changes nothing and raises no error.
        /// </summary>
        public void UpdateData(int id)
        {
            SqlConnection cnn = new SqlConnection(Connection.ConnString());

            // Sets the same 46 columns as the insert, each from its own placeholder. The key
            // appears only in the where clause and is not itself changed.
            string sql = "update Supplier_List set " +
            "fk_User=@fk_User," +
            "fk_Department=@fk_Department," +
            "TypeID=@TypeID," +
            "StatusID=@StatusID," +
            "FullName=@FullName," +
            "ShortName=@ShortName," +
            "SupplierType=@SupplierType," +
            "SupplierLevel=@SupplierLevel," +
            "SupplierProperty=@SupplierProperty," +
            "SupplierState=@SupplierState," +
            "SupplierSource=@SupplierSource," +
            "Industry=@Industry," +
            "Nature=@Nature," +
            "EmployeNum=@EmployeNum," +
            "License=@License," +
            "Tags=@Tags," +
            "Contact=@Contact," +
            "Website=@Website," +
            "Email=@Email," +
            "TEL=@TEL," +
            "Mobile=@Mobile," +
            "Fax=@Fax," +
            "Wechat=@Wechat," +
            "QQ=@QQ," +
            "Wangwang=@Wangwang," +
            "Weibo=@Weibo," +
            "ZipCode=@ZipCode," +
            "Country=@Country," +
            "Province=@Province," +
            "City=@City," +
            "County=@County," +
            "Address=@Address," +
            "Remark=@Remark," +
            "Description=@Description," +
            "ImagePath=@ImagePath," +
            "FilePath=@FilePath," +
            "StartDate=@StartDate," +
            "EndDate=@EndDate," +
            "IsStar=@IsStar," +
            "IsAlert=@IsAlert," +
            "AlertDate=@AlertDate," +
            "AlertInfo=@AlertInfo," +
            "CreateUser=@CreateUser," +
            "CreateDate=@CreateDate," +
            "ModifyUser=@ModifyUser," +
            "ModifyDate=@ModifyDate where " +
            "pk_Supplier=@pk_Supplier";

            // The parameter types and sizes match InsertData's one for one, so a length cap or
            // type changed there needs the same change here.
            SqlCommand cmd = new SqlCommand(sql, cnn);
            cmd.Parameters.Add(new SqlParameter("@fk_User", SqlDbType.Int));
            cmd.Parameters["@fk_User"].Value = _fk_User;
            cmd.Parameters.Add(new SqlParameter("@fk_Department", SqlDbType.Int));
            cmd.Parameters["@fk_Department"].Value = _fk_Department;
            cmd.Parameters.Add(new SqlParameter("@TypeID", SqlDbType.Int));
            cmd.Parameters["@TypeID"].Value = _TypeID;
            cmd.Parameters.Add(new SqlParameter("@StatusID", SqlDbType.Int));
            cmd.Parameters["@StatusID"].Value = _StatusID;
            cmd.Parameters.Add(new SqlParameter("@FullName", SqlDbType.NVarChar, 100));
            cmd.Parameters["@FullName"].Value = _FullName;
            cmd.Parameters.Add(new SqlParameter("@ShortName", SqlDbType.NVarChar, 10));
            cmd.Parameters["@ShortName"].Value = _ShortName;
            cmd.Parameters.Add(new SqlParameter("@SupplierType", SqlDbType.NVarChar, 50));
            cmd.Parameters["@SupplierType"].Value = _SupplierType;
            cmd.Parameters.Add(new SqlParameter("@SupplierLevel", SqlDbType.NVarChar, 10));
            cmd.Parameters["@SupplierLevel"].Value = _SupplierLevel;
            cmd.Parameters.Add(new SqlParameter("@SupplierProperty", SqlDbType.NVarChar, 50));
            cmd.Parameters["@SupplierProperty"].Value = _SupplierProperty;
            cmd.Parameters.Add(new SqlParameter("@SupplierState", SqlDbType.NVarChar, 50));
            cmd.Parameters["@SupplierState"].Value = _SupplierState;
            cmd.Parameters.Add(new SqlParameter("@SupplierSource", SqlDbType.NVarChar, 50));
            cmd.Parameters["@SupplierSource"].Value = _SupplierSource;
            cmd.Parameters.Add(new SqlParameter("@Industry", SqlDbType.NVarChar, 50));
            cmd.Parameters["@Industry"].Value = _Industry;
            cmd.Parameters.Add(new SqlParameter("@Nature", SqlDbType.NVarChar, 50));
            cmd.Parameters["@Nature"].Value = _Nature;
            cmd.Parameters.Add(new SqlParameter("@EmployeNum", SqlDbType.NVarChar, 50));
            cmd.Parameters["@EmployeNum"].Value = _EmployeNum;
            cmd.Parameters.Add(new SqlParameter("@License", SqlDbType.NVarChar, 100));
            cmd.Parameters["@License"].Value = _License;
            cmd.Parameters.Add(new SqlParameter("@Tags", SqlDbType.NVarChar, 200));
            cmd.Parameters["@Tags"].Value = _Tags;
            cmd.Parameters.Add(new SqlParameter("@Contact", SqlDbType.NVarChar, 50));
            cmd.Parameters["@Contact"].Value = _Contact;
            cmd.Parameters.Add(new SqlParameter("@Website", SqlDbType.NVarChar, 100));
            cmd.Parameters["@Website"].Value = _Website;
            cmd.Parameters.Add(new SqlParameter("@Email", SqlDbType.NVarChar, 100));
            cmd.Parameters["@Email"].Value = _Email;
            cmd.Parameters.Add(new SqlParameter("@TEL", SqlDbType.NVarChar, 50));
            cmd.Parameters["@TEL"].Value = _TEL;
            cmd.Parameters.Add(new SqlParameter("@Mobile", SqlDbType.NVarChar, 50));
            cmd.Parameters["@Mobile"].Value = _Mobile;
            cmd.Parameters.Add(new SqlParameter("@Fax", SqlDbType.NVarChar, 50));
            cmd.Parameters["@Fax"].Value = _Fax;
            cmd.Parameters.Add(new SqlParameter("@Wechat", SqlDbType.NVarChar, 50));
            cmd.Parameters["@Wechat"].Value = _Wechat;
            cmd.Parameters.Add(new SqlParameter("@QQ", SqlDbType.NVarChar, 50));
            cmd.Parameters["@QQ"].Value = _QQ;
            cmd.Parameters.Add(new SqlParameter("@Wangwang", SqlDbType.NVarChar, 50));
            cmd.Parameters["@Wangwang"].Value = _Wangwang;
            cmd.Parameters.Add(new SqlParameter("@Weibo", SqlDbType.NVarChar, 50));
            cmd.Parameters["@Weibo"].Value = _Weibo;
            cmd.Parameters.Add(new SqlParameter("@ZipCode", SqlDbType.NVarChar, 50));
            cmd.Parameters["@ZipCode"].Value = _ZipCode;
            cmd.Parameters.Add(new SqlParameter("@Country", SqlDbType.NVarChar, 50));
            cmd.Parameters["@Country"].Value = _Country;
            cmd.Parameters.Add(new SqlParameter("@Province", SqlDbType.NVarChar, 50));
            cmd.Parameters["@Province"].Value = _Province;
            cmd.Parameters.Add(new SqlParameter("@City", SqlDbType.NVarChar, 50));
            cmd.Parameters["@City"].Value = _City;
            cmd.Parameters.Add(new SqlParameter("@County", SqlDbType.NVarChar, 50));
            cmd.Parameters["@County"].Value = _County;
            cmd.Parameters.Add(new SqlParameter("@Address", SqlDbType.NVarChar, 500));
            cmd.Parameters["@Address"].Value = _Address;
            cmd.Parameters.Add(new SqlParameter("@Remark", SqlDbType.NVarChar, 500));
            cmd.Parameters["@Remark"].Value = _Remark;
            cmd.Parameters.Add(new SqlParameter("@Description", SqlDbType.NVarChar, -1));
            cmd.Parameters["@Description"].Value = _Description;
            cmd.Parameters.Add(new SqlParameter("@ImagePath", SqlDbType.NVarChar, 200));
            cmd.Parameters["@ImagePath"].Value = _ImagePath;
            cmd.Parameters.Add(new SqlParameter("@FilePath", SqlDbType.NVarChar, 200));
            cmd.Parameters["@FilePath"].Value = _FilePath;
            // After a GetData, these strings hold the culture-formatted text of the stored dates,
            // and they must parse back under the same culture for the update to succeed.
            cmd.Parameters.Add(new SqlParameter("@StartDate", SqlDbType.DateTime));
            cmd.Parameters["@StartDate"].Value = _StartDate;
            cmd.Parameters.Add(new SqlParameter("@EndDate", SqlDbType.DateTime));
            cmd.Parameters["@EndDate"].Value = _EndDate;
            cmd.Parameters.Add(new SqlParameter("@IsStar", SqlDbType.Bit));
            cmd.Parameters["@IsStar"].Value = _IsStar;
            cmd.Parameters.Add(new SqlParameter("@IsAlert", SqlDbType.Bit));
            cmd.Parameters["@IsAlert"].Value = _IsAlert;
            cmd.Parameters.Add(new SqlParameter("@AlertDate", SqlDbType.DateTime));
            cmd.Parameters["@AlertDate"].Value = _AlertDate;
            cmd.Parameters.Add(new SqlParameter("@AlertInfo", SqlDbType.NVarChar, 500));
            cmd.Parameters["@AlertInfo"].Value = _AlertInfo;
            cmd.Parameters.Add(new SqlParameter("@CreateUser", SqlDbType.Int));
            cmd.Parameters["@CreateUser"].Value = _CreateUser;
            cmd.Parameters.Add(new SqlParameter("@CreateDate", SqlDbType.DateTime));
            cmd.Parameters["@CreateDate"].Value = _CreateDate;
            cmd.Parameters.Add(new SqlParameter("@ModifyUser", SqlDbType.Int));
            cmd.Parameters["@ModifyUser"].Value = _ModifyUser;
            cmd.Parameters.Add(new SqlParameter("@ModifyDate", SqlDbType.DateTime));
            cmd.Parameters["@ModifyDate"].Value = _ModifyDate;
            // The key comes from the id argument, not from _pk_Supplier: an object loaded with
            // GetData(5) and saved with UpdateData(7) copies record 5's values over row 7.
            cmd.Parameters.Add(new SqlParameter("@pk_Supplier", SqlDbType.Int));
            cmd.Parameters["@pk_Supplier"].Value = id;

            try
            {
                cnn.Open();
                // The count of affected rows is discarded, so the caller gets no sign of whether a
                // row was found.
                cmd.ExecuteNonQuery();
            }
            finally
            {
                cnn.Close();
            }
        }

        //删除数据
        public void DeleteData(int id)
        {
            // Builds the delete statement by joining the int key to the text, so id 12 gives
            // "delete from Supplier_List where pk_Supplier=12", and passes it to Sql.SqlQuery.
            // This object's fields are left as they were.
            Sql.SqlQuery("delete from Supplier_List where pk_Supplier=" + id);
        }

        #endregion
    }
}
