// Stand-in for the Unity engine's UnityEngine.WWW: a real HTTP GET (or file:// read) run in the
// background. A coroutine that yields it waits, as on an IEnumerator, until isDone.
using System;
using System.Collections;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public partial class WWW : IEnumerator, IDisposable
    {
        static readonly HttpClient sClient = new HttpClient();

        readonly Task<byte[]> mTask;
        string mError;

        public WWW(string url)
        {
            this.url = url;
            mTask = Task.Run(() => Fetch(url));
        }

        public string url { get; private set; }

        async Task<byte[]> Fetch(string address)
        {
            try
            {
                Uri uri = new Uri(address);
                if (uri.IsFile) return File.ReadAllBytes(uri.LocalPath);
                using (HttpResponseMessage response = await sClient.GetAsync(uri))
                {
                    byte[] body = await response.Content.ReadAsByteArrayAsync();
                    if (!response.IsSuccessStatusCode) mError = (int)response.StatusCode + " " + response.ReasonPhrase;
                    return body;
                }
            }
            catch (Exception e)
            {
                mError = e.Message;
                return new byte[0];
            }
        }

        /// <summary>
        /// The version is ignored and nothing is cached, so every call downloads again, unlike
        /// Unity, which keeps the download in its cache under that version.
        /// </summary>
        public static WWW LoadFromCacheOrDownload(string url, int version) { return new WWW(url); }

        public bool isDone { get { return mTask.IsCompleted; } }
        /// <summary>
        /// Progress jumps straight from 0 to 1, unlike Unity, which reports the fraction received
        /// so far.
        /// </summary>
        public float progress { get { return isDone ? 1f : 0f; } }
        public string error { get { return isDone ? mError : null; } }
        public byte[] bytes { get { return isDone ? mTask.Result : new byte[0]; } }

        public string text
        {
            get
            {
                byte[] b = bytes;
                int skip = b.Length >= 3 && b[0] == 0xEF && b[1] == 0xBB && b[2] == 0xBF ? 3 : 0;
                return Encoding.UTF8.GetString(b, skip, b.Length - skip);
            }
        }

        public void Dispose() { }

        object IEnumerator.Current { get { return null; } }
        bool IEnumerator.MoveNext() { return !isDone; }
        void IEnumerator.Reset() { }
    }
}
