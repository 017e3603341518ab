/*
 * Draws a dashed latitude/longitude grid as a PNG for a map view described by query-string bounds,
 * an image size and a pixel spacing. ProcessRequest parses and normalizes the bounds into fields,
 * then calls drawGrid. drawGrid derives degree steps from the pixel spacing and walks outward from
 * a fixed anchor point, calling drawLatLine and drawLngLine for each step. Those two methods read
 * the fields to convert degrees to pixels through Coordinate and place labels at both edges of the
 * image. The finished image is written straight to the response.
 */
using System.Web;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using DAL;

namespace Typhoon.backService
{
    /// <summary>
    /// lnglatGrid 的摘要说明
    /// </summary>
    public class lnglatGrid : IHttpHandler
    {
        /// <summary>
        /// Bounds stored as [longitude, latitude]. They are set per request in ProcessRequest and
        /// read by the line-drawing methods, so a handler instance must not be shared between
        /// requests.
        /// </summary>
        private double[] minLnglat;
        private double[] maxLnglat;
        private int pngWidth;
        private int pngHeight;
        private int interval;
        public void ProcessRequest(HttpContext context)
        {
            context.Response.ContentType = "image/png";
            minLnglat = new double[] { double.Parse(context.Request.QueryString["minLng"]), double.Parse(context.Request.QueryString["minLat"]) };
            maxLnglat = new double[] { double.Parse(context.Request.QueryString["maxLng"]), double.Parse(context.Request.QueryString["maxLat"]) };
            // Negative longitudes are shifted into 0–360 so the range keeps increasing across 180.
            // For example, min 170 and max -170 becomes 170..190, and min -170 and max -160
            // becomes 190..200. A negative min with a non-negative max, such as -10..10, is left
            // unchanged.
            if (maxLnglat[0] < 0 && minLnglat[0] < 0)
                minLnglat[0] = 360 + minLnglat[0];
            if (maxLnglat[0] < 0)
                maxLnglat[0] = 360 + maxLnglat[0];
            pngWidth = int.Parse(context.Request.QueryString["pngWidth"]);
            pngHeight = int.Parse(context.Request.QueryString["pngHeight"]);
            interval = int.Parse(context.Request.QueryString["interval"]);
            drawGrid(minLnglat, maxLnglat, pngWidth, pngHeight, interval);
        }
        /// <summary>
        /// 绘制纬线
        /// </summary>
        /// <param name="g">画布对象</param>
        /// <param name="lat">纬度坐标值</param>
        private void drawLatLine(Graphics g, Pen gpen, Font f, double lat)
        {
            string wenzi = "";
            // Coordinate maps the latitude to a pixel row from the latitude bounds and image
            // height; the label is drawn at the left edge and again 50 px from the right.
            int y = Coordinate.Latitude2screentY(lat, minLnglat[1], maxLnglat[1], pngHeight);
            g.DrawLine(gpen, 0, y, pngWidth, y);
            // Labels use one decimal place with a hemisphere suffix, e.g. -12.3 gives "12.3°S".
            if (lat == 0)
                wenzi = "0°";
            else if (lat > 0)
                wenzi = lat.ToString("f1") + "°N";
            else
                wenzi = (-lat).ToString("f1") + "°S";
            g.DrawString(wenzi, f, Brushes.Gray, new PointF(0, y));
            g.DrawString(wenzi, f, Brushes.Gray, new PointF(pngWidth - 50, y));
        }

        /// <summary>
        /// 绘制经线
        /// </summary>
        /// <param name="g">画布对象</param>
        /// <param name="lng">经度坐标值</param>
        private void drawLngLine(Graphics g, Pen gpen, Font f, double lng)
        {
            string wenzi = "";
            int x = Coordinate.Longitude2screentX(lng, minLnglat[0], maxLnglat[0], pngWidth);
            g.DrawLine(gpen, x, 0, x, pngHeight);
            // Longitudes above 180 come from the 0–360 shift in ProcessRequest and are labelled
            // west: 200 gives "160.0°W".
            if (lng == 180)
                wenzi = "180°";
            else if (lng < 180)
                wenzi = lng.ToString("f1") + "°E";
            else
                wenzi = (360 - lng).ToString("f1") + "°W";
            // Labels are shifted 25 px left so they sit across the line, once at the top and once
            // 40 px above the bottom.
            g.DrawString(wenzi, f, Brushes.Gray, new PointF(x - 25, 0));
            g.DrawString(wenzi, f, Brushes.Gray, new PointF(x - 25, pngHeight - 40));
        }
        /// <summary>
        /// 绘制栅格图
        /// </summary>
        /// <param name="minLnglat">最小经度</param>
        /// <param name="maxLnglat">最大纬度</param>
        /// <param name="pngWidth">图宽度</param>
        /// <param name="pngHeight">图高度</param>
        /// <param name="pixInterval">经纬间隔像素</param>
        private void drawGrid(double[] minLnglat, double[] maxLnglat, int pngWidth, int pngHeight, int pixInterval)
        {
            // The pixel spacing sets how many cells fit: 1000 px wide at 100 px gives 10, so a 50°
            // longitude span yields 5° steps. A zero spacing throws on the integer division.
            int w_count = pngWidth / pixInterval;
            int h_count = pngHeight / pixInterval;
            double lat_interval = (maxLnglat[1] - minLnglat[1]) / h_count;
            double lng_interval = (maxLnglat[0] - minLnglat[0]) / w_count;
            // Large latitude steps are rounded down to a multiple of 20, so 47 becomes 40;
            // longitude steps are not rounded.
            if (lat_interval > 20)
            {
                lat_interval = lat_interval - lat_interval % 20;
            }
            Bitmap img = new Bitmap(pngWidth, pngHeight);
            Graphics g = Graphics.FromImage(img);
            g.SmoothingMode = SmoothingMode.AntiAlias;
            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
            Pen gpen = new Pen(Color.Gray, 1);
            gpen.DashPattern = new float[] { 5, 5, 5, 5 };
            Font f = new Font("Arial", 10);
            // Lines start at a fixed anchor and step up, then down, so gridlines fall on the same
            // degrees whatever the view. If the anchor lies outside the bounds, one loop does
            // nothing and the other starts off-image and steps into view.
            for (double lat = 22.53994; lat < maxLnglat[1]; lat += lat_interval)
            {
                drawLatLine(g, gpen, f, lat);
            }
            for (double lat = 22.53994; lat > minLnglat[1]; lat -= lat_interval)
            {
                drawLatLine(g, gpen, f, lat);
            }
            for (double lng = 114.05961; lng < maxLnglat[0]; lng += lng_interval)
            {
                drawLngLine(g, gpen, f, lng);
            }
            for (double lng = 114.05961; lng > minLnglat[0]; lng -= lng_interval)
            {
                drawLngLine(g, gpen, f, lng);
            }
            using (MemoryStream ms = new MemoryStream())
            {
                // The PNG is saved before the drawing objects are disposed. GetBuffer can be
                // longer than the data, so only ms.Length bytes are written.
                img.Save(ms, ImageFormat.Png);
                f.Dispose(); gpen.Dispose(); g.Dispose(); img.Dispose();
                HttpContext.Current.Response.OutputStream.Write(ms.GetBuffer(), 0, (int)ms.Length);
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
