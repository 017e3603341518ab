<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="index.aspx.cs" Inherits="Typhoon.web.about.index" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>关于</title></head>
<body><form id="form1" runat="server"><uc:pageHeader ID="pageHeader" runat="server" /></form></body>
</html>
