/*
 * Top bar control that binds to its own new PageViewModel.
 */
using MINOVO.ViewModels;

namespace MINOVO.Views.Layout.Controls;

public partial class TopBarByPage : ContentView
{
    public TopBarByPage()
    {
        InitializeComponent();
        BindingContext = new PageViewModel();
    }
}
