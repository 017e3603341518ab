<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="index.2.aspx.cs" Inherits="Typhoon.web.visibility" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>能见度</title></head>
<body><form id="form1" runat="server"><uc:pageHeader ID="pageHeader" runat="server" /></form></body>
</html>
