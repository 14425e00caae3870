/*
 * Builds a template that shows one notification as a vertical stack of four labels, bound in order
 * to its Title, Message, Content and Date.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Microsoft.Maui.Controls;
using MINOVO.Models;
using MINOVO.ViewModels;
using Font = Microsoft.Maui.Font;

namespace MINOVO.Views.Pages;

public partial class AvatarPage : ContentPage, INotifyPropertyChanged
{
    private static DataTemplate CreateNotificationTemplate()
    {
        // The factory runs once for each created item, so every item gets its own labels.
        return new DataTemplate(() =>
        {
            var titleLabel = new Label();
            // Paths resolve against the binding context each created item receives.
            titleLabel.SetBinding(Label.TextProperty, nameof(Notification.Title));

            var messageLabel = new Label();
            messageLabel.SetBinding(Label.TextProperty, nameof(Notification.Message));

            var contentLabel = new Label();
            contentLabel.SetBinding(Label.TextProperty, nameof(Notification.Content));

            var dateLabel = new Label();
            // No converter or format is set, so Date shows in its default text form.
            dateLabel.SetBinding(Label.TextProperty, nameof(Notification.Date));

            return new VerticalStackLayout
            {
                Children =
                {
                    titleLabel,
                    messageLabel,
                    contentLabel,
                    dateLabel
                }
            };
        });
    }
}
