<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="index.aspx.cs" Inherits="Typhoon.web.admin.index.index" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>管理</title></head>
<body><form id="form1" runat="server"></form></body>
</html>
