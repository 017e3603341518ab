<%@ WebHandler Language="C#" CodeBehind="zhuhaiBound.ashx.cs" Class="Typhoon.backService.zhuhaiBound" %>
