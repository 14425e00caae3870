/*
 * Code-behind for a MAUI content page whose constructor only loads its XAML-declared layout.
 */
using System.Linq.Expressions;
using MINOVO.Helpers;
using CommunityToolkit.Maui.Extensions;
using Microsoft.Maui.Controls.Shapes;
using Microsoft.Maui.Media;
using Path = Microsoft.Maui.Controls.Shapes.Path;

namespace MINOVO.Views.Pages;

public partial class BoltPage : ContentPage {
  public BoltPage() {
    // Without this call, the controls declared in the page's XAML are never created.
    InitializeComponent();
  }
}
