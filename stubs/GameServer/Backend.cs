// Stand-in for the game's backend HTTP (the *.php endpoints of the client's php_config), on the host and port of
// url_backend. Each request goes to the method of Backend named like its file (get_server_state.php ->
// get_server_state), which answers the JSON the client parses.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Reflection;
using System.Text;
using System.Threading;

namespace GameServer
{
    public partial class Backend
    {
        Server mServer;
        HttpListener mListener;

        public static Backend Start(Server server, string url)
        {
            Uri uri = new Uri(url);
            Backend b = new Backend { mServer = server, mListener = new HttpListener() };
            b.mListener.Prefixes.Add(string.Format("http://{0}:{1}/", uri.Host, uri.Port));
            b.mListener.Start();
            new Thread(b.Run) { IsBackground = true }.Start();
            return b;
        }

        public void Stop() { try { mListener.Stop(); } catch (ObjectDisposedException) { } }

        void Run()
        {
            for (; ; )
            {
                HttpListenerContext ctx;
                try { ctx = mListener.GetContext(); }
                catch (HttpListenerException) { return; }
                catch (ObjectDisposedException) { return; }
                catch (InvalidOperationException) { return; }
                ThreadPool.QueueUserWorkItem(_ => Serve(ctx));
            }
        }

        void Serve(HttpListenerContext ctx)
        {
            string name = Path.GetFileNameWithoutExtension(ctx.Request.Url.AbsolutePath);
            MethodInfo m = typeof(Backend).GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
            int status = 200;
            string reply;
            if (m == null) { status = 404; reply = "not found"; }
            else
            {
                byte[] body;
                using (MemoryStream ms = new MemoryStream()) { ctx.Request.InputStream.CopyTo(ms); body = ms.ToArray(); }
                try { lock (mServer.World) reply = (string)m.Invoke(this, new object[] { ctx.Request, body }); }
                catch (TargetInvocationException e) { status = 500; reply = e.InnerException.Message; }
            }
            byte[] bytes = Encoding.UTF8.GetBytes(reply ?? "");
            ctx.Response.StatusCode = status;
            ctx.Response.ContentType = "application/json";
            ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
            ctx.Response.Close();
        }

        /// <summary>The client's parameters are hex of the UTF-8 JSON (Utility.Bin2Hex).</summary>
        public static string FromHex(string hex)
        {
            return hex == null ? null : Encoding.UTF8.GetString(Convert.FromHexString(hex));
        }

        protected World World { get { return mServer.World; } }
    }
}
