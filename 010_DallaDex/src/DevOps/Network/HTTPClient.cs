/*
 * Wraps System.Net.Http.HttpClient for GET, DELETE and PUT calls that hand back Failable results.
 * Each call gets its client from createClient. Outside a session, a fresh client is made and
 * disposed after the call. Between StartSession and the disposal of its return value, one shared
 * client serves every call and stays open.
 */
using System.Net;
using System.Net.Http;
using NorleRo.Classes;
using NorleRo.CleanUp;
using NorleRo.FileSystem;
using NorleRo.Generics;
using NorleRo.Logging;

namespace DallaDex.DevOps.Network;
public class HTTPClient
{
    Optional<HttpClient> openedClient = null!;
    public string? Token { get; set; } = null!;
    bool isSession = false;


    /// <summary>
    /// Disposing the returned object ends the session and disposes the shared client, so later
    /// calls again create and dispose their own.
    /// </summary>
    public IDisposable StartSession()
    {
        openedClient = createClient();
        isSession = true;
        return Disposables.Do(() => {
            isSession = false;
            openedClient.Value.Dispose();
            openedClient.Clear();
        });
    }

    public async Task<Failable<HttpResponseMessage>> Request(string url)
    {
        var client = createClient();
        try {
            var response = await client.GetAsync(url);
            // Only 200 counts as success here, so other 2xx codes such as 204 also come back as a
            // NetworkException.
            if (response.StatusCode != HttpStatusCode.OK)
                return new NetworkException($"Status code error {response.StatusCode}", response.StatusCode);
            else return response;
        }
        catch (Exception e) {
            return e;
        }
        finally {
            if (!isSession) client.Dispose();
        }
    }

    public async Task<Failable> Delete(string url)
    {
        var client = createClient();
        var response = await client.DeleteAsync(url);
        if (!isSession) client.Dispose();
        if (response.IsSuccessStatusCode) return true;
        return new NetworkException($"Error {response.StatusCode}", response.StatusCode);
    }

    public async Task<Failable> Upload(string url, HttpContent content)
    {
        var client = createClient();
        try {
            var response = await client.PutAsync(url, content);
            if (response.IsSuccessStatusCode) return true;
            return new NetworkException($"Error {response.StatusCode}", response.StatusCode);
        }
        catch (Exception e) {
            return e;
        }
        finally {
            if (!isSession) client.Dispose();
        }
    }

    private HttpClient createClient()
    {
        // The bearer token is attached only when a client is created, so changing Token during a
        // session does not reach the shared client.
        if (isSession && openedClient.HasValue) return openedClient.Value;
        var result = new HttpClient();
        if (Token != null)
            result.DefaultRequestHeaders.Add("Authorization", "Bearer " + Token);
        return result;
    }

}

/// <summary>
/// Carries the HTTP status so callers can branch on it instead of parsing the message.
/// </summary>
public class NetworkException : Exception
{
    public NetworkException(string message, HttpStatusCode code) : base(message)
    {
        this.ErrorCode = code;
    }
    public HttpStatusCode ErrorCode { get; }
}
