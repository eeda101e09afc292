/*
 * Serves a folder over HTTP for tests. It picks a free loopback port by briefly binding a
 * TcpListener to port 0, then starts an HttpListener on that port. Requests are handled one after
 * another on a background task, and each path is recorded under a lock because other threads read
 * Requested. Existing files go out in 128 KB chunks, each flushed and followed by a 15 ms pause.
 * Missing files get a 404. Dispose closes the listener, which makes GetContextAsync throw and ends
 * the loop.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;

/// <summary>
/// The asset server's part: serves the files of a folder over HTTP on 127.0.0.1, a chunk at a
/// time as a slow network would, and keeps the paths that were asked for.
/// </summary>
public sealed class BundleServer : IDisposable
{
    /// <summary>
    /// Each chunk is 128 × 1024 = 131072 bytes.
    /// </summary>
    const int Chunk = 128 * 1024;

    readonly HttpListener listener = new HttpListener();
    readonly string root;

    public BundleServer(string root)
    {
        this.root = root;
        // Port 0 lets the operating system choose a free port. The probe is stopped before
        // HttpListener binds that port.
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        Url = "http://127.0.0.1:" + port;
        listener.Prefixes.Add(Url + "/");
        listener.Start();
        Task.Run(Serve);
    }

    public string Url { get; private set; }
    public List<string> Requested { get; } = new List<string>();

    async Task Serve()
    {
        while (listener.IsListening)
        {
            HttpListenerContext context;
            try
            {
                context = await listener.GetContextAsync();
            }
            catch (Exception)
            {
                return;
            }
            string path = context.Request.Url.AbsolutePath;
            lock (Requested) Requested.Add(path);
            // The leading '/' is trimmed, because Path.Combine returns a rooted second argument as
            // it stands and would drop root.
            string file = Path.Combine(root, path.TrimStart('/'));
            if (File.Exists(file))
            {
                byte[] bytes = File.ReadAllBytes(file);
                context.Response.ContentLength64 = bytes.Length;
                // The last chunk is shortened by Math.Min. A 300 KB file, for example, goes out as
                // 128 + 128 + 44 KB.
                for (int sent = 0; sent < bytes.Length; sent += Chunk)
                {
                    await context.Response.OutputStream.WriteAsync(bytes, sent, Math.Min(Chunk, bytes.Length - sent));
                    await context.Response.OutputStream.FlushAsync();
                    await Task.Delay(15);
                }
            }
            else
            {
                context.Response.StatusCode = 404;
            }
            // The response is closed for both found and missing files.
            context.Response.Close();
        }
    }

    public void Dispose()
    {
        listener.Close();
    }
}
