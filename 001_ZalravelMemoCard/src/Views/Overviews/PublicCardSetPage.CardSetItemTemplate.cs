/*
 * Builds the row template for public card sets: each row shows a set's name, category and card
 * count, and its button and row tap both carry the row's item as their command parameter.
 */
using Acr.UserDialogs;
using Microcharts;
using Newtonsoft.Json;
using Zalravel.MemoCard.Controls;
using Zalravel.MemoCard.Core;
using Zalravel.MemoCard.Localization;
using Zalravel.MemoCard.Contracts.Models;

using Xamarin.CommunityToolkit.Extensions;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.CommunityToolkit.Helpers;

namespace Zalravel.MemoCard.Views.Overviews
{
    public partial class PublicCardSetPage : ContentPage
    {
        private DataTemplate CreateCardSetItemTemplate()
        {
            // The factory runs for each created cell, so every row gets its own views, and the
            // bindings resolve against that row's item.
            return new DataTemplate(() =>
            {
                var cardSetNameLabel = new Label();
                cardSetNameLabel.SetBinding(Label.TextProperty, nameof(CardSetInfo.CardSetName));

                var categoryLabel = new Label();
                categoryLabel.SetBinding(Label.TextProperty, nameof(CardSetInfo.Category));

                var cardCountLabel = new Label();
                cardCountLabel.SetBinding(Label.TextProperty, nameof(CardSetInfo.CardCount));

                var openButton = new Button();
                // The "." path binds to the binding context itself, so the parameter is the whole
                // item rather than one of its properties.
                openButton.SetBinding(Button.CommandParameterProperty, ".");

                var tapGesture = new TapGestureRecognizer();
                tapGesture.SetBinding(TapGestureRecognizer.CommandParameterProperty, ".");

                var layout = new StackLayout
                {
                    Children = { cardSetNameLabel, categoryLabel, cardCountLabel, openButton }
                };
                // Putting the tap on the layout lets a tap on the row's labels act on the row.
                layout.GestureRecognizers.Add(tapGesture);

                // List templates produce cells rather than plain views, so the layout is wrapped
                // in a ViewCell.
                return new ViewCell { View = layout };
            });
        }
    }
}
