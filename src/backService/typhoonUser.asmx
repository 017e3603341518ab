<%@ WebService Language="C#" CodeBehind="typhoonUser.asmx.cs" Class="Typhoon.backService.typhoonUser" %>
