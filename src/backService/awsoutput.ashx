<%@ WebHandler Language="C#" CodeBehind="awsoutput.ashx.cs" Class="Typhoon.backService.awsoutput" %>
