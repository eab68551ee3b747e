<%@ Page Language="C#" Inherits="Chat_Logout" %>
