/*
 * Builds in code the placeholder card shown while public card sets load: a padded root grid holds
 * a styled frame, which holds a seven-row, three-column grid of gray rounded skeleton bars and
 * themed separators. LoadSkeletonTemplate assembles the tree. CreateSkeleton and CreateSeparator
 * each make one element and place it by row, column and span. Frame, grid style and separator
 * color come from dynamic resources, so they follow resource changes at runtime.
 */
using Zalravel.MemoCard.Controls;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Zalravel.MemoCard.Views.Overviews
{
    public partial class PublicCardSetPage : ContentPage
    {
        /// <summary>
        /// One fixed gray for every skeleton bar; unlike the separators, it does not come from a
        /// resource.
        /// </summary>
        private static readonly Color SkeletonColor = Color.FromHex("#A7A7A7");

        // Placeholder entry shown while the public card sets are loading.
        private static object LoadSkeletonTemplate()
        {
            // Rows 0, 2 and 3 are auto-sized and hold 30-unit bars. Rows 1 and 5 hold 1-unit
            // separators. Row 4 stays empty as a 10-unit gap. Star row 6 takes the remaining
            // height.
            var itemGrid = new Grid
            {
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = 1 },
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = 10 },
                    new RowDefinition { Height = 1 },
                    new RowDefinition { Height = GridLength.Star }
                },
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = GridLength.Star },
                    new ColumnDefinition { Width = 1 },
                    new ColumnDefinition { Width = GridLength.Star }
                }
            };

            var titleSkeleton = CreateSkeleton(0, 0, 3);
            titleSkeleton.HeightRequest = 30d;
            itemGrid.Children.Add(titleSkeleton);

            itemGrid.Children.Add(CreateSeparator(1, 0, 3, 1d));

            var firstLineSkeleton = CreateSkeleton(2, 0, 3);
            firstLineSkeleton.HeightRequest = 30d;
            itemGrid.Children.Add(firstLineSkeleton);

            var secondLineSkeleton = CreateSkeleton(3, 0, 3);
            secondLineSkeleton.HeightRequest = 30d;
            itemGrid.Children.Add(secondLineSkeleton);

            itemGrid.Children.Add(CreateSeparator(5, 0, 3, 1d));

            // Row 6 bars set no HeightRequest, so they fill the star row, one on each side of the
            // 1-unit middle column.
            itemGrid.Children.Add(CreateSkeleton(6, 0, 1));
            // With null height, no HeightRequest is set, so this separator stretches over row 6 as
            // a vertical divider.
            itemGrid.Children.Add(CreateSeparator(6, 1, 1, null));
            itemGrid.Children.Add(CreateSkeleton(6, 2, 1));

            var settingsGrid = new Grid();
            settingsGrid.SetDynamicResource(VisualElement.StyleProperty, "SettingsGridStyle");
            settingsGrid.Children.Add(itemGrid);

            var stackLayout = new StackLayout();
            stackLayout.Children.Add(settingsGrid);

            var frame = new Frame { Content = stackLayout };
            frame.SetDynamicResource(VisualElement.StyleProperty, "DefaultFrameStyle");

            // Padding is 16 left and right, 8 top and bottom around the frame.
            var rootGrid = new Grid
            {
                RowDefinitions = { new RowDefinition { Height = GridLength.Auto } },
                Padding = new Thickness(16d, 8d)
            };
            rootGrid.Children.Add(frame);

            return rootGrid;
        }

        private static SkeletonView CreateSkeleton(int row, int column, int columnSpan)
        {
            var skeleton = new SkeletonView { BackgroundColor = SkeletonColor };
            skeleton.SetValue(BoxView.CornerRadiusProperty, new CornerRadius(6));
            Grid.SetRow(skeleton, row);
            Grid.SetColumn(skeleton, column);
            Grid.SetColumnSpan(skeleton, columnSpan);
            return skeleton;
        }

        private static BoxView CreateSeparator(int row, int column, int columnSpan, double? heightRequest)
        {
            var separator = new BoxView();
            Grid.SetRow(separator, row);
            Grid.SetColumn(separator, column);
            Grid.SetColumnSpan(separator, columnSpan);
            // Only a given height is applied; null leaves the height to the grid cell.
            if (heightRequest.HasValue)
            {
                separator.HeightRequest = heightRequest.Value;
            }
            separator.SetDynamicResource(BoxView.ColorProperty, "SeparatorColor");
            return separator;
        }
    }
}
