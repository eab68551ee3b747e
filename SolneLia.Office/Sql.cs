using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.Web.UI.WebControls;

namespace SolneLia.Office
{
    /// <summary>
    /// Shared queries of the office site. Table, field, where and order texts come from the
    /// callers and are put into the statement as they are; values are sent as parameters.
    /// An instance binds a tree table (rows with a parent column) to a GridView.
    /// </summary>
    public class Sql
    {
        private string _TableName;
        private string _OrderByKey;
        private string _OrderByType;
        private string _Where;
        private string _pk_ID;
        private string _ParentID;

        public string TableName
        {
            get { return _TableName; }
            set { _TableName = value; }
        }
        public string OrderByKey
        {
            get { return _OrderByKey; }
            set { _OrderByKey = value; }
        }
        /// <summary>
        /// Order text written right after OrderByKey, such as "asc,SortID asc".
        /// </summary>
        public string OrderByType
        {
            get { return _OrderByType; }
            set { _OrderByType = value; }
        }
        public string Where
        {
            get { return _Where; }
            set { _Where = value; }
        }
        public string pk_ID
        {
            get { return _pk_ID; }
            set { _pk_ID = value; }
        }
        public string ParentID
        {
            get { return _ParentID; }
            set { _ParentID = value; }
        }

        //execute a statement
        public static void SqlQuery(string sql)
        {
            using (SqlConnection conn = new SqlConnection(Connection.ConnString()))
            {
                conn.Open();
                new SqlCommand(sql, conn).ExecuteNonQuery();
            }
        }

        //fill a DataSet, one table per select of the statement
        public static DataSet SqlQueryDS(string sql)
        {
            return SqlHelper.SqlQueryDS(sql, new ArrayList());
        }

        private static object ExecuteScalar(SqlCommand cmd)
        {
            using (SqlConnection conn = new SqlConnection(Connection.ConnString()))
            {
                conn.Open();
                cmd.Connection = conn;
                return cmd.ExecuteScalar();
            }
        }

        public static int GetResultCount(string table, string where)
        {
            return Convert.ToInt32(ExecuteScalar(new SqlCommand("select count(*) from " + table + " where " + where)));
        }

        //the sum is 0 when no row matches
        public static decimal GetResultSum(string table, string field, string where)
        {
            object sum = ExecuteScalar(new SqlCommand("select sum(" + field + ") from " + table + " where " + where));
            return sum == DBNull.Value ? 0 : Convert.ToDecimal(sum);
        }

        public static bool IsExist(string table, string field, string value)
        {
            return IsExist(table, field, value, null);
        }

        //true when a row has field=value and also matches where, if one is given
        public static bool IsExist(string table, string field, object value, string where)
        {
            SqlCommand cmd = new SqlCommand("select count(*) from " + table + " where " + field + "=@Value" + (string.IsNullOrEmpty(where) ? "" : " and " + where));
            cmd.Parameters.AddWithValue("@Value", value);
            return Convert.ToInt32(ExecuteScalar(cmd)) > 0;
        }

        //power of the user's role: 100 is an administrator, lower values see only their own rows
        public static int GetRolePower(int userId)
        {
            SqlCommand cmd = new SqlCommand("select Power from Role_List where pk_Role=(select fk_Role from User_List where pk_User=@pk_User)");
            cmd.Parameters.Add(new SqlParameter("@pk_User", SqlDbType.Int));
            cmd.Parameters["@pk_User"].Value = userId;
            object power = ExecuteScalar(cmd);
            return power == null || power == DBNull.Value ? 0 : Convert.ToInt32(power);
        }

        //move a row up (step -1) or down (step 1) in SortID order
        public static void SetSortID(string table, string pkField, string id, int step)
        {
            SqlCommand cmd = new SqlCommand("update " + table + " set SortID=SortID+@Step where " + pkField + "=@ID");
            cmd.Parameters.Add(new SqlParameter("@Step", SqlDbType.Int));
            cmd.Parameters["@Step"].Value = step;
            cmd.Parameters.Add(new SqlParameter("@ID", SqlDbType.Int));
            cmd.Parameters["@ID"].Value = int.Parse(id);
            using (SqlConnection conn = new SqlConnection(Connection.ConnString()))
            {
                conn.Open();
                cmd.Connection = conn;
                cmd.ExecuteNonQuery();
            }
        }

        public static void DropDownListBind(DropDownList ddl, string table, string textField, string valueField, string where, string orderField, string orderType)
        {
            ddl.DataSource = SqlQueryDS("select " + valueField + "," + textField + " from " + table + " where " + where + " order by " + orderField + " " + orderType).Tables[0];
            ddl.DataTextField = textField;
            ddl.DataValueField = valueField;
            ddl.DataBind();
        }

        //select the item with this value; the selection stays as it is when there is none
        public static void ddlFindByValue(DropDownList ddl, string value)
        {
            ListItem item = ddl.Items.FindByValue(value);
            if (item != null)
            {
                ddl.ClearSelection();
                item.Selected = true;
            }
        }

        /// <summary>
        /// Binds the rows with each parent followed by its children. A row whose parent is not
        /// in the result, such as a top row or a search hit, starts a branch.
        /// </summary>
        public void TreeGridBind(GridView grid)
        {
            DataTable dt = SqlQueryDS("select * from " + _TableName + (string.IsNullOrEmpty(_Where) ? "" : " where " + _Where) + " order by " + _OrderByKey + " " + _OrderByType).Tables[0];
            DataTable tree = dt.Clone();
            foreach (DataRow row in dt.Rows)
            {
                if (dt.Select(_pk_ID + "=" + row[_ParentID]).Length == 0)
                {
                    AddBranch(dt, tree, row);
                }
            }
            grid.DataSource = tree;
            grid.DataBind();
        }

        private void AddBranch(DataTable dt, DataTable tree, DataRow row)
        {
            tree.ImportRow(row);
            foreach (DataRow child in dt.Select(_ParentID + "=" + row[_pk_ID]))
            {
                AddBranch(dt, tree, child);
            }
        }
    }
}
