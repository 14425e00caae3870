/*
 * Pages through a fixed list of help messages about audio downloading and sharing, one at a time.
 * The constructor shows the first message, the next and previous handlers move a shared index and
 * redraw, and closing can store a preference flag.
 */
using CommunityToolkit.Maui.Views;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Storage;
using System;
using System.Collections.Generic;

namespace MINOVO.Views.Pages.Cantique.read;

public partial class AudioInfoPopup : Popup
{
    /// <summary>
    /// Index of the slide on screen; only the two click handlers change it, and both keep it within
    /// the list bounds.
    /// </summary>
    private int currentIndex = 0;

    private List<string> slides = new()
    {
        "Vous pouvez télécharger les audios pour les écouter hors ligne plus tard,\nou continuer à streamer sans télécharger.",
        "Cliquez sur le bouton Partager pour envoyer l'audio téléchargé à un ami.",
        "Suivez-nous ici : cantiques.example"
    };

    public AudioInfoPopup()
    {
        InitializeComponent();
        ShowSlide(currentIndex);
    }

    private void ShowSlide(int index)
    {
        // An out-of-range index is ignored, leaving the text and buttons as they were.
        if (index >= 0 && index < slides.Count)
        {
            SlideText.Text = slides[index];
            PrevButton.IsEnabled = index > 0;
            // With three slides, index 2 disables Next and index 0 disables Prev.
            NextButton.IsEnabled = index < slides.Count - 1;
        }
    }

    private void OnNextClicked(object sender, EventArgs e)
    {
        if (currentIndex < slides.Count - 1)
        {
            currentIndex++;
            ShowSlide(currentIndex);
        }
    }

    private void OnPrevClicked(object sender, EventArgs e)
    {
        if (currentIndex > 0)
        {
            currentIndex--;
            ShowSlide(currentIndex);
        }
    }

    private void OnCloseClicked(object sender, EventArgs e)
    {
        // The flag is written only when checked, so leaving the box unchecked never clears an
        // earlier true value.
        if (NoShowAgainCheckBox.IsChecked)
        {
            Preferences.Set("HideAudioInfoPopup", true);
        }

        Close();
    }
}
