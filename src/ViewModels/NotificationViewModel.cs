/*
 * Provides a notification list that fills with three fixed entries after a simulated three-second
 * wait, while IsLoading lets the UI show a loading view. The constructor starts the load without
 * awaiting it, so the list is empty and IsLoading is true when the object is first bound.
 */
using MINOVO.Models;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Threading.Tasks;

namespace MINOVO.ViewModels
{
    public class NotificationViewModel : INotifyPropertyChanged
    {
        public ObservableCollection<Notification> Notifications { get; set; } = new ObservableCollection<Notification>();
        private bool isLoading = true;

        public event PropertyChangedEventHandler? PropertyChanged;

        public NotificationViewModel()
        {
            
                // The returned task is discarded, so the constructor returns at once and the list
                // fills later.
                _ = LoadNotificationsAsync(); // fire-and-forget sans erreur
          
        }

        private void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public bool IsLoading
        {
            get => isLoading;
            set
            {
                if (isLoading != value)
                {
                    isLoading = value;
                    OnPropertyChanged(nameof(IsLoading)); // Notifier l'UI de la modification
                }
            }
        }

        /// <summary>
        /// Can be called again safely because the list is cleared before the entries are added, so
        /// repeated calls don't stack duplicates. Each date is the current local time in the
        /// culture's short "g" pattern.
        /// </summary>
        public async Task LoadNotificationsAsync()
        {

            IsLoading = true; // Afficher la vue de chargement


            await Task.Delay(3000); // Simule l'attente d'un chargement

            // Ajout des notifications
            Notifications.Clear();
            Notifications.Add(new Notification
            {
                Title = "Info",
                Message = "Nouvelle mise à jour dispo",
                Date = DateTime.Now.ToString("g"),
               

            });
            Notifications.Add(new Notification
            {
                Title = "Alerte",
                Message = "Connexion non sécurisée détectée",
                Date = DateTime.Now.ToString("g"),
               

            });
            Notifications.Add(new Notification
            {
                Title = "Info",
                Message = "vous avez liker ce cantique",
                Content=" À toi la gloire, O ressuscité\u00A0!\r\nÀ toi la victoire Pour l’éternité.",
                Date = DateTime.Now.ToString("g"),
             

            });

            IsLoading = false; // Charger le contenu
        }
    }
}
