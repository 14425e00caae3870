using MINOVO.Resources.Language;

namespace MINOVO;

public partial class App : Application
{
    public App()
    {
        InitializeComponent();
        // The language dictionary joins the app's resources once Application.Current exists.
        _ = LanguageManager.Instance;
    }

    protected override Window CreateWindow(IActivationState activationState)
    {
        return new Window(new AppShell());
    }
}
