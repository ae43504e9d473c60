/*
 * Copies the shared app data's company details into bindable properties for an information screen,
 * once, in the constructor. Text lines, flags and labels become observable properties, so the view
 * refreshes when they change. Link addresses are plain public fields that are read when needed.
 * Nothing is reloaded afterwards, so later changes to the company data do not reach this view
 * model.
 */
using CommunityToolkit.Mvvm.ComponentModel;

using System.Diagnostics.CodeAnalysis;

namespace NewsMobileApp.Core.ViewModels;

public partial class InfoViewModel : BaseViewModel
{
    private readonly AppDataContext _appDataContext;

    [ObservableProperty]
    [NotNull]
    string? _info1;

    [ObservableProperty]
    [NotNull]
    string? _info2;

    [ObservableProperty]
    [NotNull]
    string? _info3;

    [ObservableProperty]
    [NotNull]
    string? _info4;

    [ObservableProperty]
    [NotNull]
    string? _info5;

    [ObservableProperty]
    [NotNull]
    string? _webSiteInfo;

    [ObservableProperty]
    [NotNull]
    string? _emailInfo;

    [ObservableProperty]
    [NotNull]
    bool _isR55News;

    [ObservableProperty]
    [NotNull]
    bool _isDratatorTV;

    /// <summary>
    /// These are plain fields rather than observable properties, so assigning them after
    /// construction raises no change notification.
    /// </summary>
    public string? WebSiteUrl;
    public string? EmailAddress;

    public string? NewsLetterUrl;
    public string? TwitterUrl;
    public string? YouTubeUrl;
    public string? InstagramUrl;
    public string? FacebookUrl;

    public InfoViewModel(AppDataContext appDataContext)
	{
        _appDataContext = appDataContext;
        Title = _appDataContext.Company.Name;
        IsR55News = _appDataContext.Company.IsR55News;
        IsDratatorTV = _appDataContext.Company.IsDratatorTV;

        // Up to five Infos entries fill Info1 to Info5 in order. For example, a three-entry array
        // sets Info1 to Info3 and leaves Info4 and Info5 null, and any entries past the fifth are
        // ignored.
        if (_appDataContext.Company.Infos.Length > 0)
            Info1 = _appDataContext.Company.Infos[0];
        if (_appDataContext.Company.Infos.Length > 1)
            Info2 = _appDataContext.Company.Infos[1];
        if (_appDataContext.Company.Infos.Length > 2)
            Info3 = _appDataContext.Company.Infos[2];
        if (_appDataContext.Company.Infos.Length > 3)
            Info4 = _appDataContext.Company.Infos[3];
        if (_appDataContext.Company.Infos.Length > 4)
            Info5 = _appDataContext.Company.Infos[4];

        // The display text is a fixed label, a line break, then the value; EmailInfo shows the
        // same address that is also stored in EmailAddress.
        WebSiteInfo = "consulta ilsito" + Environment.NewLine + _appDataContext.Company.WebSiteInfo;
        EmailInfo = "scrivica a" + Environment.NewLine + _appDataContext.Company.EMailAddress;

        WebSiteUrl = _appDataContext.Company.WebSiteUrl;
        EmailAddress = _appDataContext.Company.EMailAddress;

        NewsLetterUrl = _appDataContext.Company.NewsLetterUrl;
        TwitterUrl = _appDataContext.Company.TwitterUrl;
        YouTubeUrl = _appDataContext.Company.YouTubeUrl;
        InstagramUrl = _appDataContext.Company.InstagramUrl;
        FacebookUrl = _appDataContext.Company.FacebookUrl;
    }
}
