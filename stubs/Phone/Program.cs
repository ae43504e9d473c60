// The phone stand-in's screen and touch: reads one command a line (see README), carries it out
// through the app's own pages, and prints the current screen as text after each.
using CommunityToolkit.Maui.Views;
using DevExpress.Maui.CollectionView;
using Phone;
using System.Globalization;

var phone = new Phone.Phone();
// These count the launcher addresses and e-mails already printed, so each Print reports only new
// ones.
int opened = 0, composed = 0;
Print();
for (string? line; (line = Console.ReadLine()) != null;)
{
    var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (words.Length == 0)
        continue;
    // The argument is the rest of the trimmed line, inner spaces kept, so "tab Live Score" gives
    // "Live Score".
    var argument = line.Trim()[words[0].Length..].Trim();
    try
    {
        switch (words[0])
        {
            case "show":
                // Only reprints the screen.
                break;
            case "tab":
                var tab = phone.Shell.CurrentItem.Items.FirstOrDefault(tab => tab.Title == argument) ?? throw new InvalidOperationException($"There is no tab '{argument}'.");
                phone.Run(() => phone.Shell.CurrentItem.CurrentItem = tab);
                break;
            case "pull":
                phone.Run(List().PullToRefresh);
                break;
            case "more":
                phone.Run(List().ReachEnd);
                break;
            case "tap":
                var list = List();
                // Items are numbered from 1 as Print shows them, while TapItem takes a 0-based
                // index.
                if (!int.TryParse(argument, out var number) || number < 1 || number > list.ItemsSource!.Cast<object>().Count())
                    throw new InvalidOperationException($"The list has no item '{argument}'.");
                phone.Run(() => list.TapItem(number - 1));
                break;
            case "click":
                // A Button matches on its text; an ImageButton matches on its image's file name.
                var button = Phone.Phone.Elements(phone.Page).OfType<IButton>().FirstOrDefault(button =>
                    button is Button { Text: var text } && text == argument || button is ImageButton { Source: FileImageSource { File: var file } } && file == argument)
                    ?? throw new InvalidOperationException($"There is no button '{argument}'.");
                phone.Run(button.Clicked);
                break;
            case "link":
                var renderer = Phone.Phone.Elements(phone.Page).OfType<WebView>().Select(webView => webView.Handler).OfType<WebViewRenderer>().FirstOrDefault()
                    ?? throw new InvalidOperationException("This page has no web view.");
                phone.Run(() =>
                {
                    // Words after the address are KEY=VALUE pairs stored before the link is
                    // followed. The split is at the first '=', so "a=b=c" stores a as "b=c"; a
                    // word without '=' stores an empty value.
                    foreach (var pair in words.Skip(2).Select(word => word.Split('=', 2)))
                        renderer.SessionStorage.SetItem(pair[0], pair.ElementAtOrDefault(1) ?? "");
                    renderer.FollowLink(words.ElementAtOrDefault(1) ?? "");
                });
                break;
            case "back":
                phone.Run(() => phone.Shell.SendBackButtonPressed());
                break;
            default:
                throw new InvalidOperationException($"Unknown command '{words[0]}'. Commands: show, tab TITLE, pull, more, tap N, click TEXT, link URL [KEY=VALUE ...], back.");
        }
        // The screen is printed only after success; a failing command prints just its message and
        // the loop goes on.
        Print();
    }
    catch (Exception e)
    {
        Console.WriteLine(e.Message);
    }
}

DXCollectionView List() => Phone.Phone.Elements(phone.Page).OfType<DXCollectionView>().FirstOrDefault()
    ?? throw new InvalidOperationException("This page has no list.");

void Print()
{
    // The selected tab is shown in brackets.
    var tabs = phone.Shell.CurrentItem.Items.Select(tab => tab == phone.Shell.CurrentItem.CurrentItem ? $"[{tab.Title}]" : tab.Title);
    Console.WriteLine($"=== {phone.Page.Title} ===   tabs: {string.Join(" | ", tabs)}");
    PrintVisible(phone.Page, "");
    foreach (var uri in phone.Launcher.Opened.Skip(opened))
        Console.WriteLine($"Device: opened {uri}");
    foreach (var message in phone.Email.Composed.Skip(composed))
        Console.WriteLine($"Device: e-mail to {string.Join(", ", message.To ?? [])}, subject '{message.Subject}'");
    (opened, composed) = (phone.Launcher.Opened.Count, phone.Email.Composed.Count);
    Console.WriteLine($"Device: screen kept on: {(phone.Display.KeepScreenOn ? "yes" : "no")}");
}

void PrintVisible(Element element, string indent)
{
    // A hidden element is skipped together with everything under it.
    if (element is VisualElement { IsVisible: false })
        return;
    var line = element switch
    {
        Label label => "Label: " + (label.FormattedText is { } formatted ? string.Concat(formatted.Spans.Select(span => span.Text)) : label.Text),
        Button button => $"Button: {button.Text}",
        ImageButton imageButton => $"ImageButton: {Describe(imageButton.Source)}",
        Image image => $"Image: {Describe(image.Source)} {Size(image.WidthRequest)} x {Size(image.HeightRequest)}",
        WebView webView => $"WebView: {(webView.Handler as WebViewRenderer)?.Address} height {Size(webView.HeightRequest)} sessionStorage: {string.Join(", ", ((webView.Handler as WebViewRenderer)?.SessionStorage.Items ?? []).Select(item => $"{item.Key}={item.Value}"))}",
        MediaElement player => $"Player: {player.Source} {player.CurrentState}",
        _ => null
    };
    if (line != null)
        Console.WriteLine(indent + line.ReplaceLineEndings(" / "));
    // Each list item is built from the template with the item as BindingContext, numbered from 1
    // and indented three spaces.
    if (element is DXCollectionView { ItemTemplate: { } template } list)
    {
        var number = 0;
        foreach (var item in list.ItemsSource ?? Array.Empty<object>())
        {
            var view = (View)template.CreateContent();
            view.BindingContext = item;
            Console.WriteLine($"{indent}{++number}.");
            PrintVisible(view, indent + "   ");
        }
    }
    // Children print at the parent's indent, so layout nesting is flattened.
    foreach (var child in ((IVisualTreeElement)element).GetVisualChildren().OfType<Element>())
        PrintVisible(child, indent);
}

static string Describe(ImageSource? source) => source switch
{
    FileImageSource file => file.File,
    UriImageSource uri => uri.Uri.ToString(),
    _ => "(none)"
};

// A negative request, MAUI's unset value, prints "auto"; otherwise at most one decimal is shown,
// e.g. 392.727 gives "392.7".
static string Size(double request) => request < 0 ? "auto" : request.ToString("0.#", CultureInfo.InvariantCulture);
