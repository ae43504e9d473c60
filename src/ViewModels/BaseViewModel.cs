/*
 * Base view model giving every screen observable busy and title properties.
 */
using CommunityToolkit.Mvvm.ComponentModel;

namespace NewsMobileApp.Core.ViewModels;

public partial class BaseViewModel : ObservableObject
{
    [ObservableProperty]
    bool _isBusy;

    [ObservableProperty]
    string? _title;
}
