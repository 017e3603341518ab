<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="pageHeader.ascx.cs" Inherits="Typhoon.include.pageHeader" %>
<table id="pageMenuTable" runat="server">
  <tr>
    <td id="home_td" runat="server"><a id="home_a" runat="server" href="/default.aspx">首页</a></td>
    <td id="gailushubao_td" runat="server"><a id="gailushubao_a" runat="server" href="/web/nowcast/index.aspx">概率速报</a></td>
    <td id="typhoonQuery_td" runat="server"><a id="typhoonQuery_a" runat="server" href="/web/query/index.aspx">台风查询</a></td>
    <td id="bigBrige_td" runat="server"><a id="bigBrige_a" runat="server" href="/web/bridge/index.aspx">港珠澳大桥</a></td>
    <td id="weatherSort_td" runat="server"><a id="weatherSort_a" runat="server" href="/web/weatherRecord/index.aspx">天气排行</a></td>
    <td id="typhoonWiki_td" runat="server"><a id="typhoonWiki_a" runat="server" href="/web/wiki/index.aspx">台风百科</a></td>
    <td id="zhuhaiMacao_td" runat="server"><a id="zhuhaiMacao_a" runat="server" href="/web/zhuhaiMacao/index.aspx">珠澳</a></td>
    <td id="scene_td" runat="server"><a id="scene_a" runat="server" href="/web/scene/index.aspx">实景</a></td>
    <td id="typhoonGame_td" runat="server"><a id="typhoonGame_a" runat="server" href="/web/game/index.aspx">台风游戏</a></td>
    <td id="numforecast_td" runat="server"><a id="numforecast_a" runat="server" href="/web/ecForecast/index.aspx">数值预报</a></td>
    <td id="typhoonWarning_td" runat="server"><a id="typhoonWarning_a" runat="server" href="/web/typhoonSignal/index.aspx">台风预警</a></td>
    <td id="lighting_td" runat="server"><a id="lighting_a" runat="server" href="/web/index.aspx">闪电</a></td>
    <td id="boat_td" runat="server"><a id="boat_a" runat="server" href="javascript:;">船舶</a></td>
    <td id="visiable_td" runat="server"><a id="visiable_a" runat="server" href="/web/index.2.aspx">能见度</a></td>
    <td id="shareAbout_td" runat="server"><a id="shareAboutA" runat="server" href="/web/about/index.aspx">关于</a></td>
  </tr>
</table>
<input type="hidden" id="appSettingHidden" runat="server" />
