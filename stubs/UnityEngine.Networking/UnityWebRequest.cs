// Stand-in for Unity's UnityEngine.Networking web requests, written for this project: there is no network, so
// every request fails at once with a network error and nothing is downloaded.
using System;

namespace UnityEngine.Networking
{
    public class UnityWebRequest : IDisposable
    {
        public UnityWebRequest(string url)
        {
            this.url = url;
        }

        public string url { get; set; }
        public bool isDone { get; private set; }
        public bool isNetworkError { get; private set; }
        public bool isHttpError => false;
        public string error { get; private set; }
        /// <summary>Fails the request immediately; the returned operation is already done.</summary>
        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            isDone = true;
            isNetworkError = true;
            error = "network unavailable";
            return new UnityWebRequestAsyncOperation(this);
        }

        public void Dispose() { }
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        internal UnityWebRequestAsyncOperation(UnityWebRequest request)
        {
            webRequest = request;
        }

        public UnityWebRequest webRequest { get; }
    }

    public static class UnityWebRequestAssetBundle
    {
        public static UnityWebRequest GetAssetBundle(string uri) => new UnityWebRequest(uri);
        public static UnityWebRequest GetAssetBundle(string uri, uint crc) => new UnityWebRequest(uri);
        public static UnityWebRequest GetAssetBundle(string uri, uint version, uint crc) => new UnityWebRequest(uri);
    }

    public static class DownloadHandlerAssetBundle
    {
        /// <summary>Nothing is ever downloaded, so there is never a bundle to return.</summary>
        public static AssetBundle GetContent(UnityWebRequest www) => null;
    }
}
