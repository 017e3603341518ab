<%@ WebHandler Language="C#" CodeBehind="zhtoday.ashx.cs" Class="Typhoon.backService.zhtoday" %>
