<%@ Page Language="C#" Inherits="Chat_Default" %>
