// Stand-in for Unity (UnityEngine.Networking): UnityWebRequest handed on to HttpClient; the request runs
// inside SendWebRequest, and on https the certificateHandler decides whether the server is trusted.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;

namespace UnityEngine.Networking
{
    public class UploadHandler
    {
        public byte[] data { get; protected set; }
    }

    public class UploadHandlerRaw : UploadHandler
    {
        public UploadHandlerRaw(byte[] data) { this.data = data; }
    }

    public class DownloadHandler
    {
        public byte[] data { get; internal set; }
    }

    public class DownloadHandlerBuffer : DownloadHandler { }

    public class CertificateHandler
    {
        // Gets the server certificate's raw bytes; returning false fails the request.
        protected internal virtual bool ValidateCertificate(byte[] certificateData) => false;
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation { }

    public class UnityWebRequest : IDisposable
    {
        public enum Result { InProgress, Success, ConnectionError, ProtocolError, DataProcessingError }

        readonly List<KeyValuePair<string, string>> headers = new List<KeyValuePair<string, string>>();

        public UnityWebRequest(string url, string method) { this.url = url; this.method = method; }

        public string url { get; set; }
        public string method { get; set; }
        public UploadHandler uploadHandler { get; set; }
        public DownloadHandler downloadHandler { get; set; }
        public CertificateHandler certificateHandler { get; set; }
        public Result result { get; private set; } = Result.InProgress;
        public long responseCode { get; private set; }

        public void SetRequestHeader(string name, string value) => headers.Add(new KeyValuePair<string, string>(name, value));

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            var handler = new HttpClientHandler();
            if (certificateHandler != null)
                handler.ServerCertificateCustomValidationCallback = (_, cert, _, _) => cert != null && certificateHandler.ValidateCertificate(cert.RawData);
            try
            {
                using var client = new HttpClient(handler);
                using var request = new HttpRequestMessage(new HttpMethod(method), url);
                if (uploadHandler?.data != null) request.Content = new ByteArrayContent(uploadHandler.data);
                foreach (var h in headers)
                    if (!request.Headers.TryAddWithoutValidation(h.Key, h.Value)) request.Content?.Headers.TryAddWithoutValidation(h.Key, h.Value);
                using HttpResponseMessage response = client.Send(request);
                var body = new MemoryStream();
                response.Content.ReadAsStream().CopyTo(body);
                responseCode = (long)response.StatusCode;
                if (downloadHandler != null) downloadHandler.data = body.ToArray();
                result = responseCode >= 400 ? Result.ProtocolError : Result.Success;
            }
            catch (Exception)
            {
                responseCode = 0;
                result = Result.ConnectionError;
            }
            return new UnityWebRequestAsyncOperation { isDone = true };
        }

        /// <summary>
        /// Dispose does nothing here; in Unity it releases the request and, by default, its upload
        /// and download handlers.
        /// </summary>
        public void Dispose() { }
    }
}
