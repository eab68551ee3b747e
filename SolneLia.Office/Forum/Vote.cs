/*
 * Maps one Forum_Vote row, linked to a forum entry by fk_Forum, to an object with a field and
 * property for each column. It loads, inserts, updates and deletes that row in the same way as the
 * forum List class. GetData fills the fields by pk_Vote, and InsertData writes them as a new row
 * and returns the identity, or 0 on any error. UpdateData overwrites the row for the given id, and
 * DeleteData removes it. The fields carry state from a load to a later write, so load before
 * updating to keep the columns you do not change.
 */
using System.Data.SqlClient;

namespace SolneLia.Office.Forum
{
    public class Vote
    {
        int _pk_Vote;

        public int pk_Vote
        {
            get { return _pk_Vote; }
            set { _pk_Vote = value; }
        }

        int _fk_Forum;

        public int fk_Forum
        {
            get { return _fk_Forum; }
            set { _fk_Forum = value; }
        }

        string _Title;

        public string Title
        {
            get { return _Title; }
            set { _Title = value; }
        }

        int _SortID;

        public int SortID
        {
            get { return _SortID; }
            set { _SortID = value; }
        }

        /// <summary>
        /// Sent as VarChar(10), which is non-Unicode and at most 10 characters, with longer text
        /// cut to that size when sent.
        /// </summary>
        string _Visual;

        public string Visual
        {
            get { return _Visual; }
            set { _Visual = value; }
        }

        /// <summary>
        /// Sent as NVarChar(max), unlike the 1000-character UserList on Forum_List.
        /// </summary>
        string _UserList;

        public string UserList
        {
            get { return _UserList; }
            set { _UserList = value; }
        }

        /// <summary>
        /// UpdateData writes this held count back, so a count changed in the database after GetData
        /// is replaced by the older one.
        /// </summary>
        int _Votes;

        public int Votes
        {
            get { return _Votes; }
            set { _Votes = value; }
        }

        /// <summary>
        /// If no row has this pk_Vote, the fields keep their old values. A NULL in fk_Forum, SortID
        /// or Votes reads as an empty string, which makes Convert.ToInt32 throw.
        /// </summary>
        public void GetData(int id)
        {
            SqlConnection Conn = new SqlConnection(Connection.ConnString());

            try
            {
                Conn.Open();
                string SqlCommandText = "select * from Forum_Vote where pk_Vote=@pk_Vote";
                SqlCommand Command = new SqlCommand(SqlCommandText, Conn);

                Command.Parameters.Add(new SqlParameter("@pk_Vote", System.Data.SqlDbType.Int));
                Command.Parameters["@pk_Vote"].Value = id;

                SqlDataReader Reader = Command.ExecuteReader();

                if (Reader.Read())
                {
                    _pk_Vote = System.Convert.ToInt32(Reader["pk_Vote"].ToString());
                    _fk_Forum = System.Convert.ToInt32(Reader["fk_Forum"].ToString());
                    _Title = Reader["Title"].ToString();
                    _SortID = System.Convert.ToInt32(Reader["SortID"].ToString());
                    _Visual = Reader["Visual"].ToString();
                    _UserList = Reader["UserList"].ToString();
                    _Votes = System.Convert.ToInt32(Reader["Votes"].ToString());
                }
            }
            finally
            {
                Conn.Close();
            }
        }

        public int InsertData()
        {
            SqlConnection Conn = new SqlConnection(Connection.ConnString());

            try
            {
                Conn.Open();
                string SqlCommandText = "insert into Forum_Vote(fk_Forum,Title,SortID,Visual,UserList,Votes) values (@fk_Forum,@Title,@SortID,@Visual,@UserList,@Votes)";
                SqlCommand Command = new SqlCommand(SqlCommandText, Conn);

                Command.Parameters.Add(new SqlParameter("@fk_Forum", System.Data.SqlDbType.Int));
                Command.Parameters["@fk_Forum"].Value = _fk_Forum;

                Command.Parameters.Add(new SqlParameter("@Title", System.Data.SqlDbType.NVarChar, 200));
                Command.Parameters["@Title"].Value = _Title;

                Command.Parameters.Add(new SqlParameter("@SortID", System.Data.SqlDbType.Int));
                Command.Parameters["@SortID"].Value = _SortID;

                Command.Parameters.Add(new SqlParameter("@Visual", System.Data.SqlDbType.VarChar, 10));
                Command.Parameters["@Visual"].Value = _Visual;

                Command.Parameters.Add(new SqlParameter("@UserList", System.Data.SqlDbType.NVarChar, -1));
                Command.Parameters["@UserList"].Value = _UserList;

                Command.Parameters.Add(new SqlParameter("@Votes", System.Data.SqlDbType.Int));
                Command.Parameters["@Votes"].Value = _Votes;

                Command.ExecuteNonQuery();
                Command.CommandText = "select @@identity";
                return System.Convert.ToInt32(Command.ExecuteScalar());
            }
            catch
            {
                return 0;
            }
            finally
            {
                Conn.Close();
            }
        }

        /// <summary>
        /// Writes all six non-key columns for the row whose pk_Vote equals id. Errors reach the
        /// caller, and a missing row changes nothing without notice.
        /// </summary>
        public void UpdateData(int id)
        {
            SqlConnection Conn = new SqlConnection(Connection.ConnString());

            try
            {
                Conn.Open();
                string SqlCommandText = "update Forum_Vote set fk_Forum=@fk_Forum,Title=@Title,SortID=@SortID,Visual=@Visual,UserList=@UserList,Votes=@Votes where pk_Vote=@pk_Vote";
                SqlCommand Command = new SqlCommand(SqlCommandText, Conn);

                Command.Parameters.Add(new SqlParameter("@fk_Forum", System.Data.SqlDbType.Int));
                Command.Parameters["@fk_Forum"].Value = _fk_Forum;

                Command.Parameters.Add(new SqlParameter("@Title", System.Data.SqlDbType.NVarChar, 200));
                Command.Parameters["@Title"].Value = _Title;

                Command.Parameters.Add(new SqlParameter("@SortID", System.Data.SqlDbType.Int));
                Command.Parameters["@SortID"].Value = _SortID;

                Command.Parameters.Add(new SqlParameter("@Visual", System.Data.SqlDbType.VarChar, 10));
                Command.Parameters["@Visual"].Value = _Visual;

                Command.Parameters.Add(new SqlParameter("@UserList", System.Data.SqlDbType.NVarChar, -1));
                Command.Parameters["@UserList"].Value = _UserList;

                Command.Parameters.Add(new SqlParameter("@Votes", System.Data.SqlDbType.Int));
                Command.Parameters["@Votes"].Value = _Votes;

                // The key is taken from the id argument, not from _pk_Vote.
                Command.Parameters.Add(new SqlParameter("@pk_Vote", System.Data.SqlDbType.Int));
                Command.Parameters["@pk_Vote"].Value = id;

                Command.ExecuteNonQuery();
            }
            finally
            {
                Conn.Close();
            }
        }

        /// <summary>
        /// Deletes by appending id to the SQL text passed to Sql.SqlQuery; the object's fields are
        /// not cleared.
        /// </summary>
        public void DeleteData(int id)
        {
            Sql.SqlQuery("delete from Forum_Vote where pk_Vote=" + id);
        }
    }
}
