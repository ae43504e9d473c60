using NewsMobileApp.Core.ViewModels;

// The app and the device stand-ins are process-wide, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace NewsMobileApp.Core.Tests;

public class AppTests
{
    [Fact]
    public void TheShellCreatesEachTabsPageBoundToItsViewModel()
    {
        var phone = new Phone.Phone();
        var tabs = phone.Shell.CurrentItem.Items;
        Assert.Equal(["News", "Live Score", "TV", "Info"], tabs.Select(tab => tab.Title));

        var viewModels = new List<object>();
        foreach (var tab in tabs)
        {
            phone.Run(() => phone.Shell.CurrentItem.CurrentItem = tab);
            viewModels.Add(phone.Page.BindingContext);
        }
        Assert.Collection(viewModels,
            viewModel => Assert.IsType<NewsListViewModel>(viewModel),
            viewModel => Assert.IsType<LiveScoreViewModel>(viewModel),
            viewModel => Assert.IsType<TVViewModel>(viewModel),
            viewModel => Assert.IsType<InfoViewModel>(viewModel));
    }
}
