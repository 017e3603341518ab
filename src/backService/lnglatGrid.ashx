<%@ WebHandler Language="C#" CodeBehind="lnglatGrid.ashx.cs" Class="Typhoon.backService.lnglatGrid" %>
