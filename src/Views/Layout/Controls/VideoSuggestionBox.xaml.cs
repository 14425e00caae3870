/*
 * Content view whose code-behind only builds the layout declared in its XAML.
 */
using MINOVO.ViewModels;

namespace MINOVO.Views.Layout.Controls;

public partial class VideoSuggestionBox : ContentView
{
    public VideoSuggestionBox()
    {
        // Creates the XAML-declared child controls; without it the view stays empty.
        InitializeComponent();
    }
}
