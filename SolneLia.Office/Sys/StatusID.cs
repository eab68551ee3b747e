namespace SolneLia.Office.Sys
{
    /// <summary>
    /// Status names of Sys_StatusID, found like the type names of TypeID.
    /// </summary>
    public static class StatusID
    {
        public static string GetStatusName(string tableName, string statusId, string lang)
        {
            return TypeID.GetColumn("Sys_StatusID", "StatusName_" + lang, tableName, statusId);
        }
    }
}
