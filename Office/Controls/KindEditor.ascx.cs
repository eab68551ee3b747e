using System;

/// <summary>
/// Rich-text box of the edit pages, in the shape of Controls_CKEditor: Text passes through to the
/// inner TextBox.
/// </summary>
public partial class Controls_KindEditor : System.Web.UI.UserControl
{
    protected System.Web.UI.WebControls.TextBox KindEditor;

    public string Text { set { this.KindEditor.Text = value; } get { return this.KindEditor.Text; } }
}
