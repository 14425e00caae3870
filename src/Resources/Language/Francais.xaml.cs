/*
 * Resource dictionary that LanguageManager loads when the language code is FR.
 */
using Microsoft.Maui.Controls;

namespace MINOVO.Resources.Language;

public partial class Francais : ResourceDictionary
{
    public Francais()
    {
        this.InitializeComponent();
    }
}
