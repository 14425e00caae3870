/*
 * Resource dictionary that LanguageManager loads for any language code except FR.
 */
using Microsoft.Maui.Controls;

namespace MINOVO.Resources.Language;

public partial class Anglais : ResourceDictionary
{
    public Anglais()
    {
        this.InitializeComponent();
    }
}
