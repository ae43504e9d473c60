// Part of the phone stand-in: the display, the launcher and e-mail, which record what the app
// asks of them instead of showing it.
using Microsoft.Maui.ApplicationModel.Communication;

namespace Phone;

public class Display : IDeviceDisplay
{
    public bool KeepScreenOn { get; set; }

    public DisplayInfo MainDisplayInfo { get; } = new(1080, 2400, 2.75, DisplayOrientation.Portrait, DisplayRotation.Rotation0);

    public event EventHandler<DisplayInfoChangedEventArgs>? MainDisplayInfoChanged { add { } remove { } }
}

public class Launcher : ILauncher
{
    public List<Uri> Opened { get; } = new();

    public Task<bool> CanOpenAsync(Uri uri) => Task.FromResult(true);

    public Task<bool> OpenAsync(Uri uri)
    {
        Opened.Add(uri);
        return Task.FromResult(true);
    }

    public Task<bool> OpenAsync(OpenFileRequest request) => Task.FromResult(false);

    public Task<bool> TryOpenAsync(Uri uri) => OpenAsync(uri);
}

public class Email : IEmail
{
    public List<EmailMessage> Composed { get; } = new();

    public bool IsComposeSupported => true;

    public Task ComposeAsync(EmailMessage? message)
    {
        Composed.Add(message ?? new EmailMessage());
        return Task.CompletedTask;
    }
}

/// <summary>
/// The text sizes that names such as FontSize="Medium" stand for.
/// </summary>
public class FontNamedSizes : Microsoft.Maui.Controls.Internals.IFontNamedSizeService
{
    public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) => size switch
    {
        NamedSize.Micro => 10,
        NamedSize.Small => 12,
        NamedSize.Medium => 16,
        NamedSize.Large => 20,
        _ => 14
    };
}
