using System;
using System.Data;
using System.Data.SqlClient;

namespace SolneLia.Office.Sys
{
    /// <summary>
    /// Type names of Sys_TypeID. A row is found by the table it belongs to and its ID; lang is
    /// the suffix of the name columns, such as CHS for TypeName_CHS.
    /// </summary>
    public static class TypeID
    {
        public static string GetTypeName(string tableName, string typeId, string lang)
        {
            return GetColumn("Sys_TypeID", "TypeName_" + lang, tableName, typeId);
        }

        public static string GetDescription(string tableName, string typeId, string lang)
        {
            return GetColumn("Sys_TypeID", "Description_" + lang, tableName, typeId);
        }

        //a column of the lookup row of the table and id; empty when no row matches
        internal static string GetColumn(string lookup, string column, string tableName, string id)
        {
            using (SqlConnection conn = new SqlConnection(Connection.ConnString()))
            {
                conn.Open();
                SqlCommand cmd = new SqlCommand("select " + column + " from " + lookup + " where TableName=@TableName and ID=@ID", conn);
                cmd.Parameters.Add(new SqlParameter("@TableName", SqlDbType.NVarChar, 50));
                cmd.Parameters["@TableName"].Value = tableName;
                cmd.Parameters.Add(new SqlParameter("@ID", SqlDbType.Int));
                cmd.Parameters["@ID"].Value = String.ToInt(id);
                return Convert.ToString(cmd.ExecuteScalar());
            }
        }
    }
}
