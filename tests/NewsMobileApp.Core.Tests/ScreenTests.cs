using CommunityToolkit.Maui.Views;
using NewsMobileApp.Core.ViewModels;
using NewsMobileApp.Core.Views;
using Phone;

namespace NewsMobileApp.Core.Tests;

[Collection(nameof(NewsServerCollection))]
public class ScreenTests
{
    readonly Phone.Phone _phone = new();

    /// <summary>
    /// Single throws if no tab, or more than one, has the title.
    /// </summary>
    void SelectTab(string title) => _phone.Run(() => _phone.Shell.CurrentItem.CurrentItem = _phone.Shell.CurrentItem.Items.Single(tab => tab.Title == title));

    [Theory]
    [InlineData(true, 5)]
    [InlineData(false, 3)]
    public void TheInfoPageShowsTheLinesOfTheCompanysKindAndOpensItsWebsite(bool isDratatorTV, int lines)
    {
        var company = _phone.MauiApp.Services.GetRequiredService<AppDataContext>().Company;
        (company.IsDratatorTV, company.IsR55News) = (isDratatorTV, !isDratatorTV);
        SelectTab("Info");

        // Only one label with formatted text is visible at a time, and that one must be the label
        // for the company's kind.
        var infoLabel = Phone.Phone.Elements(_phone.Page).OfType<Label>().Single(label => label.FormattedText != null && label.IsVisible);
        Assert.Equal(company.Infos.Take(lines), infoLabel.FormattedText.Spans.Select(span => span.Text));

        var webSiteButton = Phone.Phone.Elements(_phone.Page).OfType<Button>().Single(button => button.Text == "Sito Web");
        // Clicked is called through IButton, since Button does not expose it as a public method.
        _phone.Run(((IButton)webSiteButton).Clicked);
        Assert.Equal([new Uri(company.WebSiteUrl)], _phone.Launcher.Opened);
    }

    [Fact]
    public void TheTVPagePlaysTheStreamWithTheScreenOnWhileShown()
    {
        SelectTab("TV");
        var player = Phone.Phone.Elements(_phone.Page).OfType<MediaElement>().Single();
        // Showing the tab starts the stream and keeps the screen on.
        Assert.Equal(("https://live.dratatortv.example/stream/index.m3u8", MediaElementState.Playing, true), (player.Source, player.CurrentState, _phone.Display.KeepScreenOn));

        SelectTab("News");
        // Leaving the tab stops the player and lets the screen turn off again.
        Assert.Equal((MediaElementState.Stopped, false), (player.CurrentState, _phone.Display.KeepScreenOn));
    }

    [Fact]
    public void ALinkInTheLiveScoreWidgetOpensTheDetailPageWhichStoresTheLeagueAndReloadsOnce()
    {
        const string league = "https://www.sportstv.example/livescore/league/7";
        SelectTab("Live Score");
        var widget = (WebViewRenderer)Phone.Phone.Elements(_phone.Page).OfType<WebView>().Single().Handler!;
        _phone.Run(() =>
        {
            // Seeds the widget's session storage before the link is followed, so the detail page
            // can read these values.
            foreach (var (key, value) in new[] { ("Widgetkey", "w1"), ("leagueInfoKey", "7"), ("leagueInfoName", "Serie 'A'"), ("leagueInfoLogo", "https://img.example/a.png") })
                widget.SessionStorage.SetItem(key, value);
            widget.FollowLink(league);
        });
        // Following the link loads nothing new in the widget, so it still shows only its own index
        // page.
        Assert.Equal(["https://www.sportstv.example/livescore/index.html"], widget.Loaded);

        var detailPage = Assert.IsType<LiveScoreDetailPage>(_phone.Page);
        var detail = (LiveScoreDetailViewModel)detailPage.BindingContext;
        Assert.Equal((league, "w1", "7", "Serie 'A'", "https://img.example/a.png"), (detail.WebSiteUrl, detail.Widgetkey, detail.League_id, detail.League_name, detail.LeagueLogo));
        var detailView = (WebViewRenderer)detailPage.FindByName<WebView>("webView").Handler!;
        // The three leagueInfo keys are passed on and Widgetkey is not, and the quoted name
        // arrives unchanged.
        Assert.Equal(new SortedDictionary<string, string> { ["leagueInfoKey"] = "7", ["leagueInfoName"] = "Serie 'A'", ["leagueInfoLogo"] = "https://img.example/a.png" }, detailView.SessionStorage.Items);
        // Two loads of the league address show the single reload.
        Assert.Equal([league, league], detailView.Loaded);
    }
}
