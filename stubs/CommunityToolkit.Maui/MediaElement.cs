// Stand-in for CommunityToolkit.Maui.MediaElement, which is not served here. The phone has no
// audio output, so it only keeps the source and the play state a player would show.
namespace CommunityToolkit.Maui.Views;

public enum MediaElementState { Stopped, Playing, Paused }

public class MediaElement : View
{
    public static readonly BindableProperty SourceProperty =
        BindableProperty.Create(nameof(Source), typeof(string), typeof(MediaElement), null,
            propertyChanged: (b, o, n) => ((MediaElement)b).OnSourceChanged());

    public static readonly BindableProperty ShouldAutoPlayProperty =
        BindableProperty.Create(nameof(ShouldAutoPlay), typeof(bool), typeof(MediaElement), false);

    public static readonly BindableProperty CurrentStateProperty =
        BindableProperty.Create(nameof(CurrentState), typeof(MediaElementState), typeof(MediaElement), MediaElementState.Stopped);

    public string? Source
    {
        get => (string?)GetValue(SourceProperty);
        set => SetValue(SourceProperty, value);
    }

    public bool ShouldAutoPlay
    {
        get => (bool)GetValue(ShouldAutoPlayProperty);
        set => SetValue(ShouldAutoPlayProperty, value);
    }

    public MediaElementState CurrentState
    {
        get => (MediaElementState)GetValue(CurrentStateProperty);
        private set => SetValue(CurrentStateProperty, value);
    }

    /// <summary>
    /// Play only sets CurrentState, to Playing for a non-blank Source and Stopped otherwise, and
    /// produces no sound, whereas the toolkit's MediaElement plays the media.
    /// </summary>
    public void Play() => CurrentState = string.IsNullOrWhiteSpace(Source) ? MediaElementState.Stopped : MediaElementState.Playing;

    public void Pause() => CurrentState = MediaElementState.Paused;

    void OnSourceChanged()
    {
        if (ShouldAutoPlay) Play();
        else CurrentState = MediaElementState.Stopped;
    }
}
