using NewsMobileApp.Core.Services;
using NewsMobileApp.Core.ViewModels;
using NewsMobileApp.Core.Views;
using ScommesseService.AutoRest.News;
#if ANDROID
using NewsMobileApp.Core.Platforms.Android.Controls;
#endif

namespace NewsMobileApp.Core;

public static class MauiProgram
{
    public static MauiApp CreateMauiApp()
    {
        var builder = MauiApp.CreateBuilder();
        builder.UseMauiApp<App>();
#if ANDROID
        builder.ConfigureMauiHandlers(handlers => handlers.AddHandler<WebView, AndroidWebViewHandler>());
#endif

        var appDataContext = AppDataContext.Load();
        builder.Services.AddSingleton(appDataContext);
        builder.Services.AddSingleton<INewsAPI>(new NewsAPI(new Uri(appDataContext.NewsApiBaseUrl),
            new QueryStringApiKeyCredentials { ApiKey = appDataContext.NewsApiKey }));

        builder.Services.AddSingleton(services => new NewsListViewModel(appDataContext, services.GetRequiredService<INewsAPI>())
        {
            WebChannel = appDataContext.Company.WebChannel
        });
        builder.Services.AddSingleton<LiveScoreViewModel>();
        builder.Services.AddSingleton<TVViewModel>();
        builder.Services.AddSingleton<InfoViewModel>();

        builder.Services.AddSingleton<NewsListPage>();
        builder.Services.AddSingleton<LiveScorePage>();
        builder.Services.AddSingleton<TVPage>();
        builder.Services.AddSingleton<InfoPage>();
        builder.Services.AddTransient<NewsPage>();

        return builder.Build();
    }
}
