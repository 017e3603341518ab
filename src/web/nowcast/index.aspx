<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="index.aspx.cs" Inherits="Typhoon.web.nowcast.index" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>概率速报</title></head>
<body><form id="form1" runat="server"></form></body>
</html>
