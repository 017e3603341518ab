<%@ WebHandler Language="C#" CodeBehind="zhuhaoBound.ashx.cs" Class="Typhoon.backService.zhuhaoBound" %>
