// Part of the phone stand-in: renders a WebView as a browser would, without drawing it. Setting
// the view's Source loads the address; each web view keeps one sessionStorage, and the app's
// scripts run against it in Jint.
using Jint;
using Microsoft.Maui.Handlers;

namespace Phone;

public class WebViewRenderer : WebViewHandler, IWebViewDelegate
{
    static readonly PropertyMapper<IWebView, IWebViewHandler> RendererMapper = new(Mapper)
    {
        [nameof(IWebView.Source)] = (handler, webView) => webView.Source?.Load((WebViewRenderer)handler)
    };

    static readonly CommandMapper<IWebView, IWebViewHandler> RendererCommandMapper = new(CommandMapper)
    {
        [nameof(IWebView.EvaluateJavaScriptAsync)] = (handler, webView, request) =>
            ((WebViewRenderer)handler).Evaluate((EvaluateJavaScriptAsyncRequest)request!)
    };

    readonly Engine _engine = new();

    public WebViewRenderer() : base(RendererMapper, RendererCommandMapper)
    {
        _engine.SetValue("sessionStorage", SessionStorage);
    }

    /// <summary>
    /// Each address loaded, in order; the last is the one shown.
    /// </summary>
    public List<string?> Loaded { get; } = new();

    public string? Address => Loaded.LastOrDefault();

    public SessionStorage SessionStorage { get; } = new();

    protected override object CreatePlatformView() => SessionStorage;

    /// <summary>
    /// Loads the address unless the page's Navigating handler cancels it.
    /// </summary>
    public void FollowLink(string url)
    {
        if (VirtualView.Navigating(WebNavigationEvent.NewPage, url))
            return;
        Loaded.Add(url);
        VirtualView.Navigated(WebNavigationEvent.NewPage, url, WebNavigationResult.Success);
    }

    public void LoadUrl(string? url) => FollowLink(url!);

    public void LoadHtml(string? html, string? baseUrl) => Loaded.Add(baseUrl);

    void Evaluate(EvaluateJavaScriptAsyncRequest request)
    {
        var value = _engine.Evaluate(request.Script);
        request.SetResult(value.IsUndefined() ? null! : value.ToString());
    }
}

public class SessionStorage
{
    public SortedDictionary<string, string> Items { get; } = new();

    public string? GetItem(string key) => Items.TryGetValue(key, out var value) ? value : null;

    public void SetItem(string key, string value) => Items[key] = value;
}
