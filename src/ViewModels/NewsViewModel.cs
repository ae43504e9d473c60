/*
 * Holds one article's display data as observable properties and keeps media visibility consistent:
 * a video shows whenever a video URL is set, and the image shows only when it exists and no video
 * does.
 */
using CommunityToolkit.Mvvm.ComponentModel;

namespace NewsMobileApp.Core.ViewModels;

public partial class NewsViewModel : BaseViewModel
{
    [ObservableProperty]
    private string _preTitle;

    [ObservableProperty]
    private string _articleTitle;

    [ObservableProperty]
    private string _subTitle;

    [ObservableProperty]
    private string _longBody;

    [ObservableProperty]
    private ImageSource _image;

    [ObservableProperty]
    private bool _isImageVisible;

    [ObservableProperty]
    private string _videoUrl;

    [ObservableProperty]
    private bool _isVideoVisible;

    [ObservableProperty]
    private ImageSource _thumbnailImage;

    [ObservableProperty]
    private double _attachmentHeightRequest;

    [ObservableProperty]
    private double _attachmentWidthRequest;

    [ObservableProperty]
    private double _thumbnailImageWidthRequest;

    [ObservableProperty]
    private double _thumbnailImageHeightRequest;

    /// <summary>
    /// This has no change notification of its own, so later edits to the pre-title or title are not
    /// announced for it.
    /// </summary>
    public string CombinedPreTitleAndTitle
    {
        get
        {
            return PreTitle + System.Environment.NewLine + ArticleTitle;
        }
    }

    /// <summary>
    /// These are plain properties that the list view model sets once when it builds the entry.
    /// </summary>
    public double AttachmentOriginalWidth { get; set; }
    public double AttachmentOriginalHeight { get; set; }
    public double ThumbnailImageOriginalWidth { get; set; }
    public double ThumbnailImageOriginalHeight { get; set; }

    public NewsViewModel()
    { }

    /// <summary>
    /// Both handlers recompute visibility, so the result is right whichever property is set last.
    /// For example, an initializer that sets Image first shows the image, and a later non-empty
    /// VideoUrl switches to the video.
    /// </summary>
    partial void OnImageChanged(ImageSource value)
    {
        IsVideoVisible = !string.IsNullOrEmpty(VideoUrl);
        IsImageVisible = Image != null && !IsVideoVisible;
    }

    partial void OnVideoUrlChanged(string value)
    {
        IsVideoVisible = !string.IsNullOrEmpty(VideoUrl);
        IsImageVisible = Image != null && !IsVideoVisible;
    }
}
