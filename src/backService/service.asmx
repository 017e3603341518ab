<%@ WebService Language="C#" CodeBehind="service.asmx.cs" Class="Typhoon.backService.service" %>
