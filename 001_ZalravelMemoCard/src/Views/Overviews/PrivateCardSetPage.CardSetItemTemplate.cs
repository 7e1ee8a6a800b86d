/*
 * Builds, in code, the view tree for one card set entry in a list. The tree is a padded cell
 * holding a framed card with the set's name, an optional context menu, the category, the card
 * count and two learning buttons. Text and visibility bind to the entry's own properties. Commands
 * bind through ViewModelBinding to the enclosing PrivateCardSetViewModel and receive the entry
 * itself as parameter. Localized strings come from Translate, and elements that start hidden are
 * revealed by DataTriggers from ShowWhen.
 */
using System;

using Zalravel.MemoCard.Helpers.Resource;
using Zalravel.MemoCard.ViewModels.Overview;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Zalravel.MemoCard.Views.Overviews
{
    public partial class PrivateCardSetPage : ContentPage
    {
        private sealed partial class CardSetItemTemplate
        {
            /// <summary>
            /// Each call creates a fresh, unshared set of controls. It fills layout with children
            /// placed by attached Grid row and column values, then nests layout in settingsGrid,
            /// the stack, the frame and cellGrid, and wraps the result in a ViewCell.
            /// </summary>
            internal object LoadDataTemplate()
            {
                // The single auto-height row lets the cell size itself to its content. The padding
                // of 16 horizontally and 8 vertically spaces the card from neighbouring entries
                // and the list edges.
                var cellGrid = new Grid
                {
                    RowDefinitions = { new RowDefinition { Height = GridLength.Auto } },
                    Padding = new Thickness(16, 8)
                };

                // The style is set by dynamic resource, so changing that resource at runtime
                // restyles cells that already exist.
                var frame = new Frame();
                frame.SetDynamicResource(VisualElement.StyleProperty, "DefaultFrameStyle");

                var stack = new StackLayout();

                var settingsGrid = new Grid();
                settingsGrid.SetDynamicResource(VisualElement.StyleProperty, "SettingsGridStyle");

                // Row map used below: 0 name and menu toggle, 1 separator, 2 context menu, 4
                // category, 5 card count, 6 a fixed 10-unit gap, 7 separator, 8 the learning
                // buttons, which take the remaining height. The three columns split the width into
                // two equal halves around a 1-unit middle column that holds the divider between
                // the buttons in row 8.
                var layout = new Grid
                {
                    RowDefinitions =
                    {
                        new RowDefinition { Height = GridLength.Auto },
                        new RowDefinition { Height = new GridLength(1) },
                        new RowDefinition { Height = GridLength.Auto },
                        new RowDefinition { Height = new GridLength(1) },
                        new RowDefinition { Height = GridLength.Auto },
                        new RowDefinition { Height = GridLength.Auto },
                        new RowDefinition { Height = new GridLength(10) },
                        new RowDefinition { Height = new GridLength(1) },
                        new RowDefinition { Height = GridLength.Star }
                    },
                    ColumnDefinitions =
                    {
                        new ColumnDefinition { Width = GridLength.Star },
                        new ColumnDefinition { Width = new GridLength(1) },
                        new ColumnDefinition { Width = GridLength.Star }
                    }
                };

                // Card set name
                var nameLabel = new Label
                {
                    FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label))
                };
                // Spanning all three columns gives the name the full width. The menu toggle shares
                // this cell and sits over its right end.
                Grid.SetRow(nameLabel, 0);
                Grid.SetColumnSpan(nameLabel, 3);
                nameLabel.SetBinding(Label.TextProperty, new Binding("CardSetName"));
                nameLabel.SetDynamicResource(Label.TextColorProperty, "Primary");
                nameLabel.VerticalTextAlignment = TextAlignment.Center;
                layout.Children.Add(nameLabel);

                // Context menu toggle
                var menuButton = new Button
                {
                    IsVisible = false,
                    HorizontalOptions = LayoutOptions.End,
                    WidthRequest = 40,
                    HeightRequest = 40,
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    BackgroundColor = Color.Transparent
                };
                // The button uses the same row and span as the name label. HorizontalOptions End
                // keeps the 40 by 40 button at the right end instead of stretching it across the
                // row.
                Grid.SetColumnSpan(menuButton, 3);
                Grid.SetRow(menuButton, 0);
                // The command is looked up on the ancestor view model, not on the entry, so every
                // entry uses the same command instance.
                menuButton.SetBinding(Button.CommandProperty, ViewModelBinding("ExecuteMenuToggleOnListItem"));
                // Path "." passes the entry's whole binding context, so the command knows which
                // card set was tapped.
                menuButton.SetBinding(Button.CommandParameterProperty, new Binding("."));
                menuButton.SetDynamicResource(Button.TextColorProperty, "Primary");
                var menuIcon = new FontImageSource { FontFamily = "FontAwesomeSolid" };
                menuIcon.SetDynamicResource(FontImageSource.ColorProperty, "Primary");
                menuIcon.Size = Device.GetNamedSize(NamedSize.Medium, typeof(FontImageSource));
                menuIcon.Glyph = "\uF141";
                menuButton.ImageSource = menuIcon;
                // The button starts hidden and is shown only while the entry's ShowContextMenu
                // value matches "True".
                menuButton.Triggers.Add(ShowWhen(typeof(Button), "ShowContextMenu", "True"));
                layout.Children.Add(menuButton);

                // Only the height is requested; the width comes from spanning the three columns.
                var topSeparator = new BoxView { HeightRequest = 1 };
                Grid.SetRow(topSeparator, 1);
                Grid.SetColumnSpan(topSeparator, 3);
                topSeparator.SetDynamicResource(BoxView.ColorProperty, "SeparatorColor");
                layout.Children.Add(topSeparator);

                // Context menu
                var menuGrid = new Grid
                {
                    IsVisible = false,
                    RowDefinitions =
                    {
                        new RowDefinition { Height = GridLength.Auto },
                        new RowDefinition { Height = GridLength.Auto }
                    }
                };
                // Placed in row 2, directly under the top separator.
                Grid.SetRow(menuGrid, 2);
                Grid.SetColumnSpan(menuGrid, 3);
                // Visibility follows the entry's IsContextMenuOpen value, not any state held by
                // the toggle button.
                menuGrid.Triggers.Add(ShowWhen(typeof(Grid), "IsContextMenuOpen", "True"));

                var editButton = new Button();
                Grid.SetRow(editButton, 0);
                editButton.SetBinding(Button.TextProperty, Translate("EditFlashcard"));
                editButton.HorizontalOptions = LayoutOptions.Start;
                editButton.BackgroundColor = Color.Transparent;
                editButton.SetDynamicResource(Button.TextColorProperty, "WhiteButtonColor");
                // Like the toggle, edit and delete send the entry as parameter to commands found
                // on the ancestor view model.
                editButton.SetBinding(Button.CommandProperty, ViewModelBinding("ExecuteEditCardSet"));
                editButton.SetBinding(Button.CommandParameterProperty, new Binding("."));
                var editIcon = new FontImageSource { FontFamily = "FontAwesomeSolid" };
                editIcon.SetDynamicResource(FontImageSource.ColorProperty, "WhiteButtonColor");
                editIcon.Size = Device.GetNamedSize(NamedSize.Medium, typeof(FontImageSource));
                editIcon.Glyph = "\uF304";
                editButton.ImageSource = editIcon;
                menuGrid.Children.Add(editButton);

                var deleteButton = new Button();
                Grid.SetRow(deleteButton, 1);
                deleteButton.SetBinding(Button.TextProperty, Translate("DeleteFlashCardTitle"));
                deleteButton.TextColor = Color.Red;
                deleteButton.HorizontalOptions = LayoutOptions.Start;
                deleteButton.BackgroundColor = Color.Transparent;
                deleteButton.SetBinding(Button.CommandProperty, ViewModelBinding("ExecuteDeleteCardSet"));
                deleteButton.SetBinding(Button.CommandParameterProperty, new Binding("."));
                // Unlike the other buttons, the delete button and its icon use fixed red instead
                // of dynamic resources, so they keep that colour whatever the resources hold.
                deleteButton.ImageSource = new FontImageSource
                {
                    FontFamily = "FontAwesomeSolid",
                    Color = Color.Red,
                    Size = Device.GetNamedSize(NamedSize.Medium, typeof(FontImageSource)),
                    Glyph = "\uF1F8"
                };
                menuGrid.Children.Add(deleteButton);

                layout.Children.Add(menuGrid);

                // Category
                var categoryLabel = new Label();
                // The category text goes through a single span so that it can carry the small
                // named font size.
                Grid.SetRow(categoryLabel, 4);
                Grid.SetColumnSpan(categoryLabel, 3);
                categoryLabel.SetDynamicResource(Label.TextColorProperty, "SecondaryFontColor");
                categoryLabel.VerticalTextAlignment = TextAlignment.Center;
                var categorySpan = new Span();
                categorySpan.SetBinding(Span.TextProperty, new Binding("Category"));
                categorySpan.FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Span));
                categoryLabel.FormattedText = new FormattedString { Spans = { categorySpan } };
                layout.Children.Add(categoryLabel);

                // Card count
                var countLabel = new Label();
                // The count text is built from three spans: the bound CardCount, a literal space
                // and the translated "IncludeCards" text. For a count of 12 the label reads 12, a
                // space, then that translated text.
                Grid.SetRow(countLabel, 5);
                Grid.SetColumnSpan(countLabel, 3);
                countLabel.SetDynamicResource(Label.TextColorProperty, "SecondaryFontColor");
                countLabel.VerticalTextAlignment = TextAlignment.Center;
                var countSpan = new Span();
                countSpan.SetBinding(Span.TextProperty, new Binding("CardCount"));
                countSpan.FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Span));
                var spaceSpan = new Span
                {
                    Text = " ",
                    FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Span))
                };
                var cardsSpan = new Span();
                cardsSpan.SetBinding(Span.TextProperty, Translate("IncludeCards"));
                cardsSpan.FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Span));
                countLabel.FormattedText = new FormattedString { Spans = { countSpan, spaceSpan, cardsSpan } };
                layout.Children.Add(countLabel);

                var bottomSeparator = new BoxView { HeightRequest = 1 };
                Grid.SetRow(bottomSeparator, 7);
                Grid.SetColumnSpan(bottomSeparator, 3);
                bottomSeparator.SetDynamicResource(BoxView.ColorProperty, "SeparatorColor");
                layout.Children.Add(bottomSeparator);

                // Continue learning
                var continueButton = new Button();
                continueButton.SetDynamicResource(VisualElement.StyleProperty, "PrimaryColorFullButton");
                // Continue and its disabled twin share row 8, column 0. Their visibility
                // conditions are opposite, so with a boolean IsContinuousLearningEnabled only one
                // of them is shown at a time.
                Grid.SetRow(continueButton, 8);
                Grid.SetColumn(continueButton, 0);
                continueButton.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsContinuousLearningEnabled"));
                continueButton.SetBinding(Button.CommandProperty, ViewModelBinding("ExecuteContinueLearn"));
                continueButton.SetBinding(Button.CommandParameterProperty, new Binding("."));
                continueButton.SetBinding(Button.TextProperty, Translate("ContinueLearning"));
                layout.Children.Add(continueButton);

                // This twin has no command binding, so tapping it runs nothing. At opacity 0.2 it
                // appears faded.
                var continueDisabledButton = new Button();
                continueDisabledButton.SetDynamicResource(VisualElement.StyleProperty, "PrimaryColorFullDisabledButton");
                Grid.SetRow(continueDisabledButton, 8);
                Grid.SetColumn(continueDisabledButton, 0);
                continueDisabledButton.IsVisible = false;
                continueDisabledButton.Opacity = 0.2;
                continueDisabledButton.SetBinding(Button.TextProperty, Translate("ContinueLearning"));
                // It starts hidden and is shown only while IsContinuousLearningEnabled matches
                // "False".
                continueDisabledButton.Triggers.Add(ShowWhen(typeof(Button), "IsContinuousLearningEnabled", "False"));
                layout.Children.Add(continueDisabledButton);

                // It has no size request, so in the 1-unit column of the star-height row 8 it
                // forms a vertical divider between the two learning buttons.
                var buttonSeparator = new BoxView();
                Grid.SetRow(buttonSeparator, 8);
                Grid.SetColumn(buttonSeparator, 1);
                buttonSeparator.SetDynamicResource(BoxView.ColorProperty, "SeparatorColor");
                layout.Children.Add(buttonSeparator);

                // Start learning
                var startButton = new Button();
                startButton.SetDynamicResource(VisualElement.StyleProperty, "PrimaryColorFullButton");
                Grid.SetRow(startButton, 8);
                Grid.SetColumn(startButton, 2);
                // Unlike Continue, Start has no visibility binding and stays present in column 2.
                startButton.SetBinding(Button.CommandProperty, ViewModelBinding("ExecuteLearnStart"));
                startButton.SetBinding(Button.CommandParameterProperty, new Binding("."));
                startButton.SetBinding(Button.TextProperty, Translate("StartLearning"));
                layout.Children.Add(startButton);

                // Only cellGrid carries the outer padding. The frame and settingsGrid take their
                // look from their dynamic styles.
                settingsGrid.Children.Add(layout);
                stack.Children.Add(settingsGrid);
                frame.Content = stack;
                cellGrid.Children.Add(frame);

                // Bindings in the tree resolve once the cell receives an entry as its binding
                // context.
                return new ViewCell { View = cellGrid };
            }

            /// <summary>
            /// FindAncestorBindingContext walks up the visual tree from the bound element to the
            /// first ancestor whose BindingContext is a PrivateCardSetViewModel. It then resolves
            /// path against that context. If no such ancestor exists, the path does not resolve.
            /// </summary>
            private static Binding ViewModelBinding(string path)
            {
                return new Binding(path, source: new RelativeBindingSource(
                    RelativeBindingSourceMode.FindAncestorBindingContext,
                    typeof(PrivateCardSetViewModel)));
            }

            /// <summary>
            /// Calls ProvideValue through the IMarkupExtension&lt;BindingBase&gt; interface with a
            /// null service provider, passing the resource key as Text. This gives code a
            /// BindingBase for a translated key.
            /// </summary>
            private static BindingBase Translate(string key)
            {
                return ((IMarkupExtension<BindingBase>)new TranslateExtensions { Text = key }).ProvideValue(null);
            }

            /// <summary>
            /// Builds a trigger that sets IsVisible to true while the value at path on the
            /// element's binding context equals value. When the condition stops holding, the setter
            /// is undone and the element falls back to its own IsVisible, which callers set to
            /// false beforehand. targetType must match the type of the element the trigger is added
            /// to.
            /// </summary>
            private static DataTrigger ShowWhen(Type targetType, string path, string value)
            {
                var trigger = new DataTrigger(targetType)
                {
                    Binding = new Binding(path, BindingMode.TwoWay),
                    Value = value
                };
                // This is the only setter: it shows the element and never hides it, so hiding
                // relies on the element's initial IsVisible being false.
                trigger.Setters.Add(new Setter { Property = VisualElement.IsVisibleProperty, Value = true });
                return trigger;
            }
        }
    }
}
