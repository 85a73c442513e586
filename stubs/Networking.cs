// Stand-in for Unity's web requests: a real GET, to UNITY_WEB_HOST (e.g. http://127.0.0.1:8080) if set.
namespace UnityEngine.Networking;

public class UnityWebRequest : IDisposable
{
    readonly HttpClient _client = new();
    string _uri;
    public int timeout;
    public long responseCode;
    public DownloadHandler downloadHandler = new();

    public static UnityWebRequest Get(string uri)
    {
        var local = Environment.GetEnvironmentVariable("UNITY_WEB_HOST");
        return new UnityWebRequest { _uri = local == null ? uri : local.TrimEnd('/') + new Uri(uri).PathAndQuery };
    }

    public void SetRequestHeader(string name, string value) => _client.DefaultRequestHeaders.Add(name, value);

    /// <summary>
    /// This blocks until the response arrives, unlike Unity, whose SendWebRequest returns at once
    /// and finishes over later frames.
    /// </summary>
    public AsyncOperation SendWebRequest()
    {
        _client.Timeout = TimeSpan.FromSeconds(timeout);
        try
        {
            var response = _client.GetAsync(_uri).Result;
            responseCode = (long)response.StatusCode;
            downloadHandler.text = response.Content.ReadAsStringAsync().Result;
        }
        catch (AggregateException) { }
        return new();
    }

    public void Dispose() => _client.Dispose();
}

public class DownloadHandler { public string text; }
