/*
 * Loads articles for one web channel into an observable list of per-article view models. Refresh
 * clears the list and loads from scratch. Load more reuses the same partial load, which only
 * requests data while the shown count is below both the last known total and a cap of 50. Every
 * partial load, including skipped or failed ones, ends by re-checking the load-more command,
 * raising NewsLoaded and setting IsBusy to false.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using ScommesseService.AutoRest.News;
using ScommesseService.AutoRest.News.Models;
using System.Collections;
using System.Collections.ObjectModel;

namespace NewsMobileApp.Core.ViewModels;

public partial class NewsListViewModel : BaseViewModel
{
    /// <summary>
    /// The constructor leaves this unset, so callers assign it before a load runs.
    /// </summary>
    public string WebChannel { get; set; }
    public event EventHandler NewsLoaded;
    public RelayCommand RefreshCommand { get; set; }
    public RelayCommand LoadMoreCommand { get; set; }

    private readonly INewsAPI _newsAPI;
    /// <summary>
    /// Starts unbounded so the first load is allowed; set to the count of items shown after the
    /// last non-empty response, or to 0 after a failure.
    /// </summary>
    private int _totalNews = int.MaxValue;
    /// <summary>
    /// Serves both as the item count requested per call and as the list size at which loading more
    /// stops.
    /// </summary>
    private const int _maximumNews = 50;

    [ObservableProperty]
    private ObservableCollection<NewsViewModel> _newsList = new ObservableCollection<NewsViewModel>();

    public AppDataContext AppDataContext { get; }

    public NewsListViewModel(AppDataContext appDataContext, INewsAPI newsAPI)
    {
        AppDataContext = appDataContext;
        _newsAPI = newsAPI;
        Title = AppDataContext.Company.Name;
        // RelayCommand runs these async lambdas without awaiting them, so Execute returns before
        // loading finishes, and NewsLoaded signals completion.
        RefreshCommand = new RelayCommand(async () => await Load().ConfigureAwait(false));
        LoadMoreCommand = new RelayCommand(async () => await LoadMore().ConfigureAwait(false), IsLoadMoreEnabled);
    }

    /// <summary>
    /// Resets state the same way Load does but fetches nothing, and it does not re-check the
    /// load-more command.
    /// </summary>
    public void Reload()
    {
        _totalNews = int.MaxValue;
        NewsList.Clear();
    }

    private async Task Load()
    {
        // Resetting the total reopens the guard in LoadPartial after a failure has set it to 0.
        _totalNews = int.MaxValue;
        NewsList.Clear();
        await LoadPartial().ConfigureAwait(false);
    }

    private async Task LoadMore()
    {
        await LoadPartial().ConfigureAwait(false);
    }

    private bool IsLoadMoreEnabled()
    {
        // Mirrors the guard in LoadPartial. For example, with 50 items shown the cap disables it
        // even while the total is still unbounded.
        return NewsList.Count < _totalNews && NewsList.Count < _maximumNews;
    }

    private async Task LoadPartial()
    {
        if (NewsList.Count < _totalNews && NewsList.Count < _maximumNews)
        {
            try
            {
                // The body arrives as object, and anything other than a list of V2 article
                // responses becomes null and takes the else branch.
                var items = await _newsAPI.News.GetNewsByChannelV2Async(WebChannel, _maximumNews) as IList<ArticleListResponseV2>;
                if (items != null)
                {
                    // An empty list changes nothing, so the total keeps its value and, after a
                    // reset, load more stays enabled.
                    if (items.Count > 0)
                    {
                        foreach (var item in items)
                        {
                            // Errors are caught per article, so one with a null or malformed image
                            // URL is skipped while the rest still load.
                            try
                            {
                                var youTubeUrl = string.Empty;
                                if (!string.IsNullOrEmpty(item.VideoUrl))
                                {
                                    string youTubeVideoId = "";
                                    var videoUrl = new Uri(item.VideoUrl);
                                    if (!string.IsNullOrEmpty(videoUrl.Query))
                                    {
                                        // For example, the query ?v=abc&t=5 splits into v=abc and
                                        // t=5 and gives the ID abc. With no v key the ID stays
                                        // empty, and a bare v without '=' throws and drops the
                                        // article.
                                        var queryStringParameters = videoUrl.Query.Substring(1).Split('&');
                                        foreach (var queryStringValues in queryStringParameters)
                                        {
                                            var keyValue = queryStringValues.Split('=');
                                            if (keyValue[0] == "v")
                                                youTubeVideoId = keyValue[1];
                                        }
                                    }
                                    youTubeUrl = $"https://www.youtube.com/embed/{youTubeVideoId}?autoplay=1&wmode=transparent&rel=0&feature=oembed";
                                }
                                var newsEntry = new NewsViewModel()
                                {
                                    Title = AppDataContext.Company.Name,
                                    ArticleTitle = item.Title,
                                    LongBody = item.LongBody,
                                    PreTitle = item.PreTitle,
                                    SubTitle = item.SubTitle,
                                    Image = ImageSource.FromUri(new Uri(item.ImageUrl.Replace("http://", "https://"))),
                                    VideoUrl = youTubeUrl,
                                    AttachmentOriginalWidth = item.AttachmentWidth,
                                    AttachmentOriginalHeight = item.AttachmentHeight,
                                    ThumbnailImage = ImageSource.FromUri(new Uri(item.ThumbnailImageUrl.Replace("http://", "https://"))),
                                    ThumbnailImageOriginalWidth = item.ThumbnailImageWidth,
                                    ThumbnailImageOriginalHeight = item.ThumbnailImageHeight
                                };
                                NewsList.Add(newsEntry);
                            }
                            catch
                            { }
                        }
                        // Counts the items shown, not those sent, so skipped items don't leave
                        // LoadMore enabled.
                        _totalNews = NewsList.Count;
                    }
                }
                else
                {
                    // A null or non-list result sets the total to 0 and empties the list, which
                    // disables load more until Load or Reload resets it.
                    _totalNews = 0;
                    NewsList.Clear();
                }
            }
            catch
            {
                // Request failures get the same treatment, while per-article errors are caught
                // inside the loop.
                _totalNews = 0;
                NewsList.Clear();
            }
        }
        // This runs even when the guard skipped the request, so the command re-reads the current
        // count and total.
        LoadMoreCommand.NotifyCanExecuteChanged();
        NewsLoaded?.Invoke(this, EventArgs.Empty);
        IsBusy = false;
    }
}
