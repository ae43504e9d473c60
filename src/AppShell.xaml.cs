using NewsMobileApp.Core.Views;

namespace NewsMobileApp.Core;

public partial class AppShell : Shell
{
    public AppShell()
    {
        InitializeComponent();
        // NewsListPage opens an article with GoToAsync(nameof(NewsPage)).
        Routing.RegisterRoute(nameof(NewsPage), typeof(NewsPage));
    }
}
