/*
 * Static helpers for Web Forms pages. They send alert or custom scripts to the client, either on a
 * full page or inside an UpdatePanel. Other helpers check phone numbers, mask characters at given
 * positions, and build encoded links to Files.aspx. The last two parse integers without throwing
 * and derive the next member card number from the Member_List table.
 */
using System.Web;
using System.Data;
using System.Text.RegularExpressions;
using SolneLia.Api.UI;
using SolneLia.Office;

/// <summary>
/// Util 的摘要说明
/// 
/// </summary>
public class Util
{

    /// <summary>
    /// 显示提示信息
    /// </summary>
    /// <param name="page">页面脚本</param>
	/// <param name="text">要显示的信息内容</param>
    public static void ShowMsg(System.Web.UI.Page page, string text)
    {
        // Wraps the text in a call to the client-side ShowAttention function and passes it to
        // Script.RunScript.
        Script.RunScript(page, "ShowAttention('" + text + "')");
    }

    /// <summary>
    /// 在指定更新面板中输出提示信息
    /// </summary>
    /// <param name="page">页面脚本</param>
    /// <param name="updatePanel">UpdatePanel控件</param>
    /// <param name="text">要提示的内容</param>
    public static void ShowMsg(System.Web.UI.Page page, System.Web.UI.UpdatePanel updatePanel, string text)
    {
        // Both UpdatePanel helpers register under the page type with the key "a". The
        // ScriptManager treats a second script with the same type and key as a duplicate, so only
        // the first registered in a request is emitted. Passing true adds the script tags.
        System.Web.UI.ScriptManager.RegisterStartupScript(updatePanel, page.GetType(), "a", "ShowAttention('" + text + "')", true);
    }

    /// <summary>
    /// 执行 Javascript 脚本
    /// </summary>
    /// <param name="page">页面脚本</param>
    /// <param name="updatePanel">脚本执行的容器面板</param>
    /// <param name="script">要执行的脚本</param>
    public static void RunScript(System.Web.UI.Page page, System.Web.UI.UpdatePanel updatePanel, string script)
    {
        System.Web.UI.ScriptManager.RegisterStartupScript(updatePanel, page.GetType(), "a", script, true);
    }

    /// <summary>
    /// 验证电话号码是否合法
    /// </summary>
    /// <param name="text">要验证的内容</param>
    /// <returns>如果合法则返回真</returns>
    public static bool RegexPhone(string text)
    {
        // Accepts exactly eleven ASCII digits: "13812345678" passes, while ten digits or an
        // embedded space fails.
        Regex regex = new Regex("^[0-9]{11,11}$");
        if (regex.IsMatch(text))
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// 把字符串进行指定格式的脱敏
    /// </summary>
    /// <param name="name">要脱敏的字符串</param>
    /// <param name="list">要格式话的位置</param>
    /// <param name="format">格式为多少x等格式</param>
    /// <returns>返回进行格式化后的字符串</returns>
    public static string TuoMing(string name, int[] list, string format)
    {
        // Positions in list are zero-based; positions past the end are ignored. For example, name
        // "13812345678" with list {3,4,5,6} and format "*" gives "138****5678". Any exception,
        // such as a null list, is swallowed and the original name is returned.
        try
        {
            string newName = "";
            string xx = "";
            for (int i = 0; i < name.Length; i++)
            {
                xx = name.Substring(i, 1);//循环获取字符串中的每个字符
                for (int a = 0;  a< list.Length; a++)
                {
                    if (i == list[a])
                    {
                        xx = xx.Replace(name.Substring(i, 1), format);//调用Replace函数，用指定格式替换字符
                    }
                }
                newName += xx;
            }
            name = newName;
        }
        catch
        {

        }

        return name;
    }
    /// <summary>
    /// 获取文件路径拼接
    /// </summary>
    /// <param name="path">文件路径</param>
    /// <param name="typeId">0为图片，其他为文件</param>
    /// <returns>返回经过编码的文件访问地址</returns>
    public static string GetPath(string path,int typeId)
    {
        // An empty path is returned as is. Otherwise the path goes through UTF-8 bytes, then
        // Base64, then URL encoding, because Base64 may hold '+', '/' or '='. For example, "a.png"
        // becomes "YS5wbmc%3d".
        if (path != "")
        {
            if (typeId == 0)
            {
                path = "../Files.aspx?image=" + HttpContext.Current.Server.UrlEncode(System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(path)));
            }
            else {
                path = "../Files.aspx?file=" + HttpContext.Current.Server.UrlEncode(System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(path)));
            }
           
        }
        return path;
    }
    /// <summary>
    /// 把字符串类型转换为数字类型
    /// </summary>
    /// <param name="text">要转换的字符串值</param>
    /// <returns>如果转换失败则返回0</returns>
    public static int ChkInt(string text)
    {
        // Blank, whitespace-only, non-numeric or out-of-range text all yield 0, while " 42 "
        // yields 42.
        int result = 0;
        try
        {
            if (text.Trim() != "")
            {
                result = int.Parse(text.Trim());
            }
        }
        catch
        {
            result = 0;
        }
        return result;
    }
    /// <summary>
    /// 获取会员专属卡号
    /// </summary>
    /// <returns>返回生成好的专属卡号</returns>
    public static string GetVIPNumber()
    {
        // Takes the UserName of the row with the highest pk_Member, strips "VIP", adds one and
        // pads to five digits: "VIP00041" becomes "VIP00042". An empty table gives "VIP00001", a
        // failure gives "", and past 99999 the number grows to six digits.
        string userName = "VIP00001";
        try
        {
            DataTable dt = SolneLia.Office.Sql.SqlQueryDS("select top 1 UserName from Member_List order by pk_Member desc").Tables[0];
            if (dt.Rows.Count > 0)
            {
                int userName1 = int.Parse(dt.Rows[0]["UserName"].ToString().Replace("VIP",""));
                userName = "VIP" + string.Format("{0:00000}", (userName1 + 1));
            }
        }
        catch
        {
            userName = "";
        }
        return userName;
    }
}
