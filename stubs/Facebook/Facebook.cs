// Stand-in for the Facebook C# SDK: nothing is sent; each post is kept in FacebookApp.Posted, where a run can read it, and the callback is called.
using System;
using System.Collections.Generic;

namespace Facebook
{
    public delegate void FacebookAsyncCallback(FacebookAsyncResult asyncResult);

    public class FacebookAsyncResult
    {
        public FacebookAsyncResult(Exception error)
        {
            Error = error;
        }

        public Exception Error { get; private set; }
    }

    public class FacebookMediaObject
    {
        private byte[] _value;

        public string FileName { get; set; }

        public string ContentType { get; set; }

        public void SetValue(byte[] value)
        {
            _value = value;
        }

        public byte[] GetValue()
        {
            return _value;
        }
    }

    public class FacebookApp
    {
        public static readonly List<KeyValuePair<string, IDictionary<string, object>>> Posted = new List<KeyValuePair<string, IDictionary<string, object>>>();

        public void PostAsync(string path, IDictionary<string, object> parameters, FacebookAsyncCallback callback, object userState)
        {
            lock (Posted)
            {
                Posted.Add(new KeyValuePair<string, IDictionary<string, object>>(path, parameters));
            }
            // The callback runs at once on the calling thread, before PostAsync returns, whereas
            // the SDK calls it later, when the request completes.
            if (callback != null)
                callback(new FacebookAsyncResult(null));
        }
    }

    public class FacebookOAuthResult
    {
        public string AccessToken { get; private set; }

        public bool IsSuccess
        {
            get { return !string.IsNullOrEmpty(AccessToken); }
        }

        public static bool TryParse(Uri uri, out FacebookOAuthResult result)
        {
            result = null;
            int index = uri.OriginalString.IndexOf("access_token=", StringComparison.Ordinal);
            if (index < 0)
                return false;
            string token = uri.OriginalString.Substring(index + "access_token=".Length).Split('&')[0];
            result = new FacebookOAuthResult { AccessToken = Uri.UnescapeDataString(token) };
            return true;
        }
    }
}
