// Stand-in for the outside servers that the site reads and that can't be had here: the product server
// (ProductServer), the SMG and Zhuhai signal feeds and the SMS gateway (SmsGateway). It serves the folder
// given on its command line on a loopback address: mono Feeds.exe <folder> [prefix]
//   GET /form/product/refine/last?flowId=N  the newest file (by name) in products/N/
//   GET /path                               that file
//   POST /sms/send                          form account, password, group, message: appended to outbox.txt
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Web;

class Feeds
{
    static void Main(string[] args)
    {
        string root = Path.GetFullPath(args[0]);
        HttpListener listener = new HttpListener();
        listener.Prefixes.Add(args.Length > 1 ? args[1] : "http://127.0.0.1:8091/");
        listener.Start();
        while (true)
        {
            HttpListenerContext ctx = listener.GetContext();
            try
            {
                Handle(ctx, root);
            }
            catch (Exception e)
            {
                Answer(ctx, 500, e.Message);
            }
        }
    }

    static void Handle(HttpListenerContext ctx, string root)
    {
        string path = ctx.Request.Url.AbsolutePath;
        if (ctx.Request.HttpMethod == "POST" && path == "/sms/send")
        {
            var form = HttpUtility.ParseQueryString(new StreamReader(ctx.Request.InputStream).ReadToEnd());
            if (string.IsNullOrEmpty(form["account"]) || string.IsNullOrEmpty(form["password"]))
            {
                Answer(ctx, 200, "{\"success\":false,\"message\":\"account or password is empty\"}");
                return;
            }
            string outbox = Path.Combine(root, "outbox.txt");
            int number = File.Exists(outbox) ? File.ReadAllLines(outbox).Length + 1 : 1;
            File.AppendAllText(outbox, form["group"] + "\t" + form["message"].Replace("\n", " ") + "\n");
            Answer(ctx, 200, "{\"success\":true,\"number\":" + number + "}");
            return;
        }
        string file = path == "/form/product/refine/last"
            ? Directory.GetFiles(Path.Combine(root, "products", ctx.Request.QueryString["flowId"])).OrderBy(f => f).Last()
            : Path.Combine(root, HttpUtility.UrlDecode(path).TrimStart('/'));
        if (File.Exists(file)) Answer(ctx, 200, File.ReadAllText(file));
        else Answer(ctx, 404, "not found");
    }

    static void Answer(HttpListenerContext ctx, int status, string text)
    {
        byte[] body = Encoding.UTF8.GetBytes(text);
        ctx.Response.StatusCode = status;
        ctx.Response.ContentType = "text/plain; charset=utf-8";
        ctx.Response.OutputStream.Write(body, 0, body.Length);
        ctx.Response.Close();
    }
}
