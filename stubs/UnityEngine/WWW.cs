// Stand-in for Unity's engine (UnityEngine.WWW, legacy): a stand-in that makes a real HTTP GET through
// System.Net.Http. The http_proxy (or HTTP_PROXY) environment variable, read at each request, names a proxy that
// every request goes through (no host bypasses it). As an IEnumerator it keeps a coroutine waiting until done.
using System;
using System.Collections;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : IEnumerator
    {
        private readonly Task<Result> request;

        private sealed class Result
        {
            public string text = string.Empty;
            public string error;
        }

        /// <summary>Starts a GET of url at once.</summary>
        public WWW(string url)
        {
            request = Get(url);
        }

        public bool isDone
        {
            get { return request.IsCompleted; }
        }

        /// <summary>The response body (also for an HTTP error status); empty until done.</summary>
        public string text
        {
            get { return isDone ? request.Result.text : string.Empty; }
        }

        /// <summary>Null on success; the status ("404 Not Found") or the failure message otherwise.</summary>
        public string error
        {
            get { return isDone ? request.Result.error : null; }
        }

        object IEnumerator.Current
        {
            get { return null; }
        }

        /// <summary>True while the request is still running.</summary>
        public bool MoveNext()
        {
            return !isDone;
        }

        void IEnumerator.Reset()
        {
        }

        /// <summary>URL-encodes s as UTF-8 (a space becomes '+').</summary>
        public static string EscapeURL(string s)
        {
            return WebUtility.UrlEncode(s);
        }

        private static async Task<Result> Get(string url)
        {
            Result result = new Result();
            try
            {
                HttpClientHandler handler = new HttpClientHandler();
                string proxy = Environment.GetEnvironmentVariable("http_proxy");
                if (string.IsNullOrEmpty(proxy))
                {
                    proxy = Environment.GetEnvironmentVariable("HTTP_PROXY");
                }
                if (string.IsNullOrEmpty(proxy))
                {
                    handler.UseProxy = false;
                }
                else
                {
                    if (!proxy.Contains("://"))
                    {
                        proxy = "http://" + proxy;
                    }
                    WebProxy webProxy = new WebProxy(new Uri(proxy));
                    webProxy.BypassProxyOnLocal = false;
                    handler.Proxy = webProxy;
                    handler.UseProxy = true;
                }
                using (HttpClient client = new HttpClient(handler))
                using (HttpResponseMessage response = await client.GetAsync(url).ConfigureAwait(false))
                {
                    result.text = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                    if (!response.IsSuccessStatusCode)
                    {
                        result.error = (int)response.StatusCode + " " + response.ReasonPhrase;
                    }
                }
            }
            catch (Exception e)
            {
                result.error = e.Message;
            }
            return result;
        }
    }
}
