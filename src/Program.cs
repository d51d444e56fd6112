// Exposes one GET endpoint returning the callout results.
var builder = WebApplication.CreateBuilder(args);
builder.Services.AddScoped<HttpCallService>();

var app = builder.Build();

app.MapGet("/makehttpcall", async (HttpCallService service) => 
{
    try
    {
        var responses = await service.ExecuteAsyncHttpCallouts();

        return Results.Ok(new { Message = "HTTP requests completed.", Data = responses });
    }
    catch (Exception ex)
    {
        // Any failed request or parse becomes a problem response with the exception message.
        return Results.Problem($"Error occurred: {ex.Message}");
    }
});

app.Run();
