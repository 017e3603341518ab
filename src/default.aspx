<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="_default.aspx.cs" Inherits="Typhoon._default" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>珠海台风网</title></head>
<body><form id="form1" runat="server"><uc:pageHeader ID="pageHeader" runat="server" /></form></body>
</html>
