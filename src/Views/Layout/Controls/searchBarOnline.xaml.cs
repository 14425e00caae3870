/*
 * Code-behind for a .NET MAUI ContentView that loads its XAML-defined layout on construction.
 */
namespace MINOVO.Views.Layout.Controls;

public partial class searchBarOnline : ContentView
{
    public searchBarOnline()
    {
        InitializeComponent();
    }

private void OnSearchButtonPressed(object sender, EventArgs e)
{
}
}
