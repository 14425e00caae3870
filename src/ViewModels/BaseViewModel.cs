using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace MINOVO.ViewModels
{
    public class BaseViewModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler? PropertyChanged;

        // ✅ Permet de notifier un changement de propriété
        protected void OnPropertyChanged([CallerMemberName] string? propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        // ✅ Permet de mettre à jour une propriété tout en notifiant l'UI
        protected bool SetProperty<T>(ref T backingStore, T value, [CallerMemberName] string propertyName = "")
        {
            // Equal values return false without raising PropertyChanged, so bindings get no
            // spurious updates.
            if (EqualityComparer<T>.Default.Equals(backingStore, value))
                return false;

            // The field is assigned before notifying so handlers read the new value.
            backingStore = value;
            OnPropertyChanged(propertyName);
            return true;
        }
    }
}
