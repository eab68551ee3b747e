<%@ Page Language="C#" Inherits="DrawQR" %>
