<%@ Application Language="C#" %>
<script runat="server">
    // 记录每次 .aspx 页面访问（PAGEVIEW 供访问统计读取）
    void Application_BeginRequest(object sender, EventArgs e)
    {
        if (Request.Path.EndsWith(".aspx", StringComparison.OrdinalIgnoreCase))
            ZHAPI.DATATABLE.PageView.Tunnel.Add(new ZHAPI.DATATABLE.PageView { FILEPATH = Request.Path, CREATIME = DateTime.Now });
    }
</script>
