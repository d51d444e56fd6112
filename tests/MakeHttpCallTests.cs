/*
 * Runs the app in memory with CalloutUrls set by the test and checks the /makehttpcall reply. One
 * test serves two documents from a local stub app and expects them in URL order; the other calls
 * port 1 and expects a 500 problem.
 */
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Mvc.Testing;
using Xunit;

public class MakeHttpCallTests
{
    static Task<HttpResponseMessage> MakeHttpCall(params string[] urls) =>
        new WebApplicationFactory<Program>().WithWebHostBuilder(host =>
        {
            // Indexed keys such as CalloutUrls:0 and CalloutUrls:1 form an array section in
            // configuration.
            for (var i = 0; i < urls.Length; i++) host.UseSetting($"CalloutUrls:{i}", urls[i]);
        }).CreateClient().GetAsync("/makehttpcall");

    [Fact]
    public async Task AnswersBothDocumentsInUrlOrder()
    {
        // Port 0 lets the system choose a free port, and stub.Urls reports the bound address once
        // StartAsync finishes.
        await using var stub = WebApplication.Create(["--urls", "http://127.0.0.1:0"]);
        stub.MapGet("/1", () => new { id = 1 });
        stub.MapGet("/2", () => new[] { 2 });
        await stub.StartAsync();
        var url = stub.Urls.First();

        var response = await MakeHttpCall(url + "/1", url + "/2");

        Assert.Equal("""{"message":"HTTP requests completed.","data":[{"id":1},[2]]}""",
            await response.Content.ReadAsStringAsync());
    }

    [Fact]
    public async Task FailedCallGivesProblem()
    {
        var response = await MakeHttpCall("http://127.0.0.1:1");

        Assert.Equal(500, (int)response.StatusCode);
        Assert.Contains("\"detail\":\"Error occurred: ", await response.Content.ReadAsStringAsync());
    }
}
