// Stand-in for CommunityToolkit.Maui's MediaElement (not served by the registry): no video is
// decoded; the player keeps its source and whether it is playing.
[assembly: XmlnsDefinition("http://schemas.microsoft.com/dotnet/2022/maui/toolkit", "CommunityToolkit.Maui.Views")]

namespace CommunityToolkit.Maui.Views;

public enum MediaElementState
{
    Stopped,
    Playing
}

public class MediaElement : View
{
    public static readonly BindableProperty SourceProperty = BindableProperty.Create(nameof(Source), typeof(string), typeof(MediaElement));

    public string? Source { get => (string?)GetValue(SourceProperty); set => SetValue(SourceProperty, value); }

    public bool ShouldAutoPlay { get; set; }
    public bool ShouldShowPlaybackControls { get; set; }

    public MediaElementState CurrentState { get; private set; }

    public void Play() => CurrentState = MediaElementState.Playing;

    public void Stop() => CurrentState = MediaElementState.Stopped;
}
