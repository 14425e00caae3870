/*
 * Prepares the texts and audio link shown for one hymn in a chosen language, plus a star toggle.
 * The constructor fills the reference, title, author, lyrics and star state through
 * LoadHymnDetails, then picks the audio link. The text properties go through SetProperty, which
 * raises PropertyChanged only when the value actually changes.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using MINOVO.Models;
using MINOVO.Models.Real_Time_Lyrics_Model;
using System.Windows.Input;
using Microsoft.Maui.Controls;

namespace MINOVO.ViewModels
{
    public class SinggingWithAudioViewModel : INotifyPropertyChanged
    {
        private string _hymnReference;
        private string _hymnTitle;
        private string _hymnContent;
        private string _author;
        private bool isStarYellow;

        public string HymnReference
        {
            get => _hymnReference;
            set => SetProperty(ref _hymnReference, value);
        }

        public string HymnTitle
        {
            get => _hymnTitle;
            set => SetProperty(ref _hymnTitle, value);
        }


        public string HymnContent
        {
            get => _hymnContent;
            set => SetProperty(ref _hymnContent, value);
        }
        public string Author
        {
            get => _author;
            set => SetProperty(ref _author, value);
        }

        public string AudioUri { get; set; }



        public SinggingWithAudioViewModel(Hymns selectedHymn, string selectedLanguage)
        {
            LoadHymnDetails(selectedHymn, selectedLanguage);
            StarClickedCommand = new Command(OnStarClicked);
          
               // The language is lower-cased here, so "FR" and "fr" both pick the French link and
               // "en" picks English. Anything else, null included, falls back to French.
               AudioUri = selectedLanguage?.ToLowerInvariant() switch
               {
                   "fr" => selectedHymn.AudioLinkFr,
                   "en" => selectedHymn.AudioLinkEn,
                   _ => selectedHymn.AudioLinkFr
               };
            
            Console.WriteLine("AudioUri récupéré : " + AudioUri);
        }

        /// <summary>
        /// Does nothing when the hymn is null or the language is empty, leaving every text null and
        /// the star off. Only the exact string "FR" selects French texts, and any other value gives
        /// English. Blank fields are replaced by a fixed placeholder in the chosen language.
        /// </summary>
        private void LoadHymnDetails(Hymns selectedHymn, string selectedLanguage)
        {
            if (selectedHymn != null && !string.IsNullOrEmpty(selectedLanguage))
            {
                // The reference is upper-cased, so "cv" and "CV" both map to the full collection
                // name; any other value shows Autre or Other.
                var reference = selectedHymn.Reference?.ToUpperInvariant();

                HymnReference = selectedLanguage == "FR"
                    ? reference == "CV" ? "Christ est Vainqueur" :
                      reference == "RMS" ? "Rendons Ministère au Seigneur" : "Autre"
                    : reference == "CV" ? "Christ is Victor" :
                      reference == "RMS" ? "Render Ministry to the Lord" : "Other";

                HymnTitle = selectedLanguage == "FR"
        ? (string.IsNullOrWhiteSpace(selectedHymn.TitleFR) ? "Titre inconnu" : selectedHymn.TitleFR)
        : (string.IsNullOrWhiteSpace(selectedHymn.TitleEN) ? "Unknown title" : selectedHymn.TitleEN);

                Author = selectedLanguage == "FR"
        ? (string.IsNullOrWhiteSpace(selectedHymn.AuthorFr) ? "Auteur Inconnu" : selectedHymn.AuthorFr)
        : (string.IsNullOrWhiteSpace(selectedHymn.AuthorEn) ? "Unknown Author" : selectedHymn.AuthorEn);

                HymnContent = selectedLanguage == "FR"
       ?(string.IsNullOrWhiteSpace(selectedHymn.LyricsFR) ? "Paroles non disponibles." : selectedHymn.LyricsFR)
        : (string.IsNullOrWhiteSpace(selectedHymn.LyricsEN) ? "Lyrics not available." : selectedHymn.LyricsEN);

                IsStarYellow = selectedHymn.Liked;
            }
        }


        public bool IsStarYellow
        {
            get => isStarYellow;
            set
            {
                if (isStarYellow != value)
                {
                    isStarYellow = value;
                    OnPropertyChanged(nameof(IsStarYellow));
                }
            }
        }

        public ICommand StarClickedCommand { get; }

        /// <summary>
        /// Flips only the bound flag; nothing in this class writes it back to the hymn.
        /// </summary>
        private void OnStarClicked()
        {
            // Inverse l'état de la couleur de l'image
            IsStarYellow = !IsStarYellow;
        }



        public void LoadLyricsTrack(LyricsTrack track)
        {
            
        }

        public void UpdateCurrentLine(TimeSpan currentTime)
        {
            
        }

       

        public event PropertyChangedEventHandler? PropertyChanged;



        protected void OnPropertyChanged([CallerMemberName] string propertyName = "")
                 => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));

        /// <summary>
        /// Compares with object.Equals, so strings compare by content, and an equal value returns
        /// false without any notification.
        /// </summary>
        protected bool SetProperty<T>(ref T storage, T value, [CallerMemberName] string propertyName = "")
        {
            if (Equals(storage, value))
                return false;

            storage = value;
            OnPropertyChanged(propertyName);
            return true;
        }
    }
}
