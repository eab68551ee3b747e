<%@ Page Language="C#" Inherits="Mail_Template" %>
