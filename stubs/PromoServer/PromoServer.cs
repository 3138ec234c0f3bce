// Replacement of the promo list server that MyAds downloads from: a small static file server on
// 127.0.0.1 that serves the files in this folder (myads.txt and blank 400x240 PNG images).
using System;
using System.IO;
using System.Net;
using System.Threading;

public static class PromoServer
{
    public const int Port = 8765;
    public static readonly string Url = "http://127.0.0.1:" + Port + "/";
    static HttpListener listener;

    public static void Start()
    {
        if (listener != null) return;
        listener = new HttpListener();
        listener.Prefixes.Add(Url);
        listener.Start();
        var l = listener;
        new Thread(() => Serve(l)) { IsBackground = true }.Start();
    }

    public static void Stop()
    {
        if (listener == null) return;
        listener.Close();
        listener = null;
    }

    static void Serve(HttpListener l)
    {
        string dir = Path.Combine(AppContext.BaseDirectory, "PromoServer");
        while (l.IsListening)
        {
            HttpListenerContext ctx;
            try { ctx = l.GetContext(); } catch (Exception) { return; }
            string file = Path.Combine(dir, Path.GetFileName(ctx.Request.Url.AbsolutePath));
            if (File.Exists(file))
            {
                byte[] body = File.ReadAllBytes(file);
                ctx.Response.ContentLength64 = body.Length;
                ctx.Response.OutputStream.Write(body, 0, body.Length);
            }
            else ctx.Response.StatusCode = 404;
            ctx.Response.Close();
        }
    }
}
