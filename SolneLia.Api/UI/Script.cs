using System.Web.UI;

namespace SolneLia.Api.UI
{
    public static class Script
    {
        /// <summary>
        /// Registers a start-up script; inside an async postback it goes through the ScriptManager.
        /// </summary>
        public static void RunScript(Page page, string script)
        {
            if (ScriptManager.GetCurrent(page) != null)
            {
                ScriptManager.RegisterStartupScript(page, page.GetType(), script, script, true);
            }
            else
            {
                page.ClientScript.RegisterStartupScript(page.GetType(), script, script, true);
            }
        }
    }
}
