<%@ WebService Language="C#" CodeBehind="tyDisasterDocument.asmx.cs" Class="Typhoon.backService.tyDisasterDocument" %>
