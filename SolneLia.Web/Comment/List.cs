/*
 * Holds one Comment_List row as properties and inserts it with SqlHelper.Insert, which returns the
 * new key. Columns names the values written, and no property holds the row's own key.
 */
namespace SolneLia.Web.Comment
{
    /// <summary>
    /// One Comment_List row. TypeID 1 is a comment on the article whose pk_Article is fk_ID;
    /// CreateUserID is the member who wrote it.
    /// </summary>
    public class List
    {
        /// <summary>
        /// There are 29 names, each spelled exactly as one of the 29 properties below. A new column
        /// needs both a property and an entry here.
        /// </summary>
        private static readonly string[] Columns = { "fk_ID", "TypeID", "StatusID", "Title", "Subtitle", "Description", "Feedback", "Visual",
            "Author", "Email", "Phone", "Address", "Website", "IPAddress", "Browser", "Issue", "IsComment", "IsRecommend", "IsRead", "ReadDate",
            "Clicks", "SortID", "Score", "ScoreIn", "Language", "CreateDate", "CreateUserID", "ModifyDate", "ModifyUserID" };

        public int fk_ID { get; set; }
        public int TypeID { get; set; }
        public int StatusID { get; set; }
        public string Title { get; set; }
        public string Subtitle { get; set; }
        public string Description { get; set; }
        public string Feedback { get; set; }
        public string Visual { get; set; }
        public string Author { get; set; }
        public string Email { get; set; }
        public string Phone { get; set; }
        public string Address { get; set; }
        public string Website { get; set; }
        public string IPAddress { get; set; }
        public string Browser { get; set; }
        public bool Issue { get; set; }
        public bool IsComment { get; set; }
        public bool IsRecommend { get; set; }
        public bool IsRead { get; set; }
        public string ReadDate { get; set; }
        public int Clicks { get; set; }
        public int SortID { get; set; }
        public int Score { get; set; }
        public int ScoreIn { get; set; }
        public string Language { get; set; }
        public string CreateDate { get; set; }
        public int CreateUserID { get; set; }
        public string ModifyDate { get; set; }
        public int ModifyUserID { get; set; }

        //insert row; returns the new key
        public int InsertData()
        {
            // ReadDate, CreateDate and ModifyDate are string properties like the text fields, so
            // they are named again as the date columns, as Member_List does with its DateColumns.
            return SqlHelper.Insert("Comment_List", this, Columns, new string[] { "ReadDate", "CreateDate", "ModifyDate" });
        }
    }
}
