<%@ Page Language="C#" Inherits="Mail_SendList" %>
