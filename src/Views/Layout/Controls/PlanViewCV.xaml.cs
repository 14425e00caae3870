namespace MINOVO.Views.Layout.Controls;

/// <summary>
/// The plans area; the app has no plan data yet, so it stays empty.
/// </summary>
public partial class PlanViewCV : ContentView
{
    public PlanViewCV()
    {
        InitializeComponent();
    }
}
