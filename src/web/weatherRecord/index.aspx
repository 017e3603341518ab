<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="index.aspx.cs" Inherits="Typhoon.web.weatherRecord.index" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>天气排行</title></head>
<body><form id="form1" runat="server"></form></body>
</html>
