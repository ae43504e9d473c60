/*
 * Holds the shared app data for live score screens, titling them with the company name and
 * starting from a fixed livescore page address.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using System.Diagnostics.CodeAnalysis;

namespace NewsMobileApp.Core.ViewModels;

public partial class LiveScoreViewModel : BaseViewModel
{
    public AppDataContext AppDataContext { get; }

    [ObservableProperty]
    [NotNull]
    string _webSiteUrl;

    public LiveScoreViewModel(AppDataContext appDataContext)
	{
        AppDataContext = appDataContext;
        Title = AppDataContext.Company.Name;
        WebSiteUrl = "https://www.sportstv.example/livescore/index.html";
    }
}
