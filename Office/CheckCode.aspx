<%@ Page Language="C#" Inherits="CheckCode" %>
