using CommunityToolkit.Maui.Views;

namespace MINOVO.Views.Popups;

/// <summary>
/// Plays a YouTube video in a web view.
/// </summary>
public partial class YouTubePlayerPopup : Popup
{
    public YouTubePlayerPopup(string url)
    {
        InitializeComponent();
        Player.Source = url;
    }

    private void OnCloseClicked(object sender, EventArgs e)
    {
        Close();
    }
}
