// Stand-in for the news service: answers the four calls of the app's news client from a JSON
// data file of articles (news.json beside this file, or --data FILE), and refuses a request
// whose ApiKey is not the one in the app's settings.
using System.Text.Json;

NewsServer.Create(args).Run();

public static class NewsServer
{
    public static WebApplication Create(string[] args)
    {
        var builder = WebApplication.CreateBuilder(args);
        builder.Configuration.AddJsonFile(Path.Combine(AppContext.BaseDirectory, "app.settings.json"));
        var articles = JsonSerializer.Deserialize<List<Article>>(
            File.ReadAllText(builder.Configuration["data"] ?? Path.Combine(AppContext.BaseDirectory, "news.json")), JsonSerializerOptions.Web)!;
        var apiKey = builder.Configuration["NewsApiKey"];

        var app = builder.Build();
        app.Use(async (context, next) =>
        {
            if (context.Request.Query["ApiKey"] != apiKey)
            {
                context.Response.StatusCode = StatusCodes.Status401Unauthorized;
                return;
            }
            await next(context);
        });
        app.MapGet("/api/News/GetNewsByChannelV2", (string channel, int? items) =>
            articles.Where(article => article.Channel == channel).Take(items ?? 50));
        app.MapGet("/api/News/GetNewsByChannelV1", (string channel, int? pageIndex, int? pageSize) =>
            articles.Where(article => article.Channel == channel).Skip((int)Math.Min(int.MaxValue, (long)(pageIndex ?? 0) * (pageSize ?? int.MaxValue))).Take(pageSize ?? int.MaxValue));
        app.MapGet("/api/News/GetRSSFeedV1", (string creator) =>
            articles.Where(article => article.Creator == creator));
        app.MapGet("/api/News/GetDratatorNewsRssFeedV1", (string channel, int? livescore) =>
            articles.Where(article => article.Channel == channel && (livescore == null || article.LivescoreId == livescore)));
        return app;
    }
}

public record Article(string Channel, string Creator, int? LivescoreId, string PreTitle, string Title, string SubTitle, string LongBody,
    string? ImageUrl, int AttachmentWidth, int AttachmentHeight, string? VideoUrl, string? ThumbnailImageUrl, int ThumbnailImageWidth, int ThumbnailImageHeight);
