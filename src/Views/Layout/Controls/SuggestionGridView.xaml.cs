/*
 * Builds a fixed set of ten music style cards, each given a random dark color, and sets the view
 * as its own BindingContext so its XAML can bind to Styles. Tapping a card's Frame plays a brief
 * shrink-and-restore animation.
 */
using System.Runtime.CompilerServices;
using System.Collections.ObjectModel;
using MINOVO.Models;

namespace MINOVO.Views.Layout.Controls;

public partial class SuggestionGridView : ContentView
{
    /// <summary>
    /// Backing field for Styles; it stays null until InitializeStyles runs in the constructor.
    /// </summary>
    private ObservableCollection<StyleMusical> styles;

    public ObservableCollection<StyleMusical> Styles
    {
        get => styles;
        set
        {
            styles = value;
            // Every assignment raises PropertyChanged, so bindings pick up a replaced collection;
            // adding or removing items is reported by the ObservableCollection itself.
            OnPropertyChanged(nameof(Styles));
        }
    }

    public SuggestionGridView()
    {
        InitializeComponent();
        // Styles is filled after InitializeComponent but before the BindingContext is set, so
        // bindings see the populated list when they first resolve.
        InitializeStyles();
        BindingContext = this; // Set the BindingContext
    }

    private void InitializeStyles()
    {
        // All ten colors are drawn from this single Random instance.
        var random = new Random();

        Styles = new ObservableCollection<StyleMusical>
        {
            new StyleMusical("Adoration", "at.png", GetRandomColor(random)),
            new StyleMusical("Praise", "at2.png", GetRandomColor(random)),
            new StyleMusical("Elevation", "r.png", GetRandomColor(random)),
            new StyleMusical("Worship Dance", "audio_dance.png", GetRandomColor(random)),
            new StyleMusical("Gospel Fusion", "fusion.png", GetRandomColor(random)),
            new StyleMusical("Contemporary","contemporary.png",GetRandomColor(random)),
            new StyleMusical("Traditional","traditional.png",GetRandomColor(random)),
            new StyleMusical("Instrumental","instrumental.png",GetRandomColor(random)),
            new StyleMusical("Choir","choir.png",GetRandomColor(random)),
            new StyleMusical("Spiritual","spiritual.png",GetRandomColor(random)),
        };
        OnPropertyChanged(nameof(Styles));
    }

    private Color GetRandomColor(Random random)
    {
        // Generate colors that are not too light
        var r = random.Next(10, 80);
        var g = random.Next(10, 80);
        var b = random.Next(10, 80);

        // The upper bound of Random.Next is exclusive, so each channel lies in 10–79 out of 255;
        // even the brightest result, (79, 79, 79), is a dark grey.
        return Color.FromRgb(r, g, b);
    }

    /// <summary>
    /// Senders that are not a Frame get no animation. Because the awaits run in sequence, the frame
    /// shrinks to 95% over 100 ms and then returns to full size over another 100 ms.
    /// </summary>
    private async void OnCardTapped(object sender, EventArgs e)
    {
        // Add an animation to make the tap feedback more prominent
        if (sender is Frame frame)
        {
            await frame.ScaleTo(0.95, 100, Easing.Linear);
            await frame.ScaleTo(1, 100, Easing.Linear);
        }
    }
}
