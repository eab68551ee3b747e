/*
 * Holds one Workflow_List row in private fields and moves it between those fields and SQL Server.
 * GetData fills the fields from the row whose pk_Workflow equals the given id. InsertData writes
 * the fields as a new row and returns the key the database generated. UpdateData overwrites the
 * row chosen by its id argument with every field, and DeleteData removes a row by key. Each method
 * except DeleteData opens its own connection from Connection.ConnString() and closes it before
 * returning, so an instance carries only its fields between calls. The properties read and write
 * those fields without any checking.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace SolneLia.Office.Workflow
{
    using String = System.String;
    /// <summary>
    /// A newly constructed instance has 0 in every int field and null in every string field until a
    /// setter or GetData fills them. InsertData and UpdateData send whatever the fields hold when
    /// they run.
    /// </summary>
    public class List
    {
        /// <summary>
        /// Only GetData or the setter changes this field. InsertData does not store the new key
        /// here, and UpdateData uses its id argument instead.
        /// </summary>
        private int _pk_Workflow;
        private int _fk_User;
        private int _fk_Department;
        private int _fk_Template;
        private int _TypeID;
        private int _StatusID;
        private int _CurrentStepID;
        private int _NextStepID;
        private string _Number;
        private string _Title;
        private string _Description;
        private int _fk_Company;
        /// <summary>
        /// This field and the other date fields are kept as text. GetData stores the column's
        /// culture-formatted ToString() form, and a NULL column reads back as an empty string. The
        /// write methods pass this text to a DateTime parameter, so it has to parse as a date when
        /// the command executes.
        /// </summary>
        private string _StartDate;
        private string _EndDate;
        private string _NotifyUser;
        private int _CreateUser;
        private string _CreateDate;
        private int _ModifyUser;
        private string _ModifyDate;

        public int pk_Workflow
        {
            get { return _pk_Workflow; }
            set { _pk_Workflow = value; }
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

        public int fk_Template
        {
            get { return _fk_Template; }
            set { _fk_Template = value; }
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

        public int CurrentStepID
        {
            get { return _CurrentStepID; }
            set { _CurrentStepID = value; }
        }

        public int NextStepID
        {
            get { return _NextStepID; }
            set { _NextStepID = value; }
        }

        public string Number
        {
            get { return _Number; }
            set { _Number = value; }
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

        public int fk_Company
        {
            get { return _fk_Company; }
            set { _fk_Company = value; }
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

        public string NotifyUser
        {
            get { return _NotifyUser; }
            set { _NotifyUser = value; }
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
        /// Loads the row whose pk_Workflow equals id into the fields. If no row matches, Read
        /// returns false and every field keeps its earlier value. For example, on a fresh instance,
        /// a miss with id 7 leaves pk_Workflow at 0, so comparing pk_Workflow with id shows whether
        /// the load happened.
        /// </summary>
        public void GetData(int id)
        {
            // A new connection is made on each call, and the finally block closes it whether the
            // read succeeds or throws.
            System.Data.SqlClient.SqlConnection Temp_Connection = new System.Data.SqlClient.SqlConnection(Connection.ConnString());

            try
            {
                Temp_Connection.Open();
                String sqlstr = "select * from Workflow_List where pk_Workflow=@pk_Workflow";
                SqlCommand sqlcom = new SqlCommand(sqlstr, Temp_Connection);

                // The id is bound as an Int parameter rather than written into the statement text.
                sqlcom.Parameters.Add(new SqlParameter("@pk_Workflow", SqlDbType.Int));
                sqlcom.Parameters["@pk_Workflow"].Value = id;

                SqlDataReader dr = sqlcom.ExecuteReader();
                // Only the first returned row is read.
                if (dr.Read())
                {
                    // Each int column passes through its string form, so 12 becomes "12" and then
                    // 12 again. A NULL reads as an empty string, which Convert.ToInt32 rejects
                    // with a FormatException. There is no catch, so the exception reaches the
                    // caller after the finally closes the connection.
                    _pk_Workflow = Convert.ToInt32(dr["pk_Workflow"].ToString());
                    _fk_User = Convert.ToInt32(dr["fk_User"].ToString());
                    _fk_Department = Convert.ToInt32(dr["fk_Department"].ToString());
                    _fk_Template = Convert.ToInt32(dr["fk_Template"].ToString());
                    _TypeID = Convert.ToInt32(dr["TypeID"].ToString());
                    _StatusID = Convert.ToInt32(dr["StatusID"].ToString());
                    _CurrentStepID = Convert.ToInt32(dr["CurrentStepID"].ToString());
                    _NextStepID = Convert.ToInt32(dr["NextStepID"].ToString());
                    // Text columns are copied unchanged, and a NULL becomes an empty string rather
                    // than null.
                    _Number = dr["Number"].ToString();
                    _Title = dr["Title"].ToString();
                    _Description = dr["Description"].ToString();
                    _fk_Company = Convert.ToInt32(dr["fk_Company"].ToString());
                    _StartDate = dr["StartDate"].ToString();
                    _EndDate = dr["EndDate"].ToString();
                    _NotifyUser = dr["NotifyUser"].ToString();
                    _CreateUser = Convert.ToInt32(dr["CreateUser"].ToString());
                    _CreateDate = dr["CreateDate"].ToString();
                    _ModifyUser = Convert.ToInt32(dr["ModifyUser"].ToString());
                    _ModifyDate = dr["ModifyDate"].ToString();
                }
            }
            finally
            {
                Temp_Connection.Close();
            }
        }

        /// <summary>
        /// Inserts the fields as a new Workflow_List row and returns the generated key. It returns
        /// 0 if anything inside the try fails, because the catch discards every exception.
        /// pk_Workflow is not in the column list, so the database assigns the key and the field's
        /// value is ignored.
        /// </summary>
        public int InsertData()
        {
            System.Data.SqlClient.SqlConnection Temp_Connection = new System.Data.SqlClient.SqlConnection(Connection.ConnString());

            try
            {
                Temp_Connection.Open();
                // The column list has 18 entries, each matched by an @name placeholder. Parameters
                // are bound by name, so the order of the Add calls below does not have to follow
                // this order, but every placeholder needs a parameter.
                String sqlstr = "insert into Workflow_List(fk_User,fk_Department,fk_Template,TypeID,StatusID,CurrentStepID,NextStepID,Number,Title,Description,fk_Company,StartDate,EndDate,NotifyUser,CreateUser,CreateDate,ModifyUser,ModifyDate) values (@fk_User,@fk_Department,@fk_Template,@TypeID,@StatusID,@CurrentStepID,@NextStepID,@Number,@Title,@Description,@fk_Company,@StartDate,@EndDate,@NotifyUser,@CreateUser,@CreateDate,@ModifyUser,@ModifyDate)";
                SqlCommand sqlcom = new SqlCommand(sqlstr, Temp_Connection);

                sqlcom.Parameters.Add(new SqlParameter("@fk_User", SqlDbType.Int));
                sqlcom.Parameters["@fk_User"].Value = _fk_User;
                sqlcom.Parameters.Add(new SqlParameter("@fk_Department", SqlDbType.Int));
                sqlcom.Parameters["@fk_Department"].Value = _fk_Department;
                sqlcom.Parameters.Add(new SqlParameter("@fk_Template", SqlDbType.Int));
                sqlcom.Parameters["@fk_Template"].Value = _fk_Template;
                sqlcom.Parameters.Add(new SqlParameter("@TypeID", SqlDbType.Int));
                sqlcom.Parameters["@TypeID"].Value = _TypeID;
                sqlcom.Parameters.Add(new SqlParameter("@StatusID", SqlDbType.Int));
                sqlcom.Parameters["@StatusID"].Value = _StatusID;
                sqlcom.Parameters.Add(new SqlParameter("@CurrentStepID", SqlDbType.Int));
                sqlcom.Parameters["@CurrentStepID"].Value = _CurrentStepID;
                sqlcom.Parameters.Add(new SqlParameter("@NextStepID", SqlDbType.Int));
                sqlcom.Parameters["@NextStepID"].Value = _NextStepID;
                // The declared sizes cap what is sent: 50 for Number, 100 for Title and 1000 for
                // NotifyUser. A size of -1 on Description means nvarchar(max).
                sqlcom.Parameters.Add(new SqlParameter("@Number", SqlDbType.NVarChar, 50));
                sqlcom.Parameters["@Number"].Value = _Number;
                sqlcom.Parameters.Add(new SqlParameter("@Title", SqlDbType.NVarChar, 100));
                sqlcom.Parameters["@Title"].Value = _Title;
                sqlcom.Parameters.Add(new SqlParameter("@Description", SqlDbType.NVarChar, -1));
                sqlcom.Parameters["@Description"].Value = _Description;
                sqlcom.Parameters.Add(new SqlParameter("@fk_Company", SqlDbType.Int));
                sqlcom.Parameters["@fk_Company"].Value = _fk_Company;
                // The string field goes into a DateTime parameter, and SqlClient converts it when
                // the command executes. Text that does not parse throws at that point, and the
                // catch turns the failure into a return value of 0.
                sqlcom.Parameters.Add(new SqlParameter("@StartDate", SqlDbType.DateTime));
                sqlcom.Parameters["@StartDate"].Value = _StartDate;
                sqlcom.Parameters.Add(new SqlParameter("@EndDate", SqlDbType.DateTime));
                sqlcom.Parameters["@EndDate"].Value = _EndDate;
                sqlcom.Parameters.Add(new SqlParameter("@NotifyUser", SqlDbType.NVarChar, 1000));
                sqlcom.Parameters["@NotifyUser"].Value = _NotifyUser;
                sqlcom.Parameters.Add(new SqlParameter("@CreateUser", SqlDbType.Int));
                sqlcom.Parameters["@CreateUser"].Value = _CreateUser;
                sqlcom.Parameters.Add(new SqlParameter("@CreateDate", SqlDbType.DateTime));
                sqlcom.Parameters["@CreateDate"].Value = _CreateDate;
                sqlcom.Parameters.Add(new SqlParameter("@ModifyUser", SqlDbType.Int));
                sqlcom.Parameters["@ModifyUser"].Value = _ModifyUser;
                sqlcom.Parameters.Add(new SqlParameter("@ModifyDate", SqlDbType.DateTime));
                sqlcom.Parameters["@ModifyDate"].Value = _ModifyDate;

                sqlcom.ExecuteNonQuery();
                // The identity query reuses this command on the still-open connection, so it runs
                // in the same session as the insert. In that session @@identity reports the value
                // just generated.
                sqlcom.CommandText = "select @@identity";

                // @@identity comes back as a decimal, and Convert.ToInt32 turns it into the int
                // that is returned.
                return Convert.ToInt32(sqlcom.ExecuteScalar());
            }
            catch
            {
                // Every failure ends here, so callers have to read 0 as "no row inserted". The
                // exception itself is lost.
                return 0;
            }
            finally
            {
                Temp_Connection.Close();
            }
        }

        /// <summary>
        /// Writes every column of the row whose pk_Workflow equals id from the current fields,
        /// including CreateUser and CreateDate. Fields that were not loaded with GetData or set by
        /// the caller therefore either replace stored values with the class defaults or make the
        /// command fail. There is no catch, so errors reach the caller after the connection closes.
        /// If no row has that key, nothing changes and nothing signals it, because the affected-row
        /// count is discarded.
        /// </summary>
        public void UpdateData(int id)
        {
            System.Data.SqlClient.SqlConnection Temp_Connection = new System.Data.SqlClient.SqlConnection(Connection.ConnString());
                
            try
            {
                Temp_Connection.Open();
                String sqlstr = "update Workflow_List set fk_User=@fk_User,fk_Department=@fk_Department,fk_Template=@fk_Template,TypeID=@TypeID,StatusID=@StatusID,CurrentStepID=@CurrentStepID,NextStepID=@NextStepID,Number=@Number,Title=@Title,Description=@Description,fk_Company=@fk_Company,StartDate=@StartDate,EndDate=@EndDate,NotifyUser=@NotifyUser,CreateUser=@CreateUser,CreateDate=@CreateDate,ModifyUser=@ModifyUser,ModifyDate=@ModifyDate where pk_Workflow=@pk_Workflow";
                SqlCommand sqlcom = new SqlCommand(sqlstr, Temp_Connection);

                sqlcom.Parameters.Add(new SqlParameter("@fk_User", SqlDbType.Int));
                sqlcom.Parameters["@fk_User"].Value = _fk_User;
                sqlcom.Parameters.Add(new SqlParameter("@fk_Department", SqlDbType.Int));
                sqlcom.Parameters["@fk_Department"].Value = _fk_Department;
                sqlcom.Parameters.Add(new SqlParameter("@fk_Template", SqlDbType.Int));
                sqlcom.Parameters["@fk_Template"].Value = _fk_Template;
                sqlcom.Parameters.Add(new SqlParameter("@TypeID", SqlDbType.Int));
                sqlcom.Parameters["@TypeID"].Value = _TypeID;
                sqlcom.Parameters.Add(new SqlParameter("@StatusID", SqlDbType.Int));
                sqlcom.Parameters["@StatusID"].Value = _StatusID;
                sqlcom.Parameters.Add(new SqlParameter("@CurrentStepID", SqlDbType.Int));
                sqlcom.Parameters["@CurrentStepID"].Value = _CurrentStepID;
                sqlcom.Parameters.Add(new SqlParameter("@NextStepID", SqlDbType.Int));
                sqlcom.Parameters["@NextStepID"].Value = _NextStepID;
                sqlcom.Parameters.Add(new SqlParameter("@Number", SqlDbType.NVarChar, 50));
                sqlcom.Parameters["@Number"].Value = _Number;
                sqlcom.Parameters.Add(new SqlParameter("@Title", SqlDbType.NVarChar, 100));
                sqlcom.Parameters["@Title"].Value = _Title;
                sqlcom.Parameters.Add(new SqlParameter("@Description", SqlDbType.NVarChar, -1));
                sqlcom.Parameters["@Description"].Value = _Description;
                sqlcom.Parameters.Add(new SqlParameter("@fk_Company", SqlDbType.Int));
                sqlcom.Parameters["@fk_Company"].Value = _fk_Company;
                sqlcom.Parameters.Add(new SqlParameter("@StartDate", SqlDbType.DateTime));
                sqlcom.Parameters["@StartDate"].Value = _StartDate;
                sqlcom.Parameters.Add(new SqlParameter("@EndDate", SqlDbType.DateTime));
                sqlcom.Parameters["@EndDate"].Value = _EndDate;
                sqlcom.Parameters.Add(new SqlParameter("@NotifyUser", SqlDbType.NVarChar, 1000));
                sqlcom.Parameters["@NotifyUser"].Value = _NotifyUser;
                sqlcom.Parameters.Add(new SqlParameter("@CreateUser", SqlDbType.Int));
                sqlcom.Parameters["@CreateUser"].Value = _CreateUser;
                sqlcom.Parameters.Add(new SqlParameter("@CreateDate", SqlDbType.DateTime));
                sqlcom.Parameters["@CreateDate"].Value = _CreateDate;
                sqlcom.Parameters.Add(new SqlParameter("@ModifyUser", SqlDbType.Int));
                sqlcom.Parameters["@ModifyUser"].Value = _ModifyUser;
                sqlcom.Parameters.Add(new SqlParameter("@ModifyDate", SqlDbType.DateTime));
                sqlcom.Parameters["@ModifyDate"].Value = _ModifyDate;
                // The row is chosen by the id argument and not by the pk_Workflow field. The same
                // object can therefore be written over a different row from the one it was loaded
                // from.
                sqlcom.Parameters.Add(new SqlParameter("@pk_Workflow", SqlDbType.Int));
                sqlcom.Parameters["@pk_Workflow"].Value = id;

                sqlcom.ExecuteNonQuery();
            }
            finally
            {
                Temp_Connection.Close();
            }
        }

        /// <summary>
        /// Builds the statement by appending the decimal text of id, so id 42 gives "delete from
        /// Workflow_List where pk_Workflow=42", and passes it to Sql.SqlQuery. Unlike the other
        /// methods, it opens no connection of its own.
        /// </summary>
        public void DeleteData(int id)
        {
            Sql.SqlQuery("delete from Workflow_List where pk_Workflow=" + id);
        }
    }
}
