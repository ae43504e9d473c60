/*
 * Code-behind for an information page that binds to an injected view model, stretches a banner
 * image across the display width, and turns button taps into opened links or a new email whose
 * addresses come from the view model. The view model is kept in a field because every click
 * handler reads its properties.
 */
using NewsMobileApp.Core.ViewModels;

namespace NewsMobileApp.Core.Views;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class InfoPage : ContentPage
{
    private readonly InfoViewModel _infoViewModel;

    public InfoPage(InfoViewModel infoViewModel)
	{
		InitializeComponent();

        // Runs after InitializeComponent, which creates BannerImage. Display width is in pixels,
        // so dividing by density gives the device-independent units WidthRequest expects: 1080 px
        // at density 3 gives 360.
        BannerImage.WidthRequest = DeviceDisplay.Current.MainDisplayInfo.Width / DeviceDisplay.Current.MainDisplayInfo.Density;

        _infoViewModel = infoViewModel;
        BindingContext = _infoViewModel;

        // Recalculated on each page resize so the banner follows later changes in display width.
        SizeChanged += (sender, e) =>
        {
            BannerImage.WidthRequest = DeviceDisplay.Current.MainDisplayInfo.Width / DeviceDisplay.Current.MainDisplayInfo.Density;
        };

    }


	private async void WebSiteUrlButton_Clicked(object sender, EventArgs e)
	{
		await Launcher.Default.OpenAsync(_infoViewModel.WebSiteUrl);
	}

	private async void EmailAddressButton_Clicked(object sender, EventArgs e)
	{
		// Without compose support the tap does nothing, with no message shown.
		if (Email.Default.IsComposeSupported)
		{
			await Email.Default.ComposeAsync("Contatto da App", "", _infoViewModel.EmailAddress);
		}
	}

	private async void NewsLetterButton_Clicked(object sender, EventArgs e)
	{
		await Launcher.Default.OpenAsync(_infoViewModel.NewsLetterUrl);
	}

    private async void TwitterButton_Clicked(object sender, EventArgs e)
    {
        await Launcher.Default.OpenAsync(_infoViewModel.TwitterUrl);
    }

    private async void YouTubeButton_Clicked(object sender, EventArgs e)
    {
        await Launcher.Default.OpenAsync(_infoViewModel.YouTubeUrl);
    }

    private async void InstagramButton_Clicked(object sender, EventArgs e)
    {
        await Launcher.Default.OpenAsync(_infoViewModel.InstagramUrl);
    }

    private async void FacebookButton_Clicked(object sender, EventArgs e)
    {
        await Launcher.Default.OpenAsync(_infoViewModel.FacebookUrl);
    }

}
