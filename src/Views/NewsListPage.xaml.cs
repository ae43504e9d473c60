/*
 * Binds the news list page to its view model and starts the first refresh. After each load, every
 * thumbnail is given a fixed width, and tapping an item opens NewsPage with that item.
 */
using NewsMobileApp.Core.ViewModels;

namespace NewsMobileApp.Core.Views;

public partial class NewsListPage : ContentPage
{
    private readonly NewsListViewModel _newsListViewModel;

    public NewsListPage(NewsListViewModel newsListViewModel)
    {
        InitializeComponent();
        _newsListViewModel = newsListViewModel;
        BindingContext = _newsListViewModel;
       
        // Subscribing before the first refresh makes sure that load's completion is not missed.
        _newsListViewModel.NewsLoaded += _newsListViewModel_NewsLoaded;

        // The first load; LoadPartial clears IsBusy when it ends.
        _newsListViewModel.IsBusy = true;
        _newsListViewModel.RefreshCommand.Execute(null);
    }

    private async void NewsCollectionView_Tap(object sender, DevExpress.Maui.CollectionView.CollectionViewGestureEventArgs e)
    {
        if (e.Item is not NewsViewModel newsViewModel) return;

        // NewsPage receives the tapped item under the key "NewsViewModel".
        await Shell.Current.GoToAsync(nameof(NewsPage), new Dictionary<string, object>
        {
            ["NewsViewModel"] = newsViewModel
        });
    }

    private async void _newsListViewModel_NewsLoaded(object sender, EventArgs e)
    {
        // Runs the resizing on the UI thread, whichever thread raised NewsLoaded.
        await MainThread.InvokeOnMainThreadAsync(() =>
        {
            foreach(var item in _newsListViewModel.NewsList)
            {
                item.ThumbnailImageWidthRequest = 180;
                // Keeps the aspect ratio: a 1200 by 600 original gives 180 / 2 = 90.
                item.ThumbnailImageHeightRequest = item.ThumbnailImageWidthRequest / (item.ThumbnailImageOriginalWidth / item.ThumbnailImageOriginalHeight);
            }
        });
    }
}
