/*
 * Shows one daily hymn suggestion in a popup, lets the user share it as formatted text through the
 * platform share sheet, and closes on request. The suggestion passed to the constructor is kept
 * and read again when sharing.
 */
using CommunityToolkit.Maui.Views;
using MINOVO.Models;
using Microsoft.Maui.ApplicationModel.DataTransfer;
using Microsoft.Maui.Graphics;

namespace MINOVO.Views.Popups
{
    public partial class DailyPopup : Popup
    {
        private readonly DailyG_CVModel daily;

        public DailyPopup(DailyG_CVModel dailySuggestion)
        {
            InitializeComponent();
            daily = dailySuggestion;

            // Lier le BindingContext de daily
           BindingContext = new { DailySuggestion = daily };
        }

        private async void OnShareClicked(object sender, EventArgs e)
        {
            // The message is built from Title, Author and SongPart; a null field interpolates as
            // empty text.
            string shareText = $"🎵 *Hymne du Jour* 🎵\n\n" +
                               $"📖 *{daily.Title}*\n\n" +
                               $"✍️ Auteur : {daily.Author}\n\n" +
                               $"🕊️ \"{daily.SongPart}\"\n\n" +
                               $"📌 Découvre plus sur notre plateforme :\n" +
                               $"👉 https://songbook.example";

            try
            {
                await Share.Default.RequestAsync(new ShareTextRequest
                {
                    Text = shareText,
                    Title = "Partager l'hymne du jour"
                });
            }
            catch (Exception)
            {
                // Any exception from the share request ends here as an alert, so it does not leave
                // this async void handler.
                await Application.Current.MainPage.DisplayAlert("Erreur", "Impossible de partager.", "OK");
            }
        }

        private void OnCloseClicked(object sender, EventArgs e)
        {
            Close(); // Ferme le Popup
        }
    }
}
