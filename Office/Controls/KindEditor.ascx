<%@ Control Language="C#" Inherits="Controls_KindEditor" %>
<asp:TextBox ID="KindEditor" runat="server" TextMode="MultiLine" Rows="10" Columns="80" />
