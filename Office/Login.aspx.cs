using System;
using System.Data;
using System.Data.SqlClient;
using System.Web.Security;
using System.Web.UI.WebControls;

/// <summary>
/// Staff login of the office site (~/Login.aspx and ~/Chat/Login.aspx). A user of User_List whose
/// password matches, compared as the lower-case MD5 hex the chat password page stores, and who is
/// not locked, gets Session["UserID"] and Session["DepartmentID"].
/// </summary>
public class Login : System.Web.UI.Page
{
    protected TextBox txtUserName;
    protected TextBox txtPassword;
    protected Label lblInfo;

    protected void btnLogin_Click(object sender, EventArgs e)
    {
        using (SqlConnection conn = new SqlConnection(SolneLia.Office.Connection.ConnString()))
        {
            conn.Open();
            SqlCommand cmd = new SqlCommand("select pk_User,fk_Department,Password,IsLock from User_List where UserName=@UserName", conn);
            cmd.Parameters.Add(new SqlParameter("@UserName", SqlDbType.NVarChar, 50));
            cmd.Parameters["@UserName"].Value = txtUserName.Text.Trim();
            SqlDataReader objReader = cmd.ExecuteReader();
            string password = FormsAuthentication.HashPasswordForStoringInConfigFile(txtPassword.Text.Trim(), "MD5").ToLower();
            if (!objReader.Read() || objReader["Password"].ToString() != password || Convert.ToBoolean(objReader["IsLock"]))
            {
                lblInfo.Text = "用户名或密码不正确！";
                return;
            }
            Session["UserID"] = objReader["pk_User"].ToString();
            Session["DepartmentID"] = objReader["fk_Department"].ToString();
        }
        Response.Redirect("~/Dashboard/Default.aspx");
    }
}
