/*
 * Maps one row of the Contract_List table onto private fields and moves that row between the
 * object and the database. GetData fills the fields from the row with a given key. InsertData
 * writes the fields as a new row and returns the generated key, or 0 on failure. UpdateData writes
 * them over the row with a given key, and DeleteData removes a row by key through Sql.SqlQuery.
 * Each of the first three opens its own connection from Connection.ConnString() and closes it in a
 * finally block, so no connection state is shared between calls; only the fields carry data from
 * one call to the next.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace SolneLia.Office.Contract
{
    using String = System.String;
    /// <summary>
    /// Has no constructor, so a fresh instance holds 0, null and false until its properties are set
    /// or GetData runs; the write methods send whatever the fields hold at the moment they are
    /// called.
    /// </summary>
    public class List
    {
        /*BLInterface Start*/

        #region 私有成員

        private int _pk_Contract;
        /// <summary>
        /// The int fields are read back in GetData by converting the column's text with
        /// Convert.ToInt32, so a DBNull column, whose text is an empty string, throws
        /// FormatException there.
        /// </summary>
        private int _fk_Order;
        private int _fk_Customer;
        private int _fk_User;
        private int _fk_Department;
        private int _TypeID;
        private int _StatusID;
        /// <summary>
        /// The string fields are sent as NVarChar with sizes 50 (Number), 100 (Title), 200
        /// (FilePath) and -1 (Description, Note).
        /// </summary>
        private string _Number;
        private string _Title;
        private string _Description;
        private string _Note;
        private string _FilePath;
        /// <summary>
        /// Both amounts go through their text form when read, so the current culture's number
        /// format is used for the ToString and the parse alike.
        /// </summary>
        private decimal _Amount;
        private decimal _FinalAmount;
        /// <summary>
        /// Dates are held as text rather than DateTime: GetData stores the culture-formatted text
        /// of the column, and the write methods hand that text to DateTime parameters, which the
        /// provider converts when the command runs.
        /// </summary>
        private string _SignDate;
        private string _StartDate;
        private string _EndDate;
        /// <summary>
        /// Filled by Convert.ToBoolean of the column's text; a bit column reads as a Boolean whose
        /// text is "True" or "False", which parses back to the same value.
        /// </summary>
        private bool _IsCheck;
        private int _CheckUser;
        private string _CheckDate;
        private int _CheckDepartment;
        private int _CreateUser;
        private string _CreateDate;
        private int _ModifyUser;
        private string _ModifyDate;

        #endregion

        #region 公開屬性

        /// <summary>
        /// Only GetData sets the backing field; InsertData does not store the key it returns here,
        /// and UpdateData and DeleteData take the key as an argument instead of reading this
        /// property.
        /// </summary>
        public int pk_Contract
        {
            set { _pk_Contract = value; }
            get { return _pk_Contract; }
        }
        public int fk_Order
        {
            set { _fk_Order = value; }
            get { return _fk_Order; }
        }
        public int fk_Customer
        {
            set { _fk_Customer = value; }
            get { return _fk_Customer; }
        }
        public int fk_User
        {
            set { _fk_User = value; }
            get { return _fk_User; }
        }
        public int fk_Department
        {
            set { _fk_Department = value; }
            get { return _fk_Department; }
        }
        public int TypeID
        {
            set { _TypeID = value; }
            get { return _TypeID; }
        }
        public int StatusID
        {
            set { _StatusID = value; }
            get { return _StatusID; }
        }
        public string Number
        {
            set { _Number = value; }
            get { return _Number; }
        }
        public string Title
        {
            set { _Title = value; }
            get { return _Title; }
        }
        public string Description
        {
            set { _Description = value; }
            get { return _Description; }
        }
        public string Note
        {
            set { _Note = value; }
            get { return _Note; }
        }
        public string FilePath
        {
            set { _FilePath = value; }
            get { return _FilePath; }
        }
        public decimal Amount
        {
            set { _Amount = value; }
            get { return _Amount; }
        }
        public decimal FinalAmount
        {
            set { _FinalAmount = value; }
            get { return _FinalAmount; }
        }
        public string SignDate
        {
            set { _SignDate = value; }
            get { return _SignDate; }
        }
        public string StartDate
        {
            set { _StartDate = value; }
            get { return _StartDate; }
        }
        public string EndDate
        {
            set { _EndDate = value; }
            get { return _EndDate; }
        }
        public bool IsCheck
        {
            set { _IsCheck = value; }
            get { return _IsCheck; }
        }
        public int CheckUser
        {
            set { _CheckUser = value; }
            get { return _CheckUser; }
        }
        public string CheckDate
        {
            set { _CheckDate = value; }
            get { return _CheckDate; }
        }
        public int CheckDepartment
        {
            set { _CheckDepartment = value; }
            get { return _CheckDepartment; }
        }
        public int CreateUser
        {
            set { _CreateUser = value; }
            get { return _CreateUser; }
        }
        public string CreateDate
        {
            set { _CreateDate = value; }
            get { return _CreateDate; }
        }
        public int ModifyUser
        {
            set { _ModifyUser = value; }
            get { return _ModifyUser; }
        }
        public string ModifyDate
        {
            set { _ModifyDate = value; }
            get { return _ModifyDate; }
        }

        #endregion

        /*BLInterface End*/

        public void GetData(int id)
        {
            // Opened inside the try, so the finally block also runs if Open itself throws.
            SqlConnection cn = new SqlConnection(Connection.ConnString());
            try
            {
                cn.Open();
                // The key is passed as a typed Int parameter; the other columns are not filtered.
                string SQL = "select * from Contract_List where pk_Contract=@pk_Contract";
                SqlCommand cmd = new SqlCommand(SQL, cn);
                cmd.Parameters.Add(new SqlParameter("@pk_Contract", SqlDbType.Int));
                cmd.Parameters["@pk_Contract"].Value = id;
                SqlDataReader dr = cmd.ExecuteReader();
                // Only the first row is read. If no row matches, nothing is assigned, so the
                // fields keep whatever they held before, with no return value or exception to
                // signal the miss.
                if (dr.Read())
                {
                    // Each value is turned into text and then parsed. For example, an int column
                    // holding 42 becomes "42" and then 42. Any conversion failure propagates to
                    // the caller, because GetData has no catch; the finally block still closes the
                    // connection.
                    _pk_Contract = Convert.ToInt32(dr["pk_Contract"].ToString());
                    _fk_Order = Convert.ToInt32(dr["fk_Order"].ToString());
                    _fk_Customer = Convert.ToInt32(dr["fk_Customer"].ToString());
                    _fk_User = Convert.ToInt32(dr["fk_User"].ToString());
                    _fk_Department = Convert.ToInt32(dr["fk_Department"].ToString());
                    _TypeID = Convert.ToInt32(dr["TypeID"].ToString());
                    _StatusID = Convert.ToInt32(dr["StatusID"].ToString());
                    // String columns take the text directly; DBNull becomes an empty string rather
                    // than null, so a reloaded object never holds null in these fields.
                    _Number = dr["Number"].ToString();
                    _Title = dr["Title"].ToString();
                    _Description = dr["Description"].ToString();
                    _Note = dr["Note"].ToString();
                    _FilePath = dr["FilePath"].ToString();
                    // A decimal column holding 1234.50 gives "1234.50" under a culture with a dot
                    // separator and parses back to 1234.50.
                    _Amount = Convert.ToDecimal(dr["Amount"].ToString());
                    _FinalAmount = Convert.ToDecimal(dr["FinalAmount"].ToString());
                    // A DateTime column yields text in the current culture's date format, and
                    // DBNull yields an empty string; UpdateData later sends exactly this text
                    // back.
                    _SignDate = dr["SignDate"].ToString();
                    _StartDate = dr["StartDate"].ToString();
                    _EndDate = dr["EndDate"].ToString();
                    _IsCheck = Convert.ToBoolean(dr["IsCheck"].ToString());
                    _CheckUser = Convert.ToInt32(dr["CheckUser"].ToString());
                    _CheckDate = dr["CheckDate"].ToString();
                    _CheckDepartment = Convert.ToInt32(dr["CheckDepartment"].ToString());
                    _CreateUser = Convert.ToInt32(dr["CreateUser"].ToString());
                    _CreateDate = dr["CreateDate"].ToString();
                    _ModifyUser = Convert.ToInt32(dr["ModifyUser"].ToString());
                    _ModifyDate = dr["ModifyDate"].ToString();
                }
            }
            finally
            {
                // Closing the connection also ends the reader opened on it, since the reader is
                // not closed separately.
                cn.Close();
            }
        }

        /// <summary>
        /// Returns the key of the new row, or 0 if any step fails. Callers that need the key must
        /// take it from the return value, because pk_Contract is left untouched.
        /// </summary>
        public int InsertData()
        {
            SqlConnection cn = new SqlConnection(Connection.ConnString());
            try
            {
                cn.Open();
                // pk_Contract is absent from the column list, so the database assigns it; the
                // value is read back after the insert.
                string SQL = "insert into Contract_List(fk_Order,fk_Customer,fk_User,fk_Department,TypeID,StatusID,Number,Title,Description,Note,FilePath,Amount,FinalAmount,SignDate,StartDate,EndDate,IsCheck,CheckUser,CheckDate,CheckDepartment,CreateUser,CreateDate,ModifyUser,ModifyDate) values (@fk_Order,@fk_Customer,@fk_User,@fk_Department,@TypeID,@StatusID,@Number,@Title,@Description,@Note,@FilePath,@Amount,@FinalAmount,@SignDate,@StartDate,@EndDate,@IsCheck,@CheckUser,@CheckDate,@CheckDepartment,@CreateUser,@CreateDate,@ModifyUser,@ModifyDate)";
                SqlCommand cmd = new SqlCommand(SQL, cn);
                cmd.Parameters.Add(new SqlParameter("@fk_Order", SqlDbType.Int));
                cmd.Parameters["@fk_Order"].Value = _fk_Order;
                cmd.Parameters.Add(new SqlParameter("@fk_Customer", SqlDbType.Int));
                cmd.Parameters["@fk_Customer"].Value = _fk_Customer;
                cmd.Parameters.Add(new SqlParameter("@fk_User", SqlDbType.Int));
                cmd.Parameters["@fk_User"].Value = _fk_User;
                cmd.Parameters.Add(new SqlParameter("@fk_Department", SqlDbType.Int));
                cmd.Parameters["@fk_Department"].Value = _fk_Department;
                cmd.Parameters.Add(new SqlParameter("@TypeID", SqlDbType.Int));
                cmd.Parameters["@TypeID"].Value = _TypeID;
                cmd.Parameters.Add(new SqlParameter("@StatusID", SqlDbType.Int));
                cmd.Parameters["@StatusID"].Value = _StatusID;
                // The size limits the parameter to that many characters when the value is sent.
                cmd.Parameters.Add(new SqlParameter("@Number", SqlDbType.NVarChar, 50));
                cmd.Parameters["@Number"].Value = _Number;
                cmd.Parameters.Add(new SqlParameter("@Title", SqlDbType.NVarChar, 100));
                cmd.Parameters["@Title"].Value = _Title;
                // A size of -1 declares the parameter as nvarchar(max), so Description and Note
                // have no length limit on this side.
                cmd.Parameters.Add(new SqlParameter("@Description", SqlDbType.NVarChar, -1));
                cmd.Parameters["@Description"].Value = _Description;
                cmd.Parameters.Add(new SqlParameter("@Note", SqlDbType.NVarChar, -1));
                cmd.Parameters["@Note"].Value = _Note;
                cmd.Parameters.Add(new SqlParameter("@FilePath", SqlDbType.NVarChar, 200));
                cmd.Parameters["@FilePath"].Value = _FilePath;
                // No precision or scale is set on either Decimal parameter, so both are inferred
                // from the value sent.
                cmd.Parameters.Add(new SqlParameter("@Amount", SqlDbType.Decimal));
                cmd.Parameters["@Amount"].Value = _Amount;
                cmd.Parameters.Add(new SqlParameter("@FinalAmount", SqlDbType.Decimal));
                cmd.Parameters["@FinalAmount"].Value = _FinalAmount;
                // The field holds text while the parameter type is DateTime. Text the provider
                // cannot convert makes ExecuteNonQuery throw, and the catch below turns that into
                // a return value of 0.
                cmd.Parameters.Add(new SqlParameter("@SignDate", SqlDbType.DateTime));
                cmd.Parameters["@SignDate"].Value = _SignDate;
                cmd.Parameters.Add(new SqlParameter("@StartDate", SqlDbType.DateTime));
                cmd.Parameters["@StartDate"].Value = _StartDate;
                cmd.Parameters.Add(new SqlParameter("@EndDate", SqlDbType.DateTime));
                cmd.Parameters["@EndDate"].Value = _EndDate;
                cmd.Parameters.Add(new SqlParameter("@IsCheck", SqlDbType.Bit));
                cmd.Parameters["@IsCheck"].Value = _IsCheck;
                cmd.Parameters.Add(new SqlParameter("@CheckUser", SqlDbType.Int));
                cmd.Parameters["@CheckUser"].Value = _CheckUser;
                cmd.Parameters.Add(new SqlParameter("@CheckDate", SqlDbType.DateTime));
                cmd.Parameters["@CheckDate"].Value = _CheckDate;
                cmd.Parameters.Add(new SqlParameter("@CheckDepartment", SqlDbType.Int));
                cmd.Parameters["@CheckDepartment"].Value = _CheckDepartment;
                cmd.Parameters.Add(new SqlParameter("@CreateUser", SqlDbType.Int));
                cmd.Parameters["@CreateUser"].Value = _CreateUser;
                cmd.Parameters.Add(new SqlParameter("@CreateDate", SqlDbType.DateTime));
                cmd.Parameters["@CreateDate"].Value = _CreateDate;
                cmd.Parameters.Add(new SqlParameter("@ModifyUser", SqlDbType.Int));
                cmd.Parameters["@ModifyUser"].Value = _ModifyUser;
                cmd.Parameters.Add(new SqlParameter("@ModifyDate", SqlDbType.DateTime));
                cmd.Parameters["@ModifyDate"].Value = _ModifyDate;
                cmd.ExecuteNonQuery();
                // The same command and connection are reused, so this query runs in the session
                // that just inserted the row. The old parameters stay attached but are not
                // referenced by the new text.
                cmd.CommandText = "select @@identity";
                // ExecuteScalar returns the identity as a numeric object; Convert.ToInt32 narrows
                // it, so an identity of 57 is returned as 57.
                return Convert.ToInt32(cmd.ExecuteScalar());
            }
            catch
            {
                // Every exception ends here, whether it comes from Open, a parameter conversion or
                // the insert, so 0 is the only failure signal and its cause is lost.
                return 0;
            }
            finally
            {
                // Runs after either return value is computed, so the connection is closed whether
                // the method returned a key or 0.
                cn.Close();
            }
        }

        /// <summary>
        /// Writes every column from the current fields, including CreateUser and CreateDate, so the
        /// object must be loaded with GetData or fully set first, or default values overwrite the
        /// stored ones. The row is chosen by id, not by pk_Contract. There is no catch and no row
        /// count, so a failure propagates, and an id that matches nothing changes nothing without
        /// notice.
        /// </summary>
        public void UpdateData(int id)
        {
            SqlConnection cn = new SqlConnection(Connection.ConnString());
            try
            {
                cn.Open();
                // The set list mirrors the insert's column list exactly; a column added to one
                // statement must be added to the other and to GetData.
                string SQL = "update Contract_List set fk_Order=@fk_Order,fk_Customer=@fk_Customer,fk_User=@fk_User,fk_Department=@fk_Department,TypeID=@TypeID,StatusID=@StatusID,Number=@Number,Title=@Title,Description=@Description,Note=@Note,FilePath=@FilePath,Amount=@Amount,FinalAmount=@FinalAmount,SignDate=@SignDate,StartDate=@StartDate,EndDate=@EndDate,IsCheck=@IsCheck,CheckUser=@CheckUser,CheckDate=@CheckDate,CheckDepartment=@CheckDepartment,CreateUser=@CreateUser,CreateDate=@CreateDate,ModifyUser=@ModifyUser,ModifyDate=@ModifyDate where pk_Contract=@pk_Contract";
                SqlCommand cmd = new SqlCommand(SQL, cn);
                cmd.Parameters.Add(new SqlParameter("@fk_Order", SqlDbType.Int));
                cmd.Parameters["@fk_Order"].Value = _fk_Order;
                cmd.Parameters.Add(new SqlParameter("@fk_Customer", SqlDbType.Int));
                cmd.Parameters["@fk_Customer"].Value = _fk_Customer;
                cmd.Parameters.Add(new SqlParameter("@fk_User", SqlDbType.Int));
                cmd.Parameters["@fk_User"].Value = _fk_User;
                cmd.Parameters.Add(new SqlParameter("@fk_Department", SqlDbType.Int));
                cmd.Parameters["@fk_Department"].Value = _fk_Department;
                cmd.Parameters.Add(new SqlParameter("@TypeID", SqlDbType.Int));
                cmd.Parameters["@TypeID"].Value = _TypeID;
                cmd.Parameters.Add(new SqlParameter("@StatusID", SqlDbType.Int));
                cmd.Parameters["@StatusID"].Value = _StatusID;
                cmd.Parameters.Add(new SqlParameter("@Number", SqlDbType.NVarChar, 50));
                cmd.Parameters["@Number"].Value = _Number;
                cmd.Parameters.Add(new SqlParameter("@Title", SqlDbType.NVarChar, 100));
                cmd.Parameters["@Title"].Value = _Title;
                cmd.Parameters.Add(new SqlParameter("@Description", SqlDbType.NVarChar, -1));
                cmd.Parameters["@Description"].Value = _Description;
                cmd.Parameters.Add(new SqlParameter("@Note", SqlDbType.NVarChar, -1));
                cmd.Parameters["@Note"].Value = _Note;
                cmd.Parameters.Add(new SqlParameter("@FilePath", SqlDbType.NVarChar, 200));
                cmd.Parameters["@FilePath"].Value = _FilePath;
                cmd.Parameters.Add(new SqlParameter("@Amount", SqlDbType.Decimal));
                cmd.Parameters["@Amount"].Value = _Amount;
                cmd.Parameters.Add(new SqlParameter("@FinalAmount", SqlDbType.Decimal));
                cmd.Parameters["@FinalAmount"].Value = _FinalAmount;
                cmd.Parameters.Add(new SqlParameter("@SignDate", SqlDbType.DateTime));
                cmd.Parameters["@SignDate"].Value = _SignDate;
                cmd.Parameters.Add(new SqlParameter("@StartDate", SqlDbType.DateTime));
                cmd.Parameters["@StartDate"].Value = _StartDate;
                cmd.Parameters.Add(new SqlParameter("@EndDate", SqlDbType.DateTime));
                cmd.Parameters["@EndDate"].Value = _EndDate;
                cmd.Parameters.Add(new SqlParameter("@IsCheck", SqlDbType.Bit));
                cmd.Parameters["@IsCheck"].Value = _IsCheck;
                cmd.Parameters.Add(new SqlParameter("@CheckUser", SqlDbType.Int));
                cmd.Parameters["@CheckUser"].Value = _CheckUser;
                cmd.Parameters.Add(new SqlParameter("@CheckDate", SqlDbType.DateTime));
                cmd.Parameters["@CheckDate"].Value = _CheckDate;
                cmd.Parameters.Add(new SqlParameter("@CheckDepartment", SqlDbType.Int));
                cmd.Parameters["@CheckDepartment"].Value = _CheckDepartment;
                cmd.Parameters.Add(new SqlParameter("@CreateUser", SqlDbType.Int));
                cmd.Parameters["@CreateUser"].Value = _CreateUser;
                cmd.Parameters.Add(new SqlParameter("@CreateDate", SqlDbType.DateTime));
                cmd.Parameters["@CreateDate"].Value = _CreateDate;
                cmd.Parameters.Add(new SqlParameter("@ModifyUser", SqlDbType.Int));
                cmd.Parameters["@ModifyUser"].Value = _ModifyUser;
                cmd.Parameters.Add(new SqlParameter("@ModifyDate", SqlDbType.DateTime));
                cmd.Parameters["@ModifyDate"].Value = _ModifyDate;
                // The key parameter is added last. Parameters are matched by name, so their order
                // does not matter.
                cmd.Parameters.Add(new SqlParameter("@pk_Contract", SqlDbType.Int));
                cmd.Parameters["@pk_Contract"].Value = id;
                // The affected-row count from ExecuteNonQuery is discarded.
                cmd.ExecuteNonQuery();
            }
            finally
            {
                cn.Close();
            }
        }

        /// <summary>
        /// Unlike the other methods, this one opens no connection here; the statement text is
        /// passed to Sql.SqlQuery.
        /// </summary>
        public void DeleteData(int id)
        {
            // The key is appended as the integer's text, so id 15 produces "delete from
            // Contract_List where pk_Contract=15".
            Sql.SqlQuery("delete from Contract_List where pk_Contract=" + id);
        }
    }
}
