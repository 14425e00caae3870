/*
 * Title bar control whose constructor only loads its XAML.
 */
namespace MINOVO.Views.Layout.Controls;

public partial class TopTitleBarCV : ContentView
{
    public TopTitleBarCV()
    {
        InitializeComponent();
    }
}
