using CommunityToolkit.Mvvm.ComponentModel;
using System.Diagnostics.CodeAnalysis;

namespace NewsMobileApp.Core.ViewModels;

public partial class LiveScoreDetailViewModel : BaseViewModel
{
    [ObservableProperty]
    [NotNull]
    string _webSiteUrl;

    /// <summary>
    /// These are fixed at construction; only WebSiteUrl raises change notifications.
    /// </summary>
    public string Widgetkey { get; }
    public string League_id { get; }
    public string League_name { get; }
    public string LeagueLogo { get; }

    /// <summary>
    /// The live score view model is used only for the company name in the title; url becomes
    /// the page shown.
    /// </summary>
    public LiveScoreDetailViewModel(LiveScoreViewModel liveScoreViewModel, string url, string widgetkey, string league_id, string league_name, string leagueLogo)
	{
        Title = liveScoreViewModel.AppDataContext.Company.Name;
        WebSiteUrl = url;
        Widgetkey = widgetkey;
        League_id = league_id;
        League_name = league_name;
        LeagueLogo = leagueLogo;
    }
}
