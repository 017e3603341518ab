<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="login.aspx.cs" Inherits="Typhoon.web.admin.login" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>登录</title></head>
<body><form id="form1" runat="server"></form></body>
</html>
