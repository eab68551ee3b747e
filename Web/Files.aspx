<%@ Page Language="C#" Inherits="Files" %>
