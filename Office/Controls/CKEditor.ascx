<%@ Control Language="C#" Inherits="Controls_CKEditor" %>
<asp:TextBox ID="CKEditor" runat="server" TextMode="MultiLine" Rows="10" Columns="80" />
