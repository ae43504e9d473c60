using NewsMobileApp.Core.ViewModels;
using Newtonsoft.Json;

namespace NewsMobileApp.Core.Views;

public partial class LiveScoreDetailPage
{
    private readonly LiveScoreDetailViewModel _liveScoreDetailViewModel;
    /// <summary>
    /// Set to false on the first Navigated event so the seeding below runs only once. Assigning
    /// Source afterwards fires Navigated again, and without this flag that would repeat the script
    /// and reload in a loop.
    /// </summary>
    private bool _isFirstLoad = true;

    public LiveScoreDetailPage(LiveScoreDetailViewModel liveScoreDetailViewModel)
    {
        InitializeComponent();
        _liveScoreDetailViewModel = liveScoreDetailViewModel;

        BindingContext = _liveScoreDetailViewModel;
    }

    private async void webView_Navigated(object sender, WebNavigatedEventArgs e)
    {
        if (!_isFirstLoad) return;
        _isFirstLoad = false;
        // JsonConvert turns each value into a quoted, escaped JavaScript literal, so names with
        // quotes still give valid script. The values are written before Source changes, so the
        // page loaded next can read them from sessionStorage.
        await webView.EvaluateJavaScriptAsync($"sessionStorage.setItem('leagueInfoKey',{JsonConvert.SerializeObject(_liveScoreDetailViewModel.League_id)}); " +
                                              $"sessionStorage.setItem('leagueInfoName',{JsonConvert.SerializeObject(_liveScoreDetailViewModel.League_name)}); " +
                                              $"sessionStorage.setItem('leagueInfoLogo',{JsonConvert.SerializeObject(_liveScoreDetailViewModel.LeagueLogo)})");
        webView.Source = _liveScoreDetailViewModel.WebSiteUrl;
    }
}
