// Stand-in for the Unity engine's WWW and WWWForm: real HTTP requests, polled through isDone.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value ?? "")); }
        public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
    }

    public class WWW : IDisposable
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
        static int pendingCount;
        internal static int pending { get { return pendingCount; } }

        /// <summary>The error text of a request that got no answer in time.</summary>
        public static string timeoutError = "408 Request Timeout";

        readonly Task task;
        volatile bool done;
        string _text = "", _error;
        byte[] _bytes = new byte[0];

        public string url { get; private set; }
        public bool isDone { get { return done; } }
        public string text { get { return _text; } }
        public string error { get { return _error; } }
        public byte[] bytes { get { return _bytes; } }
        /// <summary>
        /// Only 0 or 1 here, unlike Unity's WWW, which reports download progress in between.
        /// </summary>
        public float progress { get { return done ? 1f : 0f; } }

        public WWW(string url) : this(url, (WWWForm)null) { }
        public WWW(string url, WWWForm form)
        {
            this.url = url ?? "";
            if (this.url == string.Empty) return;
            Interlocked.Increment(ref pendingCount);
            task = Send(form);
        }

        async Task Send(WWWForm form)
        {
            try
            {
                HttpResponseMessage res = form == null
                    ? await client.GetAsync(url).ConfigureAwait(false)
                    : await client.PostAsync(url, new FormUrlEncodedContent(form.fields)).ConfigureAwait(false);
                _bytes = await res.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                _text = System.Text.Encoding.UTF8.GetString(_bytes);
                if (!res.IsSuccessStatusCode) _error = (int)res.StatusCode + " " + res.ReasonPhrase;
            }
            catch (TaskCanceledException) { _error = timeoutError; }
            catch (Exception ex) { _error = ex.InnerException?.Message ?? ex.Message; }
            finally { done = true; Interlocked.Decrement(ref pendingCount); }
        }

        public void Dispose() { }
    }
}
