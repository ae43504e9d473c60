/*
 * Fits a news page's image or video to the screen width. The view model arrives by navigation
 * query and becomes the binding context, and its arrival or any page resize reruns the sizing.
 */
using Microsoft.Maui.Devices;
using Microsoft.Maui.Controls.PlatformConfiguration.iOSSpecific;
using NewsMobileApp.Core.ViewModels;
using System.Diagnostics.CodeAnalysis;

namespace NewsMobileApp.Core.Views;

[QueryProperty("NewsViewModel", "NewsViewModel")]
public partial class NewsPage : ContentPage
{
    NewsViewModel _newsViewModel { get; set; }

    public NewsViewModel NewsViewModel
    {
        get => _newsViewModel;
        set
        {
            _newsViewModel = value;
            // ResizeContent must run after the assignment because it reads the view model's
            // visibility flags and attachment size.
            BindingContext = _newsViewModel;
            ResizeContent();
        }
    }
    
    public NewsPage()
	{
		InitializeComponent();

        this.SizeChanged += (sender, e) =>
        {
            ResizeContent();
        };
    }

    void ResizeContent()
    {
        if (_newsViewModel.IsImageVisible)
        {
            Image.WidthRequest = DeviceDisplay.Current.MainDisplayInfo.Width / DeviceDisplay.Current.MainDisplayInfo.Density;
            // Keeps the attachment's aspect ratio: a 360-unit width with an 800x400 original gives
            // a height of 180.
            Image.HeightRequest = Image.WidthRequest / (_newsViewModel.AttachmentOriginalWidth / _newsViewModel.AttachmentOriginalHeight);
        }

        // Video height assumes a 16:9 frame: a 1080-pixel display at density 3 gives 202.5 units.
        if (_newsViewModel.IsVideoVisible)
            WebView.HeightRequest = (DeviceDisplay.Current.MainDisplayInfo.Width / 1920.0) * 1080 / DeviceDisplay.Current.MainDisplayInfo.Density;
    }
}
