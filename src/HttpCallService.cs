/*
 * Fetches every configured URL concurrently and returns the response bodies parsed as JSON, in URL
 * order.
 */
using System.Text.Json;

public class HttpCallService(IConfiguration configuration)
{
    private static readonly HttpClient client = new();

    public async Task<object> ExecuteAsyncHttpCallouts()
    {
        List<string> urls = configuration.GetSection("CalloutUrls").Get<List<string>>() ?? new()
        {
            "https://jsonplaceholder.typicode.com/posts/1",
            "https://dummyjson.com/comments"
        };

        // ToList starts all requests immediately, before any await.
        var tasks = urls.Select(url => GetJsonAsync(client, url)).ToList();

        // If any request fails, the await rethrows and nothing is returned.
        var results = await Task.WhenAll(tasks);

        return results.Select(r=>JsonElement.Parse(r)).ToArray();
    }

    private async Task<string> GetJsonAsync(HttpClient client, string url)
    {
        return await client.GetStringAsync(url); // Makes the HTTP request
    }
}
