<%@ WebService Language="C#" CodeBehind="typhoonEdit.asmx.cs" Class="Typhoon.backService.typhoonEdit" %>
