/*
 * Empty view model with only a parameterless constructor and no state.
 */
using CommunityToolkit.Maui.Views;

namespace MINOVO.ViewModels
{
    public class SettingViewModel
    {
        public SettingViewModel()
        {

        }
    }
}
