using Newtonsoft.Json;

namespace NewsMobileApp.Core;

/// <summary>
/// The app's settings, read once at start from appsettings.json, which ships inside the app.
/// </summary>
public class AppDataContext
{
    public string NewsApiBaseUrl { get; set; }
    public string NewsApiKey { get; set; }
    public Company Company { get; set; }

    public static AppDataContext Load()
    {
        using var reader = new StreamReader(typeof(AppDataContext).Assembly.GetManifestResourceStream("NewsMobileApp.Core.appsettings.json")!);
        return JsonConvert.DeserializeObject<AppDataContext>(reader.ReadToEnd())!;
    }
}

public class Company
{
    public string Name { get; set; }
    /// <summary>
    /// The news service's channel whose articles the news list shows.
    /// </summary>
    public string WebChannel { get; set; }
    public string LiveStreamUrl { get; set; }
    public bool IsR55News { get; set; }
    public bool IsDratatorTV { get; set; }
    /// <summary>
    /// The info page's lines: five for IsDratatorTV, three for IsR55News.
    /// </summary>
    public string[] Infos { get; set; }
    public string WebSiteInfo { get; set; }
    public string EMailAddress { get; set; }
    public string WebSiteUrl { get; set; }
    public string NewsLetterUrl { get; set; }
    public string TwitterUrl { get; set; }
    public string YouTubeUrl { get; set; }
    public string InstagramUrl { get; set; }
    public string FacebookUrl { get; set; }
}
