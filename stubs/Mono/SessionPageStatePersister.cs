// Replacement for System.Web.UI.SessionPageStatePersister, whose constructor throws
// NotImplementedException under Mono. It is declared in the global namespace, so code that says
// "new SessionPageStatePersister(this)" with "using System.Web.UI;" (Office/WebUI.cs, WebUI.Page) binds to this
// class. Page state is kept in the session under a new key per response; the key travels in a hidden
// field. Like the .NET one, it keeps the last 9 states of a session.
using System;
using System.Collections.Generic;
using System.Web.UI;

public class SessionPageStatePersister : PageStatePersister
{
    private const string FieldName = "__SESSIONVIEWSTATE";
    private const string KeyPrefix = "__SESSIONVIEWSTATE_";
    private const string QueueKey = "__SESSIONVIEWSTATE_KEYS";
    private const int HistorySize = 9;

    public SessionPageStatePersister(Page page) : base(page)
    {
    }

    public override void Load()
    {
        string id = Page.Request.Form[FieldName];
        Pair state = id == null ? null : Page.Session[KeyPrefix + id] as Pair;
        if (state != null)
        {
            ViewState = state.First;
            ControlState = state.Second;
        }
    }

    public override void Save()
    {
        string id = Guid.NewGuid().ToString("N");
        Queue<string> keys = Page.Session[QueueKey] as Queue<string>;
        if (keys == null)
        {
            keys = new Queue<string>();
            Page.Session[QueueKey] = keys;
        }
        keys.Enqueue(KeyPrefix + id);
        while (keys.Count > HistorySize)
        {
            Page.Session.Remove(keys.Dequeue());
        }
        Page.Session[KeyPrefix + id] = new Pair(ViewState, ControlState);

        // Mono's static ScriptManager.RegisterHiddenField does nothing on a page without a ScriptManager.
        if (ScriptManager.GetCurrent(Page) != null)
        {
            ScriptManager.RegisterHiddenField(Page, FieldName, id);
        }
        else
        {
            Page.ClientScript.RegisterHiddenField(FieldName, id);
        }
    }
}
