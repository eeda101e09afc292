// Stand-in for Unity's UnityWebRequest: an HTTP GET with HttpClient, whose progress the game
// polls from its frames.
using System;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    /// <summary>
    /// The download runs on a thread-pool task once Send is called. version and crc are ignored, so
    /// nothing is cached or checked, unlike Unity, which caches by version and verifies the crc.
    /// </summary>
    public class UnityWebRequest
    {
        static readonly HttpClient client = new HttpClient();
        readonly string url;
        volatile bool done;
        long received;
        long length = -1;

        UnityWebRequest(string url)
        {
            this.url = url;
        }

        public bool isDone { get { return done; } }
        public bool isError { get { return error != null; } }
        public string error { get; private set; }
        public ulong downloadedBytes { get { return (ulong)System.Threading.Interlocked.Read(ref received); } }
        public float downloadProgress { get { return done ? 1 : length > 0 ? (float)downloadedBytes / length : -1; } }
        internal byte[] data { get; private set; }

        public static UnityWebRequest GetAssetBundle(string uri, uint version, uint crc)
        {
            return new UnityWebRequest(uri);
        }

        public AsyncOperation Send()
        {
            Task.Run(Download);
            return new AsyncOperation(() => done);
        }

        async Task Download()
        {
            try
            {
                using (HttpResponseMessage response = await client.GetAsync(url, HttpCompletionOption.ResponseHeadersRead))
                {
                    if (!response.IsSuccessStatusCode) throw new HttpRequestException("HTTP/1.1 " + (int)response.StatusCode + " " + response.ReasonPhrase);
                    length = response.Content.Headers.ContentLength ?? -1;
                    using (Stream stream = await response.Content.ReadAsStreamAsync())
                    using (MemoryStream copy = new MemoryStream())
                    {
                        byte[] buffer = new byte[16384];
                        int read;
                        while ((read = await stream.ReadAsync(buffer, 0, buffer.Length)) > 0)
                        {
                            copy.Write(buffer, 0, read);
                            System.Threading.Interlocked.Add(ref received, read);
                        }
                        data = copy.ToArray();
                    }
                }
            }
            catch (Exception e)
            {
                error = e.Message;
            }
            done = true;
        }
    }
}
