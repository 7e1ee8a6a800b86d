/*
 * Builds a skeleton placeholder card from grey blocks and theme-colored separator lines, returned
 * as a DataTemplate. The inner grid follows a card shape: a header bar, a separator, two bars, a
 * gap, another separator, then two side-by-side blocks split by a thin vertical line. Styles and
 * separator colors are looked up by resource key with SetDynamicResource, so they update when
 * those resources change.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Zalravel.MemoCard.Views.Overviews
{
	public partial class PrivateCardSetPage : ContentPage
	{
		public DataTemplate LoadDataTemplate()
		{
			// The factory lambda runs each time the template is instantiated, so each use gets its
			// own controls and none are shared.
			return new DataTemplate(() =>
			{
				var skeletonColor = Color.FromHex("#A7A7A7");

				var contentGrid = new
				  Grid
				{
					// Row indices are 0 header, 1 separator, 2 and 3 bars, 4 a 10-unit gap, 5
					// separator, and 6 a star row that takes the remaining height.
					RowDefinitions =
					{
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

				// With the (view, left, right, top, bottom) overload, columns 0 to 3 (exclusive)
				// cover all three columns, and rows 0 to 1 cover row 0 only.
				contentGrid.Children.Add(new Controls.SkeletonView {
					HeightRequest = 30, CornerRadius=6,
					BackgroundColor=skeletonColor}, 0, 3, 0, 1);

				var topSeparator = new
				  BoxView { HeightRequest=1 };
				topSeparator.SetDynamicResource(BoxView.ColorProperty, "SeparatorColor");
				contentGrid.Children.Add(topSeparator, 0, 3, 1, 2);

				contentGrid.Children.Add(new Controls.SkeletonView {
					HeightRequest = 30, CornerRadius=6,
					BackgroundColor=skeletonColor}, 0, 3, 2, 3);

				contentGrid.Children.Add(new Controls.SkeletonView {
					HeightRequest = 30,  CornerRadius=6,
					BackgroundColor=skeletonColor}, 0, 3, 3, 4);

				var bottomSeparator = new
				  BoxView { HeightRequest=1 };
				bottomSeparator.SetDynamicResource(BoxView.ColorProperty, "SeparatorColor");
				contentGrid.Children.Add(bottomSeparator, 0, 3, 5, 6);

				// This overload places the view at column 0, row 6; with no HeightRequest, it
				// fills the star row.
				contentGrid.Children.Add(new Controls.SkeletonView { CornerRadius=6,
					BackgroundColor=skeletonColor}, 0, 6);

				var columnSeparator = new
				  BoxView();
				columnSeparator.SetDynamicResource(BoxView.ColorProperty, "SeparatorColor");
				// Column 1 is one unit wide, so this BoxView shows as a vertical dividing line.
				contentGrid.Children.Add(columnSeparator, 1, 6);

				contentGrid.Children.Add(new Controls.SkeletonView { CornerRadius=6,
					BackgroundColor=skeletonColor}, 2, 6);

				var settingsGrid = new
				  Grid
				{
					Children =
					{
						contentGrid
					}
				};
				settingsGrid.SetDynamicResource(VisualElement.StyleProperty, "SettingsGridStyle");

				var frame = new
				  Frame
				{
					Content = new StackLayout
					{
						Children =
						{
							settingsGrid
						}
					}
				};
				frame.SetDynamicResource(VisualElement.StyleProperty, "DefaultFrameStyle");

				var content = new
				  Grid
				{
					// A single auto row sizes to the frame, and the padding adds 16 on the left
					// and right and 8 on the top and bottom.
					RowDefinitions =
					{
						new RowDefinition { Height = GridLength.Auto }
					},
					Padding = new Thickness(16, 8),
					Children =
					{
						frame
					}
				};

				return content;
			});
		}
	}
}
