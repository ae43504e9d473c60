// Stand-in for DevExpress.Maui.CollectionView (not served by the registry): the members the app
// uses, and the gestures a platform would deliver as methods for a host to call.
using System.Collections;
using System.Windows.Input;

namespace DevExpress.Maui.CollectionView;

public class CollectionViewGestureEventArgs : EventArgs
{
    public CollectionViewGestureEventArgs(object item) => Item = item;

    public object Item { get; }
}

public class DXCollectionView : View
{
    public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable), typeof(DXCollectionView));
    public static readonly BindableProperty LoadMoreCommandProperty = BindableProperty.Create(nameof(LoadMoreCommand), typeof(ICommand), typeof(DXCollectionView));
    public static readonly BindableProperty PullToRefreshCommandProperty = BindableProperty.Create(nameof(PullToRefreshCommand), typeof(ICommand), typeof(DXCollectionView));
    public static readonly BindableProperty IsRefreshingProperty = BindableProperty.Create(nameof(IsRefreshing), typeof(bool), typeof(DXCollectionView));

    public IEnumerable? ItemsSource { get => (IEnumerable?)GetValue(ItemsSourceProperty); set => SetValue(ItemsSourceProperty, value); }
    public ICommand? LoadMoreCommand { get => (ICommand?)GetValue(LoadMoreCommandProperty); set => SetValue(LoadMoreCommandProperty, value); }
    public ICommand? PullToRefreshCommand { get => (ICommand?)GetValue(PullToRefreshCommandProperty); set => SetValue(PullToRefreshCommandProperty, value); }
    public bool IsRefreshing { get => (bool)GetValue(IsRefreshingProperty); set => SetValue(IsRefreshingProperty, value); }

    public DataTemplate? ItemTemplate { get; set; }
    /// <summary>
    /// These are plain properties in this stub, so XAML bindings cannot set them; DevExpress
    /// exposes them as bindable properties.
    /// </summary>
    public bool IsLoadMoreEnabled { get; set; }
    public bool IsPullToRefreshEnabled { get; set; }
    public Color? IndicatorColor { get; set; }
    public double ItemSpacing { get; set; }

    public event EventHandler<CollectionViewGestureEventArgs>? Tap;

    public void PullToRefresh() => Run(IsPullToRefreshEnabled, PullToRefreshCommand);

    public void ReachEnd() => Run(IsLoadMoreEnabled, LoadMoreCommand);

    public void TapItem(int index) => Tap?.Invoke(this, new CollectionViewGestureEventArgs(ItemsSource!.Cast<object>().ElementAt(index)));

    static void Run(bool enabled, ICommand? command)
    {
        if (enabled && command != null && command.CanExecute(null))
            command.Execute(null);
    }
}
