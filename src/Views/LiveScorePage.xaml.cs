/*
 * Hosts the live-score web page and turns each link to any URL other than its own into a native
 * detail page. Before pushing that page, it reads the widget key and league values the web page
 * left in sessionStorage and passes them, with the target URL, into a new detail view model.
 */
using NewsMobileApp.Core.ViewModels;

namespace NewsMobileApp.Core.Views;

public partial class LiveScorePage
{
    private readonly LiveScoreViewModel _liveScoreViewModel;
    public LiveScorePage(LiveScoreViewModel liveScoreViewModel)
	{
        InitializeComponent();
        _liveScoreViewModel = liveScoreViewModel;

        BindingContext = _liveScoreViewModel;
    }

    private async void webView_Navigating(object sender, WebNavigatingEventArgs e)
    {
        // Plain string equality: a URL that differs only by query or trailing slash is still
        // intercepted.
        if (e.Url == _liveScoreViewModel.WebSiteUrl)
            return;

        // Cancelled before any await so the web view never loads the link itself.
        e.Cancel = true;

        string widgetkey = await webView.EvaluateJavaScriptAsync("sessionStorage.getItem('Widgetkey')");
        string league_id = await webView.EvaluateJavaScriptAsync("sessionStorage.getItem('leagueInfoKey')");
        string league_name = await webView.EvaluateJavaScriptAsync("sessionStorage.getItem('leagueInfoName')");
        string league_logo = await webView.EvaluateJavaScriptAsync("sessionStorage.getItem('leagueInfoLogo')");

        await Navigation.PushAsync(new LiveScoreDetailPage(
            new LiveScoreDetailViewModel(_liveScoreViewModel, e.Url, widgetkey, league_id, league_name, league_logo)));
    }
}
