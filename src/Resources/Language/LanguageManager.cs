/*
 * Keeps one app-wide language code, saved in Preferences under SelectedLanguage, with FR as the
 * default. When the code changes, it saves the new code, sets the default thread cultures, swaps
 * the merged language dictionary and then raises PropertyChanged. The first read of Instance runs
 * this setup through ApplyCulture, so Application.Current must exist before then.
 */
using System.ComponentModel;
using System.Globalization;
using System.Resources;

namespace MINOVO.Resources.Language;

public class LanguageManager : INotifyPropertyChanged
{
    private const string LanguageKey = "SelectedLanguage";
    private string _currentLanguage;

    // Singleton
    private static readonly Lazy<LanguageManager> _instance = new Lazy<LanguageManager>(() => new LanguageManager());
    public static LanguageManager Instance => _instance.Value;

    public string CurrentLanguage
    {
        get => _currentLanguage;
        private set
        {
            // Setting the current code again does nothing: no save, no culture change and no
            // event.
            if (_currentLanguage != value)
            {
                _currentLanguage = value;
                Preferences.Set(LanguageKey, value);
                ApplyCulture(value);
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(CurrentLanguage)));
            }
        }
    }

    private LanguageManager()
    {
        // The constructor applies the stored language but raises no PropertyChanged.
        _currentLanguage = Preferences.Get(LanguageKey, "FR");
        ApplyCulture(_currentLanguage);
    }

    public void SetLanguage(string langCode)
    {
        CurrentLanguage = langCode;
    }

private void ApplyCulture(string langCode)
{
    // The match is exact and case-sensitive, so "fr" or "EN" both select en-US.
    var culture = new CultureInfo(langCode == "FR" ? "fr-FR" : "en-US");
    CultureInfo.DefaultThreadCurrentCulture = culture;
    CultureInfo.DefaultThreadCurrentUICulture = culture;

    ReplaceLanguageResource(langCode);
}

   private void ReplaceLanguageResource(string langCode)
    {
        var newDict = (ResourceDictionary)Activator.CreateInstance(
            Type.GetType(langCode == "FR"
                ? "MINOVO.Resources.Language.Francais"
                : "MINOVO.Resources.Language.Anglais")
        );

        var mergedDictionaries = Application.Current.Resources.MergedDictionaries;

        // Suppression des anciens fichiers de langue
        var oldLangDicts = mergedDictionaries
            .Where(d => d.TryGetValue("__LangDictionary__", out var val) && val?.ToString() == "true")
            .ToList();

        foreach (var dict in oldLangDicts)
        {
            mergedDictionaries.Remove(dict);
        }

        // Ajout de la nouvelle langue
        mergedDictionaries.Add(newDict);
    }

    public event PropertyChangedEventHandler? PropertyChanged;
}
