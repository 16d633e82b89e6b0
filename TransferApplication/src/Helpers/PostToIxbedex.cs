using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Threading;

namespace TransferHelper
{
    /// <summary>
    /// Uploads one file to the transfer server as a multipart form (the file and the product
    /// version) and returns the server's answer text.
    /// </summary>
    public class PostToIxbedex
    {
        public string Post(string url, string fileName, string filePath, CancellationToken ct, string productVersion)
        {
            return Post(null, url, fileName, filePath, ct, productVersion);
        }

        public string Post(WebProxy proxy, string url, string fileName, string filePath, CancellationToken ct, string productVersion)
        {
            var handler = new HttpClientHandler { Proxy = proxy, UseProxy = proxy != null };
            using (var client = new HttpClient(handler))
            using (var file = new FileStream(filePath, FileMode.Open, FileAccess.Read))
            using (var form = new MultipartFormDataContent())
            {
                form.Add(new StreamContent(file), "file", fileName);
                form.Add(new StringContent(productVersion ?? string.Empty), "productVersion");
                HttpResponseMessage response = client.PostAsync(url, form, ct).Result;
                return response.Content.ReadAsStringAsync().Result;
            }
        }
    }
}
