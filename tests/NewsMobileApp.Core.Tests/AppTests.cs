using Microsoft.AspNetCore.Builder;
using NewsMobileApp.Core.ViewModels;

namespace NewsMobileApp.Core.Tests;

/// <summary>
/// The news service stand-in on the address of the app's settings, for every test. The app and
/// the device stand-ins are process-wide, so the tests share one collection and run one at a time.
/// </summary>
[CollectionDefinition(nameof(NewsServerCollection))]
public class NewsServerCollection : ICollectionFixture<NewsServerFixture>;

public sealed class NewsServerFixture : IDisposable
{
    readonly WebApplication _server = NewsServer.Create(["--urls", "http://127.0.0.1:5080", "--Logging:LogLevel:Default=Warning"]);

    public NewsServerFixture() => _server.StartAsync().GetAwaiter().GetResult();

    public void Dispose() => _server.StopAsync().GetAwaiter().GetResult();
}

[Collection(nameof(NewsServerCollection))]
public class AppTests
{
    [Fact]
    public void TheShellCreatesEachTabsPageBoundToItsViewModel()
    {
        var phone = new Phone.Phone();
        var tabs = phone.Shell.CurrentItem.Items;
        Assert.Equal(["News", "Live Score", "TV", "Info"], tabs.Select(tab => tab.Title));

        var viewModels = new List<object>();
        foreach (var tab in tabs)
        {
            phone.Run(() => phone.Shell.CurrentItem.CurrentItem = tab);
            viewModels.Add(phone.Page.BindingContext);
        }
        Assert.Collection(viewModels,
            viewModel => Assert.IsType<NewsListViewModel>(viewModel),
            viewModel => Assert.IsType<LiveScoreViewModel>(viewModel),
            viewModel => Assert.IsType<TVViewModel>(viewModel),
            viewModel => Assert.IsType<InfoViewModel>(viewModel));
    }
}
