/*
 * Holds one Workflow_Receiver row: keys for a workflow, template, step, signature, user and
 * department, plus a checked flag and its date, type and status codes, a note, and creation data.
 * GetData copies the row keyed by pk_Receiver into the fields. InsertData adds the fields as a new
 * row and returns its key, UpdateData rewrites the row chosen by its id argument, and DeleteData
 * passes a delete statement to Sql.SqlQuery. Every method except DeleteData opens and closes its
 * own connection, so only the fields carry state from one call to the next.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace SolneLia.Office.Workflow
{
    using String = System.String;
    /// <summary>
    /// A new instance has IsCheck false, every int at 0 and every string null until a setter or
    /// GetData fills them.
    /// </summary>
    public class Receiver
    {
        private int _pk_Receiver;
        private int _fk_Workflow;
        private int _fk_Template;
        private int _fk_Step;
        private int _fk_Signature;
        private int _fk_User;
        private int _fk_Department;
        /// <summary>
        /// Written through a Bit parameter and read back by GetData through its text form.
        /// </summary>
        private bool _IsCheck;
        /// <summary>
        /// Like CreateDate, this date is kept as text. It must parse as a date when it is sent
        /// through the DateTime parameter, and a NULL column reads back as an empty string.
        /// </summary>
        private string _CheckDate;
        private int _TypeID;
        private int _StatusID;
        private string _Note;
        private int _CreateUser;
        private string _CreateDate;

        public int pk_Receiver
        {
            get { return _pk_Receiver; }
            set { _pk_Receiver = value; }
        }

        public int fk_Workflow
        {
            get { return _fk_Workflow; }
            set { _fk_Workflow = value; }
        }

        public int fk_Template
        {
            get { return _fk_Template; }
            set { _fk_Template = value; }
        }

        public int fk_Step
        {
            get { return _fk_Step; }
            set { _fk_Step = value; }
        }

        public int fk_Signature
        {
            get { return _fk_Signature; }
            set { _fk_Signature = value; }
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

        public bool IsCheck
        {
            get { return _IsCheck; }
            set { _IsCheck = value; }
        }

        public string CheckDate
        {
            get { return _CheckDate; }
            set { _CheckDate = value; }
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

        public string Note
        {
            get { return _Note; }
            set { _Note = value; }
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

        /// <summary>
        /// Fills the fields from the matching row. If nothing matches, every field keeps its
        /// earlier value. A NULL in any int or bit column reads as an empty string, so the
        /// conversion throws to the caller after the connection closes.
        /// </summary>
        public void GetData(int id)
        {
            System.Data.SqlClient.SqlConnection Temp_Connection = new System.Data.SqlClient.SqlConnection(Connection.ConnString());

            try
            {
                Temp_Connection.Open();
                String sqlstr = "select * from Workflow_Receiver where pk_Receiver=@pk_Receiver";
                SqlCommand sqlcom = new SqlCommand(sqlstr, Temp_Connection);

                sqlcom.Parameters.Add(new SqlParameter("@pk_Receiver", SqlDbType.Int));
                sqlcom.Parameters["@pk_Receiver"].Value = id;

                SqlDataReader dr = sqlcom.ExecuteReader();
                if (dr.Read())
                {
                    // Each int column is converted from its string form, so a stored 3 arrives as
                    // "3" and is then parsed back to 3.
                    _pk_Receiver = Convert.ToInt32(dr["pk_Receiver"].ToString());
                    _fk_Workflow = Convert.ToInt32(dr["fk_Workflow"].ToString());
                    _fk_Template = Convert.ToInt32(dr["fk_Template"].ToString());
                    _fk_Step = Convert.ToInt32(dr["fk_Step"].ToString());
                    _fk_Signature = Convert.ToInt32(dr["fk_Signature"].ToString());
                    _fk_User = Convert.ToInt32(dr["fk_User"].ToString());
                    _fk_Department = Convert.ToInt32(dr["fk_Department"].ToString());
                    // A bit column arrives as a bool whose text is "True" or "False", and
                    // Convert.ToBoolean parses that back, so a stored 1 ends up as true.
                    _IsCheck = Convert.ToBoolean(dr["IsCheck"].ToString());
                    // The date is kept as its culture-formatted text, or as an empty string when
                    // the column is NULL.
                    _CheckDate = dr["CheckDate"].ToString();
                    _TypeID = Convert.ToInt32(dr["TypeID"].ToString());
                    _StatusID = Convert.ToInt32(dr["StatusID"].ToString());
                    _Note = dr["Note"].ToString();
                    _CreateUser = Convert.ToInt32(dr["CreateUser"].ToString());
                    _CreateDate = dr["CreateDate"].ToString();
                }
            }
            finally
            {
                Temp_Connection.Close();
            }
        }

        /// <summary>
        /// Adds a row from the 13 data fields and returns the identity the database assigned. It
        /// returns 0 if opening, converting or executing fails. pk_Receiver is neither sent nor
        /// updated.
        /// </summary>
        public int InsertData()
        {
            System.Data.SqlClient.SqlConnection Temp_Connection = new System.Data.SqlClient.SqlConnection(Connection.ConnString());

            try
            {
                Temp_Connection.Open();
                String sqlstr = "insert into Workflow_Receiver(fk_Workflow,fk_Template,fk_Step,fk_Signature,fk_User,fk_Department,IsCheck,CheckDate,TypeID,StatusID,Note,CreateUser,CreateDate) values (@fk_Workflow,@fk_Template,@fk_Step,@fk_Signature,@fk_User,@fk_Department,@IsCheck,@CheckDate,@TypeID,@StatusID,@Note,@CreateUser,@CreateDate)";
                SqlCommand sqlcom = new SqlCommand(sqlstr, Temp_Connection);

                sqlcom.Parameters.Add(new SqlParameter("@fk_Workflow", SqlDbType.Int));
                sqlcom.Parameters["@fk_Workflow"].Value = _fk_Workflow;
                sqlcom.Parameters.Add(new SqlParameter("@fk_Template", SqlDbType.Int));
                sqlcom.Parameters["@fk_Template"].Value = _fk_Template;
                sqlcom.Parameters.Add(new SqlParameter("@fk_Step", SqlDbType.Int));
                sqlcom.Parameters["@fk_Step"].Value = _fk_Step;
                sqlcom.Parameters.Add(new SqlParameter("@fk_Signature", SqlDbType.Int));
                sqlcom.Parameters["@fk_Signature"].Value = _fk_Signature;
                sqlcom.Parameters.Add(new SqlParameter("@fk_User", SqlDbType.Int));
                sqlcom.Parameters["@fk_User"].Value = _fk_User;
                sqlcom.Parameters.Add(new SqlParameter("@fk_Department", SqlDbType.Int));
                sqlcom.Parameters["@fk_Department"].Value = _fk_Department;
                // IsCheck goes out as a Bit, so true is stored as 1 and false as 0.
                sqlcom.Parameters.Add(new SqlParameter("@IsCheck", SqlDbType.Bit));
                sqlcom.Parameters["@IsCheck"].Value = _IsCheck;
                // SqlClient converts the CheckDate text to a DateTime when the command executes.
                // Text that does not parse throws there, and the catch turns that into a return
                // value of 0.
                sqlcom.Parameters.Add(new SqlParameter("@CheckDate", SqlDbType.DateTime));
                sqlcom.Parameters["@CheckDate"].Value = _CheckDate;
                sqlcom.Parameters.Add(new SqlParameter("@TypeID", SqlDbType.Int));
                sqlcom.Parameters["@TypeID"].Value = _TypeID;
                sqlcom.Parameters.Add(new SqlParameter("@StatusID", SqlDbType.Int));
                sqlcom.Parameters["@StatusID"].Value = _StatusID;
                // The parameter size caps Note at 1000 characters.
                sqlcom.Parameters.Add(new SqlParameter("@Note", SqlDbType.NVarChar, 1000));
                sqlcom.Parameters["@Note"].Value = _Note;
                sqlcom.Parameters.Add(new SqlParameter("@CreateUser", SqlDbType.Int));
                sqlcom.Parameters["@CreateUser"].Value = _CreateUser;
                sqlcom.Parameters.Add(new SqlParameter("@CreateDate", SqlDbType.DateTime));
                sqlcom.Parameters["@CreateDate"].Value = _CreateDate;

                sqlcom.ExecuteNonQuery();
                // The command is reused on the still-open connection, which keeps the identity
                // query in the same session as the insert.
                sqlcom.CommandText = "select @@identity";

                // The decimal that @@identity returns becomes the int key.
                return Convert.ToInt32(sqlcom.ExecuteScalar());
            }
            catch
            {
                return 0;
            }
            finally
            {
                Temp_Connection.Close();
            }
        }

        /// <summary>
        /// Sets all 13 data columns of the row whose pk_Receiver equals id from the fields.
        /// Changing only IsCheck this way still resends every other column, so the instance should
        /// be loaded with GetData first. Errors are not caught. A key that matches no row leaves
        /// the table unchanged and nothing signals it.
        /// </summary>
        public void UpdateData(int id)
        {
            System.Data.SqlClient.SqlConnection Temp_Connection = new System.Data.SqlClient.SqlConnection(Connection.ConnString());
                
            try
            {
                Temp_Connection.Open();
                String sqlstr = "update Workflow_Receiver set fk_Workflow=@fk_Workflow,fk_Template=@fk_Template,fk_Step=@fk_Step,fk_Signature=@fk_Signature,fk_User=@fk_User,fk_Department=@fk_Department,IsCheck=@IsCheck,CheckDate=@CheckDate,TypeID=@TypeID,StatusID=@StatusID,Note=@Note,CreateUser=@CreateUser,CreateDate=@CreateDate where pk_Receiver=@pk_Receiver";
                SqlCommand sqlcom = new SqlCommand(sqlstr, Temp_Connection);

                sqlcom.Parameters.Add(new SqlParameter("@fk_Workflow", SqlDbType.Int));
                sqlcom.Parameters["@fk_Workflow"].Value = _fk_Workflow;
                sqlcom.Parameters.Add(new SqlParameter("@fk_Template", SqlDbType.Int));
                sqlcom.Parameters["@fk_Template"].Value = _fk_Template;
                sqlcom.Parameters.Add(new SqlParameter("@fk_Step", SqlDbType.Int));
                sqlcom.Parameters["@fk_Step"].Value = _fk_Step;
                sqlcom.Parameters.Add(new SqlParameter("@fk_Signature", SqlDbType.Int));
                sqlcom.Parameters["@fk_Signature"].Value = _fk_Signature;
                sqlcom.Parameters.Add(new SqlParameter("@fk_User", SqlDbType.Int));
                sqlcom.Parameters["@fk_User"].Value = _fk_User;
                sqlcom.Parameters.Add(new SqlParameter("@fk_Department", SqlDbType.Int));
                sqlcom.Parameters["@fk_Department"].Value = _fk_Department;
                sqlcom.Parameters.Add(new SqlParameter("@IsCheck", SqlDbType.Bit));
                sqlcom.Parameters["@IsCheck"].Value = _IsCheck;
                sqlcom.Parameters.Add(new SqlParameter("@CheckDate", SqlDbType.DateTime));
                sqlcom.Parameters["@CheckDate"].Value = _CheckDate;
                sqlcom.Parameters.Add(new SqlParameter("@TypeID", SqlDbType.Int));
                sqlcom.Parameters["@TypeID"].Value = _TypeID;
                sqlcom.Parameters.Add(new SqlParameter("@StatusID", SqlDbType.Int));
                sqlcom.Parameters["@StatusID"].Value = _StatusID;
                sqlcom.Parameters.Add(new SqlParameter("@Note", SqlDbType.NVarChar, 1000));
                sqlcom.Parameters["@Note"].Value = _Note;
                sqlcom.Parameters.Add(new SqlParameter("@CreateUser", SqlDbType.Int));
                sqlcom.Parameters["@CreateUser"].Value = _CreateUser;
                sqlcom.Parameters.Add(new SqlParameter("@CreateDate", SqlDbType.DateTime));
                sqlcom.Parameters["@CreateDate"].Value = _CreateDate;
                // The row is chosen by the id argument and not by the pk_Receiver field.
                sqlcom.Parameters.Add(new SqlParameter("@pk_Receiver", SqlDbType.Int));
                sqlcom.Parameters["@pk_Receiver"].Value = id;

                sqlcom.ExecuteNonQuery();
            }
            finally
            {
                Temp_Connection.Close();
            }
        }

        /// <summary>
        /// Appends id as text, so 15 gives "delete from Workflow_Receiver where pk_Receiver=15",
        /// and passes the statement to Sql.SqlQuery.
        /// </summary>
        public void DeleteData(int id)
        {
            Sql.SqlQuery("delete from Workflow_Receiver where pk_Receiver=" + id);
        }
    }
}
