/*
 * Renders a boundary outline as a transparent PNG for a requested map window. ProcessRequest
 * parses the window corners and image size from the query string into fields, normalizes
 * longitudes and calls drawMap. drawMap loads the polylines from data/ZhuhaiBorderLatlng.json,
 * converts them with Coordtransform.wgs84togcj02 and caches them for 20 hours. Each polyline is
 * projected to pixels with Coordinate and drawn with a semi-transparent blue pen; the PNG bytes
 * are then written straight to the response, which is ended.
 */
using DAL;
using Newtonsoft.Json;
using System;
using System.Drawing;
using System.IO;
using System.Runtime.Caching;
using System.Web;

namespace Typhoon.backService
{
    /// <summary>
    /// zhuhaiBound 的摘要说明
    /// </summary>
    public class zhuhaiBound : IHttpHandler
    {
        #region Member Variables
        /// <summary>
        /// These hold per-request values; IsReusable is false, so each request gets its own handler
        /// and the fields are never shared.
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
            // A missing or non-numeric parameter makes Parse throw, which ends the request with an
            // error.
            this.minLnglat = new double[] { double.Parse(context.Request.QueryString["minLng"]), double.Parse(context.Request.QueryString["minLat"]) };
            this.maxLnglat = new double[] { double.Parse(context.Request.QueryString["maxLng"]), double.Parse(context.Request.QueryString["maxLat"]) };
            // Negative longitudes move into 0–360 so a window can span 180°: min 170, max -170
            // becomes 170..190, and min -170, max -160 becomes 190..200. A negative min with a
            // non-negative max stays as it is.
            if (this.maxLnglat[0] < 0 && this.minLnglat[0] < 0)
            { this.minLnglat[0] = 360 + this.minLnglat[0]; }
            if (this.maxLnglat[0] < 0)
            { this.maxLnglat[0] = 360 + this.maxLnglat[0]; }
            this.pngWidth = int.Parse(context.Request.QueryString["pngWidth"]);
            this.pngHeight = int.Parse(context.Request.QueryString["pngHeight"]);
            this.drawMap(this.minLnglat, this.maxLnglat, this.pngWidth, this.pngHeight);
        }
        #endregion
        /// <summary>
        /// 绘制边界线并输出PNG图片.
        /// </summary>
        private void drawMap(double[] minLnglat, double[] maxLnglat, int pngWidth, int pngHeight)
        {
            #region 加载珠海边界数据
            string cacheKey = "zhuhaiBounds";
            // The cache holds the already converted coordinates, so conversion runs only when the
            // entry is missing or has expired.
            var bds = MyCacheManager.Get(cacheKey) as double[][][];

            if (bds == null)
            {
                string jsonData = System.IO.File.ReadAllText(AppDomain.CurrentDomain.BaseDirectory + "/data/ZhuhaiBorderLatlng.json");
                bds = JsonConvert.DeserializeObject<double[][][]>(jsonData);
                foreach (var path in bds)
                {
                    for (int i = 0; i < path.Length; i++)
                    {
                        // The pair is passed as [1], [0], and t[0], t[1] overwrite [0], [1] in
                        // place, so the arrays are changed before they are cached.
                        var t = Coordtransform.wgs84togcj02(path[i][1], path[i][0]);
                        path[i][0] = t[0]; path[i][1] = t[1];
                    }

                }
                MyCacheManager.Add(cacheKey, bds, DateTime.Now.AddHours(20));
            }
            #endregion
            #region 绘制画布
            // A new Bitmap is 32-bit ARGB and starts fully transparent, so only the lines show
            // over the map.
            Bitmap bitmap = new Bitmap(pngWidth, pngHeight);
            System.Drawing.Graphics graphic = System.Drawing.Graphics.FromImage(bitmap);
            graphic.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            graphic.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;

            // An alpha of 150 out of 255 keeps the line partly see-through.
            var blPen = new Pen(Color.FromArgb(150, 20, 20, 233), 1);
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
                // DrawLines needs at least two points, so every path in the data file must have
                // two or more.
                graphic.DrawLines(blPen, points);
            }
            #endregion

            using (MemoryStream ms = new MemoryStream())
            {
                bitmap.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
                // The drawing objects can be released now because the PNG bytes are already in ms.
                blPen.Dispose(); graphic.Dispose(); bitmap.Dispose();
                // GetBuffer can be longer than the written data, so only ms.Length bytes are sent.
                HttpContext.Current.Response.OutputStream.Write(ms.GetBuffer(), 0, (int)ms.Length);
                // End stops any further processing of the request once the image is written.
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
