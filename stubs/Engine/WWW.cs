// Stands in for UnityEngine.WWW and WWWForm: real HTTP requests, finished inside the constructor.
using System;
using System.Collections.Generic;
using System.Net.Http;

namespace UnityEngine
{
    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> m_fields = new List<KeyValuePair<string, string>>();
        public WWWForm() { }
        public void AddField(string fieldName, string value) => m_fields.Add(new KeyValuePair<string, string>(fieldName, value));
    }

    public class WWW
    {
        /// <summary>
        /// Requests here fail after 30 seconds; Unity's WWW sets no timeout of its own.
        /// </summary>
        static readonly HttpClient s_client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };

        public WWW(string url) : this(url, null) { }

        public WWW(string url, WWWForm form)
        {
            try
            {
                var request = new HttpRequestMessage(form == null ? HttpMethod.Get : HttpMethod.Post, url);
                if (form != null) request.Content = new FormUrlEncodedContent(form.m_fields);
                using HttpResponseMessage response = s_client.Send(request);
                text = response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
                if (!response.IsSuccessStatusCode) error = $"{(int)response.StatusCode} {response.ReasonPhrase}";
            }
            catch (Exception e)
            {
                error = e.InnerException?.Message ?? e.Message;
            }
        }

        public bool isDone => true;
        public string error { get; }
        public string text { get; } = "";

        public static string EscapeURL(string s) => System.Web.HttpUtility.UrlEncode(s);
    }
}
