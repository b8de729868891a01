/*
 * Extension helpers layered on HTTPClient.Request and HTTPClient.Upload. They fetch a URL and turn
 * the body into bytes, a saved file, a parsed index or a JSON object, or they send text, JSON or
 * file bytes as a PUT body. Each fetch helper passes on the request's exception and wraps an
 * unsuccessful status in a NetworkException that carries the status code.
 */
using NorleRo.Classes;
using NorleRo.CleanUp;
using NorleRo.FileSystem;
using NorleRo.Generics;
using NorleRo.Logging;

namespace DallaDex.DevOps.Network;
public static class HTTPClientExtensions
{

    /// <summary>
    /// Reads the whole body synchronously into one string.
    /// </summary>
    public static string ReadContent(this HttpResponseMessage self)
    {
        using var s = self.Content.ReadAsStream();
        using var r = new StreamReader(s);
        return r.ReadToEnd();
    }
    public static async Task<Failable<ByteArray>> DownloadContent(this HTTPClient self, string url)
    {
        var fileR = await self.Request(url);
        if (fileR.Failed)
            return fileR.Exception!;
        if (!fileR.Value.IsSuccessStatusCode)
            return new NetworkException("Error fetching package " + url, fileR.Value.StatusCode);

        return (ByteArray)await fileR.Value.Content.ReadAsByteArrayAsync();
    }

    /// <summary>
    /// Writes to savePath only after the download succeeded; on failure nothing is written.
    /// </summary>
    public static async Task<Failable> DownloadContent(this HTTPClient self, string url, FilePath savePath)
    {
        var fileR = await self.DownloadContent(url);
        if (fileR.Failed)
            return fileR.Exception!;
        savePath.WriteBinFile(fileR);
        return true;
    }

    public static async Task<Failable<TIndex>> RequestIndexFile<TIndex>(this HTTPClient self, string url)
        where TIndex : IndexFile, new()
    {
        var fileR = await self.Request(url);
        if (fileR.Failed)
            return fileR.Exception!;
        if (!fileR.Value.IsSuccessStatusCode)
            return new NetworkException("Error fetching package " + url, fileR.Value.StatusCode);

        // Parsing goes through IndexFile.Read, which yields an empty TIndex when the text is not a
        // valid index.
        return IndexFile.Read<TIndex>(await fileR.Value.Content.ReadAsStringAsync());
    }

    public static async Task<Failable<TJSON?>> RequestJSON<TJSON>(this HTTPClient self, string url)
    {
        var fileR = await self.Request(url);
        if (fileR.Failed)
            return fileR.Exception!;
        if (!fileR.Value.IsSuccessStatusCode)
            return new NetworkException("Error fetching package " + url, fileR.Value.StatusCode);

        // The result may be null, as the nullable TJSON return type allows.
        return JsonFile.Serializer.Deserialize<TJSON>(await fileR.Value.Content.ReadAsStringAsync());
    }

    public static Task<Failable> UploadJSON(this HTTPClient self, string url, object jsonObject)
    {
        // Serializes by the object's runtime type, so members of derived classes are included.
        var rawJson = JsonFile.Serializer.Serialize(jsonObject, jsonObject.GetType());
        return self.UploadText(url, rawJson);
    }

    public static async Task<Failable> UploadText(this HTTPClient self, string url, string text)
    {
        var content = new StringContent(text);
        return await self.Upload(url, content);
    }

    public static async Task<Failable> UploadFile(this HTTPClient self, string url, FilePath path)
    {
        // Reads the entire file into memory before uploading.
        var content = new ByteArrayContent(path.ReadBytes());
        return await self.Upload(url, content);
    }
}
