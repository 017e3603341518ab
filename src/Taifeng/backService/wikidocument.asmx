<%@ WebService Language="C#" CodeBehind="wikidocument.asmx.cs" Class="Taifeng.backService.wikidocument" %>
