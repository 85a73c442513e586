// Stand-in for Unity's web requests: a real HTTP GET, made when sent; a failure leaves responseCode
// 0. UNITY_WEB_HOST (e.g. http://127.0.0.1:8080) replaces the scheme and host of every address.
namespace UnityEngine.Networking;

public class UnityWebRequest : IDisposable
{
    HttpRequestMessage _request;
    public int timeout;
    public long responseCode;
    public DownloadHandler downloadHandler = new();

    public static UnityWebRequest Get(string uri)
    {
        var local = Environment.GetEnvironmentVariable("UNITY_WEB_HOST");
        if (local != null) uri = local.TrimEnd('/') + new Uri(uri).PathAndQuery;
        return new UnityWebRequest { _request = new(HttpMethod.Get, uri) };
    }

    public void SetRequestHeader(string name, string value) => _request.Headers.Add(name, value);

    public AsyncOperation SendWebRequest()
    {
        using var client = new HttpClient { Timeout = TimeSpan.FromSeconds(timeout) };
        try
        {
            var response = client.Send(_request);
            responseCode = (long)response.StatusCode;
            downloadHandler.text = response.Content.ReadAsStringAsync().Result;
        }
        catch (Exception e) when (e is HttpRequestException or TaskCanceledException) { }
        return new();
    }

    public void Dispose() => _request.Dispose();
}

public class DownloadHandler { public string text; }
