<%@ Control Language="C#" Inherits="Default_Footer" %>
<div id="NavPanel" runat="server"></div>
