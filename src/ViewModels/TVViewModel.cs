/*
 * Exposes the company name as the page title and its live stream URL as an observable property,
 * both read from app data when the view model is constructed.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using ScommesseService.AutoRest.News;

namespace NewsMobileApp.Core.ViewModels;

public partial class TVViewModel : BaseViewModel
{
    readonly AppDataContext _appDataContext;

    [ObservableProperty]
    private string _liveStreamUrl;

    public TVViewModel(AppDataContext appDataContext)
    {
        _appDataContext = appDataContext;
        Title = _appDataContext.Company.Name;
        LiveStreamUrl = _appDataContext.Company.LiveStreamUrl;
    }
}
