/*
 * Mirrors one Workflow_Log row: the workflow and step keys, an old and a current description, and
 * the creating user and date. GetData, InsertData, UpdateData and DeleteData each work on the row
 * keyed by pk_Log. All of them except DeleteData open and close their own connection per call, and
 * DeleteData hands its statement to Sql.SqlQuery. The fields are the only state shared between
 * calls: reads fill them and writes send them.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace SolneLia.Office.Workflow
{
    using String = System.String;
    public class Log
    {
        /// <summary>
        /// Only GetData or the setter fills this field. InsertData returns the new key without
        /// storing it here.
        /// </summary>
        private int _pk_Log;
        private int _fk_Workflow;
        private int _fk_Step;
        private string _OldDescription;
        private string _Description;
        private int _CreateUser;
        /// <summary>
        /// The date is kept as text. A NULL column reads back as an empty string, and the text must
        /// parse as a date when it is written through the DateTime parameter.
        /// </summary>
        private string _CreateDate;

        public int pk_Log
        {
            get { return _pk_Log; }
            set { _pk_Log = value; }
        }

        public int fk_Workflow
        {
            get { return _fk_Workflow; }
            set { _fk_Workflow = value; }
        }

        public int fk_Step
        {
            get { return _fk_Step; }
            set { _fk_Step = value; }
        }

        public string OldDescription
        {
            get { return _OldDescription; }
            set { _OldDescription = value; }
        }

        public string Description
        {
            get { return _Description; }
            set { _Description = value; }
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
        /// If no row matches, all fields stay unchanged. A NULL in fk_Workflow, fk_Step or
        /// CreateUser reads as an empty string, which makes Convert.ToInt32 throw, and the
        /// exception reaches the caller once the connection is closed.
        /// </summary>
        public void GetData(int id)
        {
            System.Data.SqlClient.SqlConnection Temp_Connection = new System.Data.SqlClient.SqlConnection(Connection.ConnString());

            try
            {
                Temp_Connection.Open();
                String sqlstr = "select * from Workflow_Log where pk_Log=@pk_Log";
                SqlCommand sqlcom = new SqlCommand(sqlstr, Temp_Connection);

                sqlcom.Parameters.Add(new SqlParameter("@pk_Log", SqlDbType.Int));
                sqlcom.Parameters["@pk_Log"].Value = id;

                SqlDataReader dr = sqlcom.ExecuteReader();
                if (dr.Read())
                {
                    _pk_Log = Convert.ToInt32(dr["pk_Log"].ToString());
                    _fk_Workflow = Convert.ToInt32(dr["fk_Workflow"].ToString());
                    _fk_Step = Convert.ToInt32(dr["fk_Step"].ToString());
                    _OldDescription = dr["OldDescription"].ToString();
                    _Description = dr["Description"].ToString();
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
        /// Returns the generated pk_Log, or 0 when opening, converting or executing fails, because
        /// the catch discards the exception. The pk_Log field is neither sent nor updated.
        /// </summary>
        public int InsertData()
        {
            System.Data.SqlClient.SqlConnection Temp_Connection = new System.Data.SqlClient.SqlConnection(Connection.ConnString());

            try
            {
                Temp_Connection.Open();
                String sqlstr = "insert into Workflow_Log(fk_Workflow,fk_Step,OldDescription,Description,CreateUser,CreateDate) values (@fk_Workflow,@fk_Step,@OldDescription,@Description,@CreateUser,@CreateDate)";
                SqlCommand sqlcom = new SqlCommand(sqlstr, Temp_Connection);

                sqlcom.Parameters.Add(new SqlParameter("@fk_Workflow", SqlDbType.Int));
                sqlcom.Parameters["@fk_Workflow"].Value = _fk_Workflow;
                sqlcom.Parameters.Add(new SqlParameter("@fk_Step", SqlDbType.Int));
                sqlcom.Parameters["@fk_Step"].Value = _fk_Step;
                // Both description parameters are nvarchar(max) (size -1), so neither is limited
                // in length.
                sqlcom.Parameters.Add(new SqlParameter("@OldDescription", SqlDbType.NVarChar, -1));
                sqlcom.Parameters["@OldDescription"].Value = _OldDescription;
                sqlcom.Parameters.Add(new SqlParameter("@Description", SqlDbType.NVarChar, -1));
                sqlcom.Parameters["@Description"].Value = _Description;
                sqlcom.Parameters.Add(new SqlParameter("@CreateUser", SqlDbType.Int));
                sqlcom.Parameters["@CreateUser"].Value = _CreateUser;
                sqlcom.Parameters.Add(new SqlParameter("@CreateDate", SqlDbType.DateTime));
                sqlcom.Parameters["@CreateDate"].Value = _CreateDate;

                sqlcom.ExecuteNonQuery();
                // The command runs on the same open connection and session as the insert, so
                // @@identity gives the key just created.
                sqlcom.CommandText = "select @@identity";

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
        /// Rewrites all six data columns of the row whose pk_Log equals id, so OldDescription,
        /// CreateUser and CreateDate are overwritten with whatever the fields hold. Exceptions
        /// propagate to the caller. A key that matches no row changes nothing, and nothing signals
        /// it.
        /// </summary>
        public void UpdateData(int id)
        {
            System.Data.SqlClient.SqlConnection Temp_Connection = new System.Data.SqlClient.SqlConnection(Connection.ConnString());
                
            try
            {
                Temp_Connection.Open();
                String sqlstr = "update Workflow_Log set fk_Workflow=@fk_Workflow,fk_Step=@fk_Step,OldDescription=@OldDescription,Description=@Description,CreateUser=@CreateUser,CreateDate=@CreateDate where pk_Log=@pk_Log";
                SqlCommand sqlcom = new SqlCommand(sqlstr, Temp_Connection);

                sqlcom.Parameters.Add(new SqlParameter("@fk_Workflow", SqlDbType.Int));
                sqlcom.Parameters["@fk_Workflow"].Value = _fk_Workflow;
                sqlcom.Parameters.Add(new SqlParameter("@fk_Step", SqlDbType.Int));
                sqlcom.Parameters["@fk_Step"].Value = _fk_Step;
                sqlcom.Parameters.Add(new SqlParameter("@OldDescription", SqlDbType.NVarChar, -1));
                sqlcom.Parameters["@OldDescription"].Value = _OldDescription;
                sqlcom.Parameters.Add(new SqlParameter("@Description", SqlDbType.NVarChar, -1));
                sqlcom.Parameters["@Description"].Value = _Description;
                sqlcom.Parameters.Add(new SqlParameter("@CreateUser", SqlDbType.Int));
                sqlcom.Parameters["@CreateUser"].Value = _CreateUser;
                sqlcom.Parameters.Add(new SqlParameter("@CreateDate", SqlDbType.DateTime));
                sqlcom.Parameters["@CreateDate"].Value = _CreateDate;
                sqlcom.Parameters.Add(new SqlParameter("@pk_Log", SqlDbType.Int));
                // The row is chosen by the id argument and not by the pk_Log field.
                sqlcom.Parameters["@pk_Log"].Value = id;

                sqlcom.ExecuteNonQuery();
            }
            finally
            {
                Temp_Connection.Close();
            }
        }

        /// <summary>
        /// Appends id as text, so id 9 gives "delete from Workflow_Log where pk_Log=9", and passes
        /// the statement to Sql.SqlQuery.
        /// </summary>
        public void DeleteData(int id)
        {
            Sql.SqlQuery("delete from Workflow_Log where pk_Log=" + id);
        }
    }
}
