<%@ WebHandler Language="C#" CodeBehind="excelReport.ashx.cs" Class="Typhoon.backService.excelReport" %>
