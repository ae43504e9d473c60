/*
 * Disables multiple-window support on the Android WebView before the base MAUI WebView handler
 * connects to it.
 */
using Android.Webkit;
using Microsoft.Maui.Handlers;

namespace NewsMobileApp.Core.Platforms.Android.Controls;

public class AndroidWebViewHandler : WebViewHandler
{
    protected override void ConnectHandler(global::Android.Webkit.WebView platformView)
    {
        platformView.Settings.SetSupportMultipleWindows(false);
        base.ConnectHandler(platformView);
    }
}
