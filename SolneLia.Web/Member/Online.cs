namespace SolneLia.Web.Member
{
    /// <summary>
    /// One Member_Online row: a member's login with its session, address and browser.
    /// </summary>
    public class Online
    {
        private static readonly string[] Columns = { "fk_Member", "TypeID", "SessionID", "IPAddress", "Browser", "LoginTime" };

        public int fk_Member { get; set; }
        public int TypeID { get; set; }
        public string SessionID { get; set; }
        public string IPAddress { get; set; }
        public string Browser { get; set; }
        public string LoginTime { get; set; }

        //insert row; returns the new key
        public int InsertData()
        {
            return SqlHelper.Insert("Member_Online", this, Columns, new string[] { "LoginTime" });
        }
    }
}
