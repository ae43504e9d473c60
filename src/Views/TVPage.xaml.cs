/*
 * Code-behind for the TV page, bound to the view model passed in. While the page is visible it
 * keeps the device screen awake and plays the media player; on leaving, it stops playback and lets
 * the screen sleep again.
 */
using NewsMobileApp.Core.ViewModels;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Devices;

namespace NewsMobileApp.Core.Views;

public partial class TVPage : ContentPage
{
    private readonly TVViewModel _tVViewModel;
    public TVPage(TVViewModel tVViewModel)
    {
        InitializeComponent();
        _tVViewModel = tVViewModel;
        BindingContext = _tVViewModel;
    }
    protected override void OnAppearing()
    {
        base.OnAppearing();
        DeviceDisplay.Current.KeepScreenOn = true;
        mediaPlayer.Play();
    }
    protected override void OnDisappearing()
    {
        mediaPlayer.Stop();
        DeviceDisplay.Current.KeepScreenOn = false;
        base.OnDisappearing();
    }
}
