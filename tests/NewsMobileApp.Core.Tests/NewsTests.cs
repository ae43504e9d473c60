using DevExpress.Maui.CollectionView;
using Microsoft.Rest;
using NewsMobileApp.Core.Services;
using NewsMobileApp.Core.ViewModels;
using NewsMobileApp.Core.Views;
using ScommesseService.AutoRest.News;
using ScommesseService.AutoRest.News.Models;
using System.Net;

namespace NewsMobileApp.Core.Tests;

[Collection(nameof(NewsServerCollection))]
public class NewsTests
{
    const string Embed = "?autoplay=1&wmode=transparent&rel=0&feature=oembed";
    /// <summary>
    /// xUnit builds a new instance for each test, so each test starts on its own phone, with the
    /// news tab showing.
    /// </summary>
    readonly Phone.Phone _phone = new();

    /// <summary>
    /// Casts the binding context of whatever page is current, so it only works while the news list
    /// is the page on screen.
    /// </summary>
    NewsListViewModel ViewModel => (NewsListViewModel)_phone.Page.BindingContext;

    /// <summary>
    /// Single throws unless the page holds exactly one collection view.
    /// </summary>
    DXCollectionView List => Phone.Phone.Elements(_phone.Page).OfType<DXCollectionView>().Single();

    [Fact]
    public void TheNewsListShowsTheChannelsArticles()
    {
        var newsList = ViewModel.NewsList;

        // The article with no image address is skipped; the rest load.
        Assert.Equal(["Derby deciso nel recupero", "Gli highlights della giornata", "Rimonta in trasferta"], newsList.Select(news => news.ArticleTitle));
        Assert.Equal("Serie A" + Environment.NewLine + "Derby deciso nel recupero", newsList[0].CombinedPreTitleAndTitle);
        Assert.Equal("Un gol al 94' decide la sfida", newsList[0].SubTitle);
        // Width stays 180 while the height differs per article, so the thumbnail height is worked
        // out per item.
        Assert.Equal([(180.0, 90.0), (180.0, 135.0), (180.0, 180.0)], newsList.Select(news => (news.ThumbnailImageWidthRequest, news.ThumbnailImageHeightRequest)));
        Assert.Equal("https://img.dratatortv.example/highlights.jpg", ((UriImageSource)newsList[1].Image).Uri.ToString());
        // A watch address gives its v= id to the embed; a short address has none to give.
        Assert.Equal(["", "https://www.youtube.com/embed/Hg7kQ2mZpXo" + Embed, "https://www.youtube.com/embed/" + Embed], newsList.Select(news => news.VideoUrl));
        // Only the first article lacks a video address; the other two have one, even the one with
        // an empty id, and that hides their image.
        Assert.Equal([true, false, false], newsList.Select(news => news.IsImageVisible));
    }

    [Fact]
    public void TappingAnArticleOpensItsPageSizedToTheDisplay()
    {
        // 1080 / 2.75 ≈ 392.73 is the width the page is expected to size to.
        var width = 1080 / 2.75;
        var list = List;

        _phone.Run(() => list.TapItem(0));
        var image = Assert.IsType<NewsPage>(_phone.Page).FindByName<Image>("Image");
        Assert.Equal(width, image.WidthRequest, 6);
        // Keeps a 900:1600 ratio, ≈ 392.73 × 0.5625 ≈ 220.91.
        Assert.Equal(width * 900 / 1600, image.HeightRequest, 6);

        // Going back first puts the news list on screen again, so the second tap reaches the same
        // list.
        _phone.Run(() => _phone.Shell.SendBackButtonPressed());
        _phone.Run(() => list.TapItem(1));
        var video = _phone.Page.FindByName<WebView>("WebView");
        // A 16:9 video comes to the same ≈ 220.91 height.
        Assert.Equal(width * 9 / 16, video.HeightRequest, 6);
        Assert.Equal("https://www.youtube.com/embed/Hg7kQ2mZpXo" + Embed, ((Phone.WebViewRenderer)video.Handler!).Address);
    }

    [Fact]
    public void PullToRefreshReloadsOnTheMainThreadAndLoadMoreStopsAtTheListsCount()
    {
        // The first load skipped an article, which must not leave load-more fetching the same
        // articles again.
        _phone.Run(List.ReachEnd);
        // Reaching the end after the first load must add nothing, so the count stays at the three
        // loaded articles.
        Assert.Equal(3, ViewModel.NewsList.Count);

        var threads = new HashSet<int>();
        // Records the thread of every change, so a reload that touched the list from another
        // thread would add a second id.
        ViewModel.NewsList.CollectionChanged += (_, _) => threads.Add(Environment.CurrentManagedThreadId);
        ViewModel.WebChannel = "r55news";
        // The pull to refresh uses the new channel, which replaces the three articles with its
        // single one.
        _phone.Run(List.PullToRefresh);
        Assert.Equal(["Nuovo ponte inaugurato"], ViewModel.NewsList.Select(news => news.ArticleTitle));
        Assert.Equal([Environment.CurrentManagedThreadId], threads);

        _phone.Run(List.ReachEnd);
        Assert.Single(ViewModel.NewsList);
    }

    [Fact]
    public void AFailedCallEmptiesTheListAndStopsLoadMoreWhileAnEmptyAnswerDoesNot()
    {
        var credentials = (QueryStringApiKeyCredentials)_phone.MauiApp.Services.GetRequiredService<INewsAPI>().Credentials;
        var apiKey = credentials.ApiKey;
        // The failing key is set on the same client the view model calls, so the refresh below
        // fails.
        credentials.ApiKey = "wrong";
        _phone.Run(List.PullToRefresh);
        Assert.Empty(ViewModel.NewsList);
        // After a failure, load-more is switched off.
        Assert.False(ViewModel.LoadMoreCommand.CanExecute(null));

        credentials.ApiKey = apiKey;
        // The channel name gets a successful but empty answer, which must leave load-more on.
        ViewModel.WebChannel = "nessuno";
        _phone.Run(List.PullToRefresh);
        Assert.Empty(ViewModel.NewsList);
        Assert.True(ViewModel.LoadMoreCommand.CanExecute(null));
    }

    [Fact]
    public void AVideoHidesTheImageEvenWhenTheImageIsSetLast()
    {
        // The initializer sets VideoUrl before Image, so this checks that setting the image
        // afterwards does not show it again.
        var news = new NewsViewModel { VideoUrl = "https://www.youtube.com/embed/x", Image = ImageSource.FromUri(new Uri("https://img.example/a.jpg")) };
        Assert.Equal((false, true), (news.IsImageVisible, news.IsVideoVisible));
    }
}

[Collection(nameof(NewsServerCollection))]
public class NewsClientTests
{
    [Fact]
    public async Task EachCallOfTheClientReturnsWhatTheServiceHolds()
    {
        // Builds its own app rather than using a Phone, so it checks the client apart from any
        // page.
        var newsApi = MauiProgram.CreateMauiApp().Services.GetRequiredService<INewsAPI>();
        static IEnumerable<string> Titles(HttpOperationResponse<object> response) => ((IList<ArticleListResponseV2>)response.Body).Select(article => article.Title);

        Assert.Equal(["Derby deciso nel recupero", "Gli highlights della giornata"], Titles(await newsApi.News.GetNewsByChannelV2WithHttpMessagesAsync("dratatortv", 2)));
        Assert.Equal(["Notizia senza immagine"], Titles(await newsApi.News.GetNewsByChannelV1WithHttpMessagesAsync("dratatortv", 1, 3)));
        Assert.Equal(["Gli highlights della giornata", "Notizia senza immagine"], Titles(await newsApi.News.GetRSSFeedV1WithHttpMessagesAsync("sport")));
        Assert.Equal(["Rimonta in trasferta"], Titles(await newsApi.News.GetDratatorNewsRssFeedV1WithHttpMessagesAsync("dratatortv", 9)));
        // Called without its last argument, this endpoint returns four articles.
        Assert.Equal(4, Titles(await newsApi.News.GetDratatorNewsRssFeedV1WithHttpMessagesAsync("dratatortv")).Count());

        ((QueryStringApiKeyCredentials)newsApi.Credentials).ApiKey = "wrong";
        var refused = await Assert.ThrowsAsync<HttpOperationException>(() => newsApi.News.GetRSSFeedV1WithHttpMessagesAsync("sport"));
        // A wrong key makes the call throw, and the exception carries the 401 response.
        Assert.Equal(HttpStatusCode.Unauthorized, refused.Response.StatusCode);
    }
}
