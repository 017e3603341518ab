/*
 * Renders a fixed set of polylines as a transparent PNG for a requested map window, with the same
 * query-string parsing and projection steps as zhuhaiBound. The polylines come from a JSON literal
 * in drawMap rather than from a file. They are drawn as stored, without coordinate conversion, and
 * cached for 20 hours under their own key. An opaque dashed blue pen twice as wide draws them, and
 * the encoded PNG is written to the response before it is ended.
 */
using DAL;
using Newtonsoft.Json;
using System;
using System.Drawing;
using System.IO;

using System.Web;

namespace Typhoon.backService
{
    /// <summary>
    /// zhuhaoBound 的摘要说明
    /// </summary>
    public class zhuhaoBound : IHttpHandler
    {
        #region Member Variables
        /// <summary>
        /// These hold per-request values; IsReusable is false, so a new handler instance serves
        /// each request and the fields never leak between requests.
        /// </summary>
        private double[] minLnglat;
        private double[] maxLnglat;
        private int pngWidth;
        private int pngHeight;
        #endregion
        #region 实现接口
        public void ProcessRequest(HttpContext context)
        {
            context.Response.ContentType = "image/png";
            // Each value must parse as a double; a missing key gives null, and Parse then throws.
            this.minLnglat = new double[] { double.Parse(context.Request.QueryString["minLng"]), double.Parse(context.Request.QueryString["minLat"]) };
            this.maxLnglat = new double[] { double.Parse(context.Request.QueryString["maxLng"]), double.Parse(context.Request.QueryString["maxLat"]) };
            // Negative longitudes move into 0–360 so a window across 180° keeps increasing; for
            // example, min 175, max -175 becomes 175..185. The max alone can also be shifted, so
            // min 10, max -170 gives 10..190.
            if (this.maxLnglat[0] < 0 && this.minLnglat[0] < 0)
            { this.minLnglat[0] = 360 + this.minLnglat[0]; }
            if (this.maxLnglat[0] < 0)
            { this.maxLnglat[0] = 360 + this.maxLnglat[0]; }
            // Width and height size the Bitmap, so both must be positive.
            this.pngWidth = int.Parse(context.Request.QueryString["pngWidth"]);
            this.pngHeight = int.Parse(context.Request.QueryString["pngHeight"]);
            // The fields are passed as arguments; drawMap reads only its parameters, not the
            // fields.
            this.drawMap(this.minLnglat, this.maxLnglat, this.pngWidth, this.pngHeight);
        }
        #endregion
        /// <summary>
        /// 绘制边界线并输出PNG图片.
        /// </summary>
        private void drawMap(double[] minLnglat, double[] maxLnglat, int pngWidth, int pngHeight)
        {
            #region 加载珠海边界数据
            // A key distinct from zhuhaiBound's, so the two handlers never read each other's
            // cached arrays.
            string cacheKey = "zhuhaoBounds";

            // A missing entry, or an entry of another type, falls through to rebuilding from the
            // literal.
            var bds = DAL.MyCacheManager.Get(cacheKey) as double[][][];

            if (bds == null)
            {
                // Ten polylines of [longitude, latitude] pairs. Several share end points so they
                // join when drawn; for example, 113.1035, 22.0828 ends the first path and starts
                // the second.
                string jsonData = "[[[113.1073, 22.2074], [113.0862, 22.1903], [113.085, 22.144], [113.0552, 22.0869], [113.0657, 22.0864], [113.0742, 22.0842], [113.0899, 22.0826], [113.1035, 22.0828]],\r\n    [[113.1035, 22.0828], [113.0899, 22.0826], [113.0742, 22.0842], [113.0657, 22.0864], [113.0552, 22.0869], [113.0575, 21.8368], [113.0634, 21.623], [113.1717, 21.6454], [113.4095, 21.6945], [113.3515, 21.8468], [113.3031, 21.9725], [113.2717, 21.9968], [113.2698, 22.0206], [113.2743, 22.048], [113.2747, 22.058]],\r\n    [[113.2747, 22.058], [113.2746, 22.0546], [113.2744, 22.0491], [113.2742, 22.0469], [113.273, 22.0399], [113.2716, 22.0317], [113.2698, 22.0206], [113.2717, 21.9968], [113.3031, 21.9725], [113.4095, 21.6945], [113.4224, 21.6971], [113.5816, 21.7297], [113.4877, 22.0404], [113.457, 22.0922], [113.445, 22.1261], [113.4437, 22.1333], [113.4165, 22.1706]],\r\n    [[113.442, 22.1673], [113.449, 22.1631], [113.4591, 22.1555], [113.4682, 22.1504], [113.4751, 22.15], [113.4776, 22.1504], [113.4816, 22.1517], [113.4884, 22.1539], [113.4958, 22.1564], [113.5025, 22.1589], [113.5076, 22.162], [113.5202, 22.1684], [113.5305, 22.173], [113.5282, 22.18], [113.5273, 22.1842], [113.5292, 22.1872], [113.5313, 22.192], [113.5336, 22.1963], [113.534, 22.1972], [113.5346, 22.2023], [113.5343, 22.206], [113.5335, 22.2085], [113.533, 22.213], [113.5416, 22.2127], [113.542, 22.2142], [113.5422, 22.2162], [113.546, 22.2159], [113.5521, 22.2155], [113.5596, 22.212], [113.5653, 22.2098], [113.5686, 22.207], [113.57, 22.2038], [113.6053, 22.2027], [113.63, 22.1652], [113.705, 22.2814], [113.5825, 22.3152]],\r\n    [[113.4357, 22.172], [113.442, 22.1673], [113.449, 22.1631], [113.4554, 22.1583], [113.4591, 22.1555], [113.4682, 22.1504], [113.4751, 22.15], [113.4776, 22.1504], [113.4958, 22.1564], [113.5025, 22.1589], [113.5202, 22.1684], [113.5305, 22.173], [113.5377, 22.1572], [113.5484, 22.1448], [113.5488, 22.1081], [113.5699, 22.0973], [113.5699, 22.0761], [113.6099, 22.0752], [113.6416, 21.9699], [113.6519, 21.9351], [113.684, 21.8285], [113.6888, 21.8126], [113.7048, 21.7551], [113.5948, 21.7323], [113.5816, 21.7297], [113.4877, 22.0404], [113.457, 22.0922], [113.445, 22.1261], [113.4437, 22.1333], [113.4165, 22.1706]],\r\n    [[113.6099, 22.0752], [113.6289, 22.1059], [113.63, 22.1445], [113.63, 22.1652], [113.705, 22.2814], [113.8305, 22.2475], [113.8174, 22.219], [113.8317, 22.1847], [113.8952, 22.1433], [113.9206, 22.1362], [113.937, 22.1476], [114.0834, 22.1492]],\r\n    [[113.6099, 22.0752], [113.684, 21.8285], [113.7048, 21.7551], [113.7185, 21.7579], [113.7816, 21.7698], [113.8834, 21.7917], [113.9026, 21.7957], [113.9155, 21.7984], [113.927, 21.8005], [113.9496, 21.8044], [113.963, 21.8067], [113.9987, 21.8233], [114.1072, 21.8709]],\r\n    [[113.5825, 22.3152], [113.705, 22.2814], [113.8305, 22.2475]],\r\n    [[113.8355, 22.4071], [113.8402, 22.4013], [113.8416, 22.3817], [113.8423, 22.3564], [113.8384, 22.3342], [113.832, 22.3075], [113.8255, 22.2828], [113.8305, 22.2475]],\r\n    [[113.0634, 21.623], [113.0128, 21.6126]]\r\n]";

                // The parsed arrays are used as they are; no wgs84togcj02 step runs, so points are
                // projected exactly as written in the literal.
                bds = Newtonsoft.Json.JsonConvert.DeserializeObject<double[][][]>(jsonData);
                // Absolute expiry 20 hours from now; after that the literal is parsed again on the
                // next request.
                MyCacheManager.Add(cacheKey, bds, DateTime.Now.AddHours(20));
            }
            #endregion
            #region 绘制画布
            // A new Bitmap is 32-bit ARGB and starts fully transparent, so only the dashed lines
            // cover the map beneath.
            Bitmap bitmap = new Bitmap(pngWidth, pngHeight);
            System.Drawing.Graphics graphic = System.Drawing.Graphics.FromImage(bitmap);
            graphic.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            graphic.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;

            // A fully opaque pen, 2 pixels wide.
            var blPen = new Pen(Color.FromArgb(255, 20, 155, 255), 2);
            // GDI+ scales dash entries by pen width, so at width 2 the entries 4 and 2 stand for
            // 8-pixel and 4-pixel lengths.
            blPen.DashPattern = new float[] { 4, 2, 4 };
            foreach (var path in bds)
            {
                PointF[] points = new PointF[path.Length];
                for (int i = 0; i < path.Length; i++)
                {
                    // 经度转屏幕坐标.
                    int screentX = Coordinate.Longitude2screentX(path[i][0], minLnglat[0], maxLnglat[0], pngWidth);
                    // 纬度转屏幕坐标.
                    int screentY = Coordinate.Latitude2screentY(path[i][1], minLnglat[1], maxLnglat[1], pngHeight);
                    points[i] = new PointF(screentX, screentY);
                }
                // Every path in the literal has at least two points, which DrawLines requires; the
                // last one has exactly two.
                graphic.DrawLines(blPen, points);
            }
            #endregion

            using (MemoryStream ms = new MemoryStream())
            {
                // The image is encoded fully into memory first, so the bitmap can be released
                // before anything is sent.
                bitmap.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
                blPen.Dispose(); graphic.Dispose(); bitmap.Dispose();
                // GetBuffer may hold unused capacity past the data, so only ms.Length bytes are
                // written.
                HttpContext.Current.Response.OutputStream.Write(ms.GetBuffer(), 0, (int)ms.Length);
                // End stops the request right after the image, so nothing else is appended to the
                // PNG body.
                HttpContext.Current.Response.End();
            }
        }

        public bool IsReusable
        {
            get
            {
                return false;
            }
        }
    }
}
