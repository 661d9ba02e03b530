/*
 * Stand-in for Unity's WWW: posts a form (application/x-www-form-urlencoded) with HttpClient and
 * waits for the reply in the constructor, so the request is done before time moves on. error is
 * null for a 2xx reply, else the status code and reason, or the failure's message when the server
 * cannot be reached.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction, IDisposable
    {
        private static readonly HttpClient _client = new HttpClient();

        private readonly string _text = string.Empty;
        private readonly string _error;

        public WWW(string url, WWWForm form)
        {
            try
            {
                using (FormUrlEncodedContent content = new FormUrlEncodedContent(form.Fields))
                using (HttpResponseMessage response = Task.Run(() => _client.PostAsync(url, content)).GetAwaiter().GetResult())
                {
                    _text = response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
                    if (!response.IsSuccessStatusCode)
                    {
                        _error = string.Format("{0} {1}", (int)response.StatusCode, response.ReasonPhrase);
                    }
                }
            }
            catch (Exception exception)
            {
                _error = exception.Message;
            }
        }

        public bool isDone
        {
            get { return true; }
        }

        public string text
        {
            get { return _text; }
        }

        public string error
        {
            get { return _error; }
        }

        public override bool keepWaiting
        {
            get { return false; }
        }

        public void Dispose()
        {
        }
    }
}
