/*
 * Holds a page title derived from the current Shell route and raises a change notice when it
 * changes. The title is read once in the constructor, and UpdatePageTitle must be called after
 * navigation to refresh it.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace MINOVO.ViewModels
{
    public class PageViewModel : INotifyPropertyChanged
    {
        private string _pageTitle;

        public string PageTitle
        {
            get => _pageTitle;
            set
            {
                if (_pageTitle != value)
                {
                    _pageTitle = value;
                    OnPropertyChanged();
                }
            }
        }

        public PageViewModel()
        {
            // Récupère le nom de la page actuelle
            PageTitle = GetCurrentPageName();
        }
          
        /// <summary>
        /// Takes the last segment of the route and replaces "Page" with "s", so "//HomePage" gives
        /// "Homes". Without a Shell or location it returns an empty string, and a trailing slash
        /// also yields an empty segment.
        /// </summary>
        private string GetCurrentPageName()
        {
            // Obtenez l'URL complète de la page actuelle
            var currentUri = Shell.Current?.CurrentState?.Location?.ToString();

            // Extrayez le nom de la page (dernier segment après le "/")
            return currentUri?.Split('/').LastOrDefault()?.Replace("Page","s") ?? "";
        }

        public void UpdatePageTitle()
        {
            PageTitle = GetCurrentPageName();
        }

        public event PropertyChangedEventHandler? PropertyChanged;

        protected virtual void OnPropertyChanged([CallerMemberName] string? propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }

}
