/*
 * Shares a hymn's French and English titles and lyrics through the platform share sheet, and
 * tracks vertical scrolling of the list to broadcast whether filter buttons should show or hide.
 * The last scroll offset is kept between events to tell the direction.
 */
using MINOVO.Models;
using MINOVO.ViewModels;

namespace MINOVO.Views.Layout.Controls;

public partial class HymnList : ContentView
{
    private double previousScrollY = 0;

    public HymnList()
    {
        InitializeComponent();
        // The collection view's scroll args are rewrapped so the handler reads VerticalOffset as
        // ScrollY.
        MainCollectionView.Scrolled += (sender, e) => MainCollectionView_Scrolled(sender, new ScrolledEventArgs(e.HorizontalOffset, e.VerticalOffset));
    }

    private async void OnShareTapped(object sender, EventArgs e)
    {
        // Any other sender or binding context shares nothing.
        if (sender is Frame frame && frame.BindingContext is Hymns hymn)
        {
            string shareText = $"🎵 " +
                               $"*{hymn.TitleFR} / {hymn.TitleEN}*" +
                               " 🎵\n\n📖 *Paroles en Français :*\n" +
                               hymn.LyricsFR +
                               "\n\n📖 *Lyrics in English :*\n" +
                               hymn.LyricsEN +
                               "\n\n✨ Laissez-vous inspirer par d'autres cantiques édifiants sur notre application :" +
                               "\n🔗  https://hymnbook.example";

            await Share.RequestAsync(new ShareTextRequest
            {
                Text = shareText,
                Title = "Partager ce cantique inspirant"
            });
        }
    }

    /// <summary>
    /// For example, going from 80 to 120 sends "ShowFilterButtons", while an unchanged offset sends
    /// nothing.
    /// </summary>
    private void MainCollectionView_Scrolled(object sender, ScrolledEventArgs e)
    {
        double scrollY = e.ScrollY;

        // Vérifie la direction du scroll
        if (scrollY > previousScrollY)
        {
            // Scroll vers le bas
            MessagingCenter.Send(this, "ShowFilterButtons");
        }
        else if (scrollY < previousScrollY)
        {
            // Scroll vers le haut
            MessagingCenter.Send(this, "HideFilterButtons");
        }

        // Stored on every event so each direction check compares only against the previous event.
        previousScrollY = scrollY;
    }
}
