/*
 * Builds the placeholder layout shown while a public card set's details are loading, made of grey
 * bars, separators and counter rows instead of real data. LoadDataTemplate assembles a seven-row
 * inner grid inside a styled frame, and that frame sits inside a padded outer grid. The three
 * static helpers each create one element and set its grid row themselves, so callers only add the
 * result to the grid. Styles and colours come from resources looked up by key, apart from the
 * fixed grey of the placeholder bars.
 */
using Zalravel.MemoCard.Controls;
using Xamarin.Forms;

namespace Zalravel.MemoCard.Views.Overviews
{
    public partial class PublicCardSetDetailPage : ContentPage
    {
        private sealed partial class SkeletonTemplateLoader
        {
            internal object LoadDataTemplate()
            {
                Color placeholderColor = Color.FromRgb(167, 167, 167);

                // Rows 0, 2, 4 and 6 are Auto rows for content, and rows 1, 3 and 5 are one unit
                // high for separators, so each row index passed below must match this layout.
                Grid detailGrid = new Grid
                {
                    RowDefinitions =
                    {
                        new RowDefinition { Height = GridLength.Auto },
                        new RowDefinition { Height = new GridLength(1) },
                        new RowDefinition { Height = GridLength.Auto },
                        new RowDefinition { Height = new GridLength(1) },
                        new RowDefinition { Height = GridLength.Auto },
                        new RowDefinition { Height = new GridLength(1) },
                        new RowDefinition { Height = GridLength.Auto }
                    }
                };
                // A dynamic resource is looked up by key at runtime and follows later changes to
                // that resource, rather than being copied once.
                detailGrid.SetDynamicResource(VisualElement.StyleProperty, "SettingsGridStyle");

                detailGrid.Children.Add(CreateSkeleton(0, 30, placeholderColor));
                detailGrid.Children.Add(CreateSeparator(1));
                detailGrid.Children.Add(CreateSkeleton(2, 30, placeholderColor));
                detailGrid.Children.Add(CreateSeparator(3));
                // All three counters go into row 4, which CreateCounterLabel sets, and are told
                // apart only by horizontal alignment: left, centre and right.
                detailGrid.Children.Add(CreateCounterLabel(LayoutOptions.Start, "\uF06E", placeholderColor));
                detailGrid.Children.Add(CreateCounterLabel(LayoutOptions.Center, "\uF019", placeholderColor));
                detailGrid.Children.Add(CreateCounterLabel(LayoutOptions.End, "\uF005", placeholderColor));
                detailGrid.Children.Add(CreateSeparator(5));

                // The taller bar in the last row stands in for a button, and its margin keeps it
                // inset from the frame edges.
                SkeletonView buttonSkeleton = CreateSkeleton(6, 50, placeholderColor);
                buttonSkeleton.Margin = new Thickness(10);
                detailGrid.Children.Add(buttonSkeleton);

                Frame frame = new Frame
                {
                    Content = new StackLayout
                    {
                        Children = { detailGrid }
                    }
                };
                frame.SetDynamicResource(VisualElement.StyleProperty, "DefaultFrameStyle");

                // The frame stays in the default row 0, so it keeps its natural height at the top
                // while the Star row takes up the rest of the space.
                Grid grid = new Grid
                {
                    RowDefinitions =
                    {
                        new RowDefinition { Height = GridLength.Auto },
                        new RowDefinition { Height = GridLength.Star }
                    },
                    Padding = new Thickness(16, 8)
                };
                grid.Children.Add(frame);

                // The outer grid is returned typed as object.
                return grid;
            }

            private static SkeletonView CreateSkeleton(int row, double height, Color color)
            {
                SkeletonView skeleton = new SkeletonView
                {
                    HeightRequest = height,
                    CornerRadius = 6,
                    BackgroundColor = color
                };
                // Grid.Row is an attached property, and the parent grid reads it when the view is
                // added.
                Grid.SetRow(skeleton, row);
                return skeleton;
            }

            private static BoxView CreateSeparator(int row)
            {
                BoxView separator = new BoxView
                {
                    HeightRequest = 1
                };
                Grid.SetRow(separator, row);
                separator.SetDynamicResource(BoxView.ColorProperty, "SeparatorColor");
                return separator;
            }

            private static Label CreateCounterLabel(LayoutOptions horizontalOptions, string icon, Color placeholderColor)
            {
                // The icon is a glyph from the FontAwesomeSolid font family, coloured by the
                // Primary resource.
                Span iconSpan = new Span
                {
                    FontFamily = "FontAwesomeSolid",
                    Text = icon
                };
                iconSpan.SetDynamicResource(Span.TextColorProperty, "Primary");

                // After the icon and a three-space gap, a span of sixteen spaces with a grey
                // background forms a bar where the count would go, and its width follows the
                // medium font size.
                Label label = new Label
                {
                    HorizontalOptions = horizontalOptions,
                    FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label)),
                    FormattedText = new FormattedString
                    {
                        Spans =
                        {
                            iconSpan,
                            new Span { Text = "   " },
                            new Span
                            {
                                BackgroundColor = placeholderColor,
                                Text = "                "
                            }
                        }
                    }
                };
                // Row 4 is fixed here and matches the counter row of the grid built in
                // LoadDataTemplate.
                Grid.SetRow(label, 4);
                return label;
            }
        }
    }
}
