/*
 * Sends a packet's request as Base64-encoded JSON to the URL given to DirectUrl. It runs the HTTP
 * transfer in a coroutine and reports the outcome to UnityHttpHelper. Failures go through
 * RaiseRequestError with an error string, and success goes through OnNetRecvEvent with the parsed
 * response. DirectUrl has to be called before Request, since _url starts empty.
 */
using UnityEngine;
using System.Collections;
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Simple2D
{
    public class WebClient : MonoBehaviour
    {
        private string _url = string.Empty;
        /// <summary>
        /// Set by the first instance's Awake and returned by GetInstance.
        /// </summary>
        private static WebClient _instance;
        public NetSendHandler mNetSendHandler;
        public NetRecvHandler mNetRecvHandler;
        public NetErrorHandler mNetErrorHandler;
        public static WebClient GetInstance() { return _instance; }
        /// <summary>
        /// The first instance registers itself and survives scene loads, and any later copy
        /// destroys its own GameObject, so GetInstance keeps returning the first one.
        /// </summary>
        void Awake()
        {   
            if (GetInstance() == null)
            {
                _instance = this;
                DontDestroyOnLoad(gameObject);
            }
            else
            {
                Destroy(gameObject);
            }
        }
        public void DirectUrl(string url)
        {
            this._url = url;
        }

        public void Request(NetPacket packet)
        {
            Debug.Log("[HTTP_REQUEST::]" + JsonConvert.SerializeObject(packet.request));
            StartCoroutine(IRequest(packet));
        }

        private IEnumerator IRequest(NetPacket _request)
        {
            // The deadline is the packet's timeout in milliseconds added to the coroutine's start
            // time. For example, a timeout of 10000 puts the deadline ten seconds after Request.
            DateTime maxtime = DateTime.Now.AddMilliseconds(_request.timeout);
            // The JSON request is Base64-encoded and sent as the single form field "post".
            string paras = "post=" + Base64Util.Encode(JsonConvert.SerializeObject(_request.request));
            byte[] data = System.Text.Encoding.UTF8.GetBytes(paras);
            WWW www = new WWW(_url, data);
            if (www == null)
            {
                _request.error = "cantconnet";
                UnityHttpHelper.InStance().RaiseRequestError(_request);
                yield return null;
            }
            else
            {
                bool isBreak = false;
                // Each pass waits one frame and then compares the clock with the deadline. A
                // negative span means time remains, so the loop waits again, and otherwise it
                // marks a timeout and stops waiting.
                while (www != null && www.isDone == false)
                {
                    yield return null;
                    TimeSpan span = DateTime.Now - maxtime;
                    if (span.TotalMilliseconds < 0)
                        continue;
                    else
                    {
                        isBreak = true;
                        break;
                    }
                }

                // isBreak is true only when the deadline passed before the transfer finished.
                if (!isBreak)
                {
                    // A transport error or a missing body is reported with WWW's own error text.
                    if (www.error != null || www.text == null)
                    {
                        _request.error = www.error;
                        UnityHttpHelper.InStance().RaiseRequestError(_request);
                        yield return null;
                    }
                    else
                    {
                        string decode = Base64Util.Decode(www.text);
                        Debug.Log("[HTTP_RESPONSE::]" + decode);
                        // If the body decodes to null, the request fails with "decodeerror".
                        if (decode == null)
                        {
                            _request.error = "decodeerror";
                            UnityHttpHelper.InStance().RaiseRequestError(_request);
                            yield return null;
                        }
                        else
                        {
                            // CRLF pairs are removed before parsing. JObject.Parse throws on text
                            // that is not a JSON object, and nothing here catches it, so in that
                            // case neither callback runs.
                            string format = decode.Replace("\r\n", string.Empty);
                            _request.response = JObject.Parse(format);
                            UnityHttpHelper.InStance().OnNetRecvEvent(_request);
                        }
                    }
                }
                else
                {
                    _request.error = "timeout";
                    UnityHttpHelper.InStance().RaiseRequestError(_request);
                }
                // The WWW reference is dropped once the packet has been reported.
                www = null;
            }
        }
    }
}
