/*
 * Maps one row of the Mail_Attachment table, which records an attachment's file name, stored path,
 * type, size and owning company with a creator and creation date. GetData copies the row with a
 * given key into the private fields, InsertData writes the fields as a new row and returns the
 * generated key (or 0 on any failure), UpdateData rewrites a row by key from the fields, and
 * DeleteData removes a row. Each database method opens and closes its own connection from
 * Connection.ConnString(). The fields are the only state carried between calls, so an update
 * should follow a load to keep the values the caller does not set.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace SolneLia.Office.Mail
{
    /// <summary>
    /// 邮件附件
    /// </summary>
    public class Attachment
    {
        #region 属性
        /// <summary>
        /// Filled by GetData; InsertData returns the new key rather than storing it here, and
        /// UpdateData and DeleteData take the key as an argument.
        /// </summary>
        private int _pk_Attachment;
        /// <summary>
        /// 标识自动编号
        /// </summary>
        public int pk_Attachment
        {
            get { return _pk_Attachment; }
            set { _pk_Attachment = value; }
        }
        private string _FileName;
        public string FileName
        {
            get { return _FileName; }
            set { _FileName = value; }
        }
        private string _FilePath;
        public string FilePath
        {
            get { return _FilePath; }
            set { _FilePath = value; }
        }
        private string _FileType;
        public string FileType
        {
            get { return _FileType; }
            set { _FileType = value; }
        }
        /// <summary>
        /// Stored as an int, so the size fits only up to int.MaxValue; nothing in this class sets
        /// its unit.
        /// </summary>
        private int _FileSize;
        public int FileSize
        {
            get { return _FileSize; }
            set { _FileSize = value; }
        }
        private int _fk_Company;
        public int fk_Company
        {
            get { return _fk_Company; }
            set { _fk_Company = value; }
        }
        private int _CreateUser;
        /// <summary>
        /// 创建人
        /// </summary>
        public int CreateUser
        {
            get { return _CreateUser; }
            set { _CreateUser = value; }
        }
        /// <summary>
        /// A date kept as text: read back through the reader value's ToString(), and bound to a
        /// DateTime parameter on save, so it must be text the database converts to a date.
        /// </summary>
        private string _CreateDate;
        /// <summary>
        /// 创建日期
        /// </summary>
        public string CreateDate
        {
            get { return _CreateDate; }
            set { _CreateDate = value; }
        }
        #endregion
 
        #region 方法
        /// <summary>
        /// 取得单个实例Attachment
        /// </summary>
        public void GetData(int id)
        {
            // Loads the attachment whose pk_Attachment equals id; with no matching row the fields
            // keep their previous values.
            SqlConnection db_connection = new SqlConnection(Connection.ConnString());
            try
            {
                db_connection.Open(); 			
                string sql_select = "select * from Mail_Attachment where pk_Attachment=@pk_Attachment";
                
                SqlCommand sql_command = new SqlCommand(sql_select,db_connection);
                sql_command.Parameters.Add(new SqlParameter("@pk_Attachment", SqlDbType.Int));
                sql_command.Parameters["@pk_Attachment"].Value = id;
                
                SqlDataReader sql_dataread = sql_command.ExecuteReader();
                if(sql_dataread.Read())
                {
                    _pk_Attachment = Convert.ToInt32(sql_dataread["pk_Attachment"].ToString());
                    _FileName = sql_dataread["FileName"].ToString();
                    _FilePath = sql_dataread["FilePath"].ToString();
                    _FileType = sql_dataread["FileType"].ToString();
                    // A NULL FileSize arrives as an empty string and Convert.ToInt32 throws; the
                    // finally block still closes the connection.
                    _FileSize = Convert.ToInt32(sql_dataread["FileSize"].ToString());
                    _fk_Company = Convert.ToInt32(sql_dataread["fk_Company"].ToString());
                    _CreateUser = Convert.ToInt32(sql_dataread["CreateUser"].ToString());
                    // The text follows the current culture's DateTime format.
                    _CreateDate = sql_dataread["CreateDate"].ToString();
                }
            }
            finally
            {
                db_connection.Close();
            }
        }
        /// <summary>
        /// 插入一条数据到Attachment
        /// </summary>
        public int InsertData()
        {
            // Inserts the fields as a new row and returns the generated key, or 0 when anything in
            // the try block throws.
            SqlConnection db_connection = new SqlConnection(Connection.ConnString());
            try
            {
                db_connection.Open(); 
                // pk_Attachment is omitted because the database generates it; all three string
                // fields must be non-null or the parameters count as not supplied and the insert
                // fails.
                string sql_insert = "insert into Mail_Attachment(FileName,FilePath,FileType,FileSize,fk_Company,CreateUser,CreateDate) values (@FileName,@FilePath,@FileType,@FileSize,@fk_Company,@CreateUser,@CreateDate)";
                
                SqlCommand sql_command = new SqlCommand(sql_insert,db_connection);
				sql_command.Parameters.Add(new SqlParameter("@FileName", SqlDbType.NVarChar,100));
				sql_command.Parameters["@FileName"].Value = _FileName;
				sql_command.Parameters.Add(new SqlParameter("@FilePath", SqlDbType.NVarChar,200));
				sql_command.Parameters["@FilePath"].Value = _FilePath;
				sql_command.Parameters.Add(new SqlParameter("@FileType", SqlDbType.NVarChar,10));
				sql_command.Parameters["@FileType"].Value = _FileType;
				sql_command.Parameters.Add(new SqlParameter("@FileSize", SqlDbType.Int));
				sql_command.Parameters["@FileSize"].Value = _FileSize;
				sql_command.Parameters.Add(new SqlParameter("@fk_Company", SqlDbType.Int));
				sql_command.Parameters["@fk_Company"].Value = _fk_Company;
				sql_command.Parameters.Add(new SqlParameter("@CreateUser", SqlDbType.Int));
				sql_command.Parameters["@CreateUser"].Value = _CreateUser;
				sql_command.Parameters.Add(new SqlParameter("@CreateDate", SqlDbType.DateTime));
				sql_command.Parameters["@CreateDate"].Value = _CreateDate;
				
				sql_command.ExecuteNonQuery();
                // Same command and connection, so @@identity returns the identity value produced
                // by this connection's last insert; for example a new key of 15 is returned as 15.
                sql_command.CommandText = "select @@identity";
                return Convert.ToInt32(sql_command.ExecuteScalar());
            }
            catch
            {
                // Any exception, from opening the connection to reading the identity, becomes a 0
                // result.
                return 0;
            }
            finally
            {
                db_connection.Close();
            }
        }
        /// <summary>
        /// 更新Attachment的记录
        /// </summary>
        public void UpdateData( int id)
        {
            // Rewrites every column of the row keyed by id, CreateUser and CreateDate included,
            // from the current fields; exceptions propagate to the caller after the connection is
            // closed.
            SqlConnection db_connection = new SqlConnection(Connection.ConnString());
            try
            {
                db_connection.Open(); 			
                string sql_update = "update Mail_Attachment set FileName=@FileName,FilePath=@FilePath,FileType=@FileType,FileSize=@FileSize,fk_Company=@fk_Company,CreateUser=@CreateUser,CreateDate=@CreateDate where pk_Attachment=@pk_Attachment";
                
                SqlCommand sql_command = new SqlCommand(sql_update,db_connection);
				sql_command.Parameters.Add(new SqlParameter("@FileName", SqlDbType.NVarChar,100));
				sql_command.Parameters["@FileName"].Value = _FileName;
				sql_command.Parameters.Add(new SqlParameter("@FilePath", SqlDbType.NVarChar,200));
				sql_command.Parameters["@FilePath"].Value = _FilePath;
				sql_command.Parameters.Add(new SqlParameter("@FileType", SqlDbType.NVarChar,10));
				sql_command.Parameters["@FileType"].Value = _FileType;
				sql_command.Parameters.Add(new SqlParameter("@FileSize", SqlDbType.Int));
				sql_command.Parameters["@FileSize"].Value = _FileSize;
				sql_command.Parameters.Add(new SqlParameter("@fk_Company", SqlDbType.Int));
				sql_command.Parameters["@fk_Company"].Value = _fk_Company;
				sql_command.Parameters.Add(new SqlParameter("@CreateUser", SqlDbType.Int));
				sql_command.Parameters["@CreateUser"].Value = _CreateUser;
				sql_command.Parameters.Add(new SqlParameter("@CreateDate", SqlDbType.DateTime));
				sql_command.Parameters["@CreateDate"].Value = _CreateDate;
				// The key comes from the id argument, not from the pk_Attachment field.
				sql_command.Parameters.Add(new SqlParameter("@pk_Attachment", SqlDbType.Int));
				sql_command.Parameters["@pk_Attachment"].Value = id;
				
				sql_command.ExecuteNonQuery();
            }
            finally
            {
                db_connection.Close();
            }
        }
        /// <summary>
        /// 删除Attachment一条记录
        /// </summary>
        public void DeleteData( int id)
        {
            // Appends the integer id to the delete text and passes it to Sql.SqlQuery; an id with
            // no row matches nothing.
            Sql.SqlQuery("delete from Mail_Attachment where pk_Attachment="+id);
        }
        #endregion
    }
}
