// Stand-in for the phone's platform: starts the app as a platform does and does the device's
// part (main thread, display, launcher, e-mail, web views, page layout) and no more. What a
// screen shows comes from the app's own pages and view models.
using Microsoft.Maui.Handlers;
using NewsMobileApp.Core;
using System.Reflection;

namespace Phone;

public class Phone
{
    static readonly TimeSpan Timeout = TimeSpan.FromSeconds(30);

    readonly Looper _looper = new();
    readonly IMauiContext _mauiContext;

    public Phone()
    {
        SynchronizationContext.SetSynchronizationContext(_looper);
        DispatcherProvider.SetCurrent(_looper);
        // The platform puts its own implementations in place through these internal setters.
        Install(typeof(DeviceDisplay), "SetCurrent", Display);
        Install(typeof(Microsoft.Maui.ApplicationModel.Launcher), "SetDefault", Launcher);
        Install(typeof(Microsoft.Maui.ApplicationModel.Communication.Email), "SetDefault", Email);
        DependencyService.RegisterSingleton<Microsoft.Maui.Controls.Internals.IFontNamedSizeService>(new FontNamedSizes());

        MauiApp = MauiProgram.CreateMauiApp();
        _mauiContext = new MauiContext(MauiApp.Services);
        var application = MauiApp.Services.GetRequiredService<IApplication>();
        Window = (Window)application.CreateWindow(new ActivationState(_mauiContext));
        var windowHandler = new PhoneWindowHandler();
        windowHandler.SetMauiContext(_mauiContext);
        Window.Handler = windowHandler;
        ((IWindow)Window).Created();
        ((IWindow)Window).Activated();
        Settle();
    }

    public Display Display { get; } = new();
    public Launcher Launcher { get; } = new();
    public Email Email { get; } = new();
    public MauiApp MauiApp { get; }
    public Window Window { get; }
    public Shell Shell => (Shell)Window.Page!;
    public Page Page => Shell.CurrentPage;

    /// <summary>
    /// Runs the action on the main thread, then waits until the app has finished what it started.
    /// </summary>
    public void Run(Action action)
    {
        _looper.Post(_ => action(), null);
        Settle();
    }

    public static IEnumerable<Element> Elements(Element element)
    {
        yield return element;
        foreach (var child in ((IVisualTreeElement)element).GetVisualChildren().OfType<Element>())
            foreach (var descendant in Elements(child))
                yield return descendant;
    }

    void Settle()
    {
        do
            _looper.RunUntilIdle(Timeout);
        while (Show());
    }

    /// <summary>
    /// Has the Shell create the selected tab's page, lays the current page out at the display's
    /// size and renders its web views; true when this started something new in the app.
    /// </summary>
    bool Show()
    {
        var started = false;
        var content = (IShellContentController)Shell.CurrentItem.CurrentItem.CurrentItem;
        if (content.Page == null)
        {
            content.GetOrCreateContent();
            started = true;
        }
        var page = Page;
        var size = new Size(Display.MainDisplayInfo.Width, Display.MainDisplayInfo.Height) / Display.MainDisplayInfo.Density;
        if (page.Bounds.Size != size)
        {
            ((IView)page).Measure(size.Width, size.Height);
            ((IView)page).Arrange(new Rect(Point.Zero, size));
            started = true;
        }
        foreach (var webView in Elements(page).OfType<WebView>().Where(webView => webView.Handler == null))
        {
            var renderer = new WebViewRenderer();
            renderer.SetMauiContext(_mauiContext);
            webView.Handler = renderer;
            started = true;
        }
        return started;
    }

    static void Install(Type type, string setter, object implementation)
    {
        type.GetMethod(setter, BindingFlags.Static | BindingFlags.NonPublic)!.Invoke(null, [implementation]);
    }

    class PhoneWindowHandler : WindowHandler
    {
        protected override object CreatePlatformElement() => new();
    }
}
