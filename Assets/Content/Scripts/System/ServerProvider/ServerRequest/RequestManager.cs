/*
 * Sends form POST requests to an HTTP API and hands the parsed reply to a callback. SendRequest
 * picks the dev or production URL from ApplicationController.Dev, posts the request text in one
 * form field, and starts a coroutine that waits for the reply. The coroutine reads the error code
 * through BaseResponse and, only when that code is 0, parses the same text again as the caller's
 * type T. It then invokes the callback on the main thread. Initialize should run before any
 * request so the environment override applies.
 */
namespace Assets.Content.Scripts.System.ServerProvider.ServerRequest
{
    using global::System;
    using global::System.Collections;
    using Newtonsoft.Json;
    using UnityEngine;
    using UnityEngine.Networking;

    public class RequestManager : MonoBehaviour
    {
        /// <summary>
        /// Form field name under which the request text is posted.
        /// </summary>
        private const string FIELD_NAME = "data";

        [SerializeField]
        private string urlDev = "https://dev-api.example/api/";
        [SerializeField]
        private string urlProdaction = "https://api.example/api/";

        public void Initialize()
        {
            // Keeps this object across scene loads, so running request coroutines are not stopped
            // by a scene change.
            DontDestroyOnLoad(gameObject);
            // FREEKICK_API_URL, when set, points both servers at another address.
            string apiUrl = Environment.GetEnvironmentVariable("FREEKICK_API_URL");
            if (!string.IsNullOrEmpty(apiUrl))
            {
                urlDev = apiUrl;
                urlProdaction = apiUrl;
            }
        }

        public void SendRequest<T>(Action<T> responseData, string data) where T : class
        {
            WWWForm form = new WWWForm();
            form.AddField(FIELD_NAME, data);
            string url = string.Empty;

            if (Singleton<ApplicationController>.Instance.Dev)
            {
                url = urlDev;
            }
            else
            {
                url = urlProdaction;
            }

            // Creating the WWW starts the request at once; the coroutine only waits for it.
            WWW www = new WWW(url, form);
            StartCoroutine(RequestCoroutine(new CoroutineParams<T>(www, responseData)));
        }

        private IEnumerator RequestCoroutine<T>(CoroutineParams<T> data) where T : class
        {
            yield return data.WWW;

            // A network failure marks the game offline and never calls the callback.
            if (!string.IsNullOrEmpty(data.WWW.error))
            {
                Debug.LogError(string.Format("[{0}][RequestCoroutine]ERROR:{1}", GetType().Name, data.WWW.error));
                Singleton<EventsHolder>.Instance.SetOffline();
            }
            else
            {

                Debug.Log(string.Format("www.text = {0}", data.WWW.text));
                // Every reply is first parsed as BaseResponse only to read error. For example,
                // {"error":0,"sessionId":"x"} with T as AuthorizationResponse reaches the
                // callback, {"error":3} goes to ServerError(3), and a reply with no error key
                // keeps -1 and goes to ServerError(-1).
                BaseResponse result = JsonConvert.DeserializeObject<BaseResponse>(data.WWW.text);

                if (result != null)
                {
                    if (result.error == 0)
                    {
                        T response = JsonConvert.DeserializeObject<T>(data.WWW.text);
                        data.ResponseData.Invoke(response);
                    }
                    else
                    {
                        Singleton<EventsHolder>.Instance.ServerError(result.error);
                    }
                }

                else
                {
                    // A null parse result, as for an empty body, is only logged.
                    Debug.LogError(string.Format("[{0}][RequestCoroutine]baseResponce = NULL!", GetType().Name));
                }
            }
            // Releases the WWW once the reply has been handled.
            data.WWW.Dispose();
        }

        /// <summary>
        /// Carries the WWW and its callback into the coroutine as one argument.
        /// </summary>
        private class CoroutineParams<T> where T : class
        {
            private WWW _www;
            private Action<T> _responseData;

            public CoroutineParams(WWW www, Action<T> responseData)
            {
                _www = www;
                _responseData = responseData;
            }

            public WWW WWW
            {
                get
                {
                    return _www;
                }
            }

            public Action<T> ResponseData
            {
                get
                {
                    return _responseData;
                }
            }
        }
    }
}
