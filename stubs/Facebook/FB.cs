// Stand-in for the Facebook SDK for Unity (not the SDK itself): prints what the game sends; a link share
// answers its callback with a result that is neither cancelled nor failed.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Facebook.Unity
{
    public delegate void FacebookDelegate<T>(T result);

    public interface IShareResult
    {
        bool Cancelled { get; }
        string Error { get; }
    }

    public static class FB
    {
        class ShareResult : IShareResult
        {
            public bool Cancelled { get { return false; } }
            public string Error { get { return null; } }
        }

        public static void Init(string appId) { Debug.Log("FB.Init " + appId); }

        public static void LogAppEvent(string logEvent, float? valueToSum = null, Dictionary<string, object> parameters = null)
        {
            Debug.Log("FB.LogAppEvent " + logEvent + (valueToSum == null ? "" : " " + valueToSum)
                + (parameters == null ? "" : " {" + string.Join(", ", parameters.Select(p => p.Key + "=" + p.Value)) + "}"));
        }

        public static void ShareLink(Uri contentURL, string contentTitle = "", string contentDescription = "", Uri photoURL = null,
            FacebookDelegate<IShareResult> callback = null)
        {
            Debug.Log("FB.ShareLink " + contentURL + " \"" + contentTitle + "\"");
            callback?.Invoke(new ShareResult());
        }
    }
}
