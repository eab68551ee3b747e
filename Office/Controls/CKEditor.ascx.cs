/*
 * Wraps a TextBox in a user control and exposes the box's contents as one string property.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

public partial class Controls_CKEditor : System.Web.UI.UserControl
{
    protected System.Web.UI.WebControls.TextBox CKEditor;

    protected void Page_Load(object sender, EventArgs e)
    {

    }
    /// <summary>
    /// Get and set go straight to the inner TextBox, so the value is held by that control, not by
    /// this one.
    /// </summary>
    public string Text { set { this.CKEditor.Text = value; } get { return this.CKEditor.Text; } }
}
