/*
 * Shell of the app; registers two page routes by class name, such as the "ImageSelectionPage"
 * route that SettingPage opens.
 */
using MINOVO.Views.Pages;
using MINOVO.Views.Pages.Cantique.read;

namespace MINOVO;

public partial class AppShell : Shell
{
    public AppShell()
    {
        InitializeComponent();
        Routing.RegisterRoute(nameof(SinggingwithoutSongPage), typeof(SinggingwithoutSongPage));
        Routing.RegisterRoute(nameof(ImageSelectionPage), typeof(ImageSelectionPage));
    }
}
