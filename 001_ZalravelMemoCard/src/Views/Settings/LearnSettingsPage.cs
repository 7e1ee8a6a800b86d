/*
 * Builds the learning-settings page in code and binds it to a view model that is resolved from the
 * service container. A busy spinner and a scroll view share one grid cell, and the view model's
 * IsBusy shows one and hides the other. Inside the scroll view are a vibration switch and three
 * pickers, all bound to view-model members by property-path strings. Titles and labels take their
 * text from translation bindings.
 */
using Microsoft.Extensions.DependencyInjection;
using Zalravel.MemoCard.Core.Service;
using Zalravel.MemoCard.Helpers.Resource;
using Zalravel.MemoCard.ViewModels.Settings;
using Xamarin.CommunityToolkit.Behaviors;
using Xamarin.CommunityToolkit.Converters;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Switch = Xamarin.Forms.Switch;

namespace Zalravel.MemoCard.Views.Settings
{
    public partial class LearnSettingsPage : ContentPage
    {
        /// <summary>
        /// Kept as fields so the switch and the pickers can name them as their accessibility
        /// labels; they must exist before those controls are built.
        /// </summary>
        private Label VibratingOnError, ShuffleQuestion, LearningDirection, WriteAnswer;

        /// <summary>
        /// Resolved once per page instance; GetRequiredService throws if the view model is not
        /// registered.
        /// </summary>
        private LearnSettingsViewModel ViewModel { get; } = Container.Current.Services.GetRequiredService<LearnSettingsViewModel>();

        public LearnSettingsPage()
        {
            InitializeComponent();

            // Set after the tree is built, so every string-path binding in it resolves against
            // this view model.
            BindingContext = ViewModel;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            ViewModel.OnAppearing();
        }

        /// <summary>
        /// Resources is replaced with the converter first, because the scroll view's visibility
        /// binding fetches it through FindStaticResource. Styles fetched that way are fixed once,
        /// while SetDynamicResource follows later theme changes.
        /// </summary>
        private void InitializeComponent()
        {
            VibratingOnError = new Label { StyleId = "VibratingOnError" };
            ShuffleQuestion = new Label { StyleId = "ShuffleQuestion" };
            LearningDirection = new Label { StyleId = "LearningDirection" };
            WriteAnswer = new Label { StyleId = "WriteAnswer" };

            Resources = new ResourceDictionary
            {
                { "InvertedBoolConverter", new InvertedBoolConverter() }
            };
            SetValue(Xamarin.Forms.PlatformConfiguration.iOSSpecific.Page.UseSafeAreaProperty, true);
            SetBinding(TitleProperty, Translate("LearnSettings"));
            Visual = VisualMarker.Material;
            SetDynamicResource(StyleProperty, "BasePage");
            SetDynamicResource(BackgroundColorProperty, "PageBackGroundColor");
            Shell.SetNavBarHasShadow(this, true);

            var rootGrid = new Grid
            {
                ColumnDefinitions = { new ColumnDefinition { Width = GridLength.Star } },
                RowDefinitions = { new RowDefinition { Height = GridLength.Star } }
            };

            var busyIndicator = new ActivityIndicator { VerticalOptions = LayoutOptions.CenterAndExpand };
            Grid.SetRow(busyIndicator, 0);
            busyIndicator.SetBinding(ActivityIndicator.IsRunningProperty, "IsBusy");
            busyIndicator.SetBinding(IsVisibleProperty, "IsBusy");
            rootGrid.Children.Add(busyIndicator);

            var scrollView = new ScrollView();
            Grid.SetRow(scrollView, 0);
            scrollView.SetBinding(IsVisibleProperty, new Binding("IsBusy", converter: (IValueConverter)FindStaticResource("InvertedBoolConverter")));

            var contentGrid = new Grid { Padding = new Thickness(8d) };
            contentGrid.ColumnDefinitions.Add(new ColumnDefinition
            {
                Width = new OnIdiom<GridLength> { Phone = GridLength.Auto, Default = new GridLength(0.05, GridUnitType.Star) }
            });
            contentGrid.ColumnDefinitions.Add(new ColumnDefinition
            {
                Width = new OnIdiom<GridLength> { Phone = GridLength.Star, Default = new GridLength(0.9, GridUnitType.Star) }
            });
            contentGrid.ColumnDefinitions.Add(new ColumnDefinition
            {
                Width = new OnIdiom<GridLength> { Phone = GridLength.Auto, Default = new GridLength(0.05, GridUnitType.Star) }
            });

            var settingsLayout = new StackLayout();
            Grid.SetColumn(settingsLayout, 1);

            // General settings
            var settingsTitle = new Label { Margin = new Thickness(0d) };
            settingsTitle.SetDynamicResource(StyleProperty, "SettingsViewStyle");
            settingsTitle.SetBinding(Label.TextProperty, Translate("Settings"));
            settingsLayout.Children.Add(settingsTitle);

            var vibrationGrid = CreateSettingsGrid();
            vibrationGrid.Style = (Style)FindStaticResource("SettingsGridStyle");

            Grid.SetRow(VibratingOnError, 0);
            Grid.SetColumn(VibratingOnError, 0);
            VibratingOnError.Style = (Style)FindStaticResource("SettingViewStandardStyle");
            VibratingOnError.SetBinding(Label.TextProperty, Translate("VibrationCheckWrongAnswer"));
            vibrationGrid.Children.Add(VibratingOnError);

            var vibrationSwitch = new Switch();
            Grid.SetRow(vibrationSwitch, 0);
            Grid.SetColumn(vibrationSwitch, 1);
            vibrationSwitch.SetBinding(Switch.IsToggledProperty, "IsVibrationActive");
            AutomationProperties.SetLabeledBy(vibrationSwitch, VibratingOnError);
            VisualStateManager.GetVisualStateGroups(vibrationSwitch).Add(new VisualStateGroup
            {
                Name = "CommonStates",
                States =
                {
                    new VisualState
                    {
                        Name = "On",
                        Setters =
                        {
                            new Setter { Property = Switch.ThumbColorProperty, Value = new Xamarin.Forms.Internals.DynamicResource("Primary") }
                        }
                    },
                    new VisualState
                    {
                        Name = "Off",
                        Setters =
                        {
                            new Setter { Property = Switch.ThumbColorProperty, Value = new Xamarin.Forms.Internals.DynamicResource("Gray-300") }
                        }
                    }
                }
            });
            vibrationGrid.Children.Add(vibrationSwitch);

            var vibrationFrame = new Frame
            {
                Style = (Style)FindStaticResource("DefaultFrameStyle"),
                Content = new StackLayout { Children = { vibrationGrid } }
            };
            settingsLayout.Children.Add(vibrationFrame);

            // Learning settings
            var learnTitle = new Label();
            learnTitle.SetDynamicResource(StyleProperty, "SettingsViewStyle");
            learnTitle.SetBinding(Label.TextProperty, Translate("LearnSettings"));
            settingsLayout.Children.Add(learnTitle);

            var learnGrid = CreateSettingsGrid();
            learnGrid.SetDynamicResource(StyleProperty, "SettingsGridStyle");

            AddSettingLabel(learnGrid, ShuffleQuestion, 0, "ShouldShuffleQuestion");
            learnGrid.Children.Add(CreateModePicker(0, ShuffleQuestion, "ShuffleMode", "ShuffleModeName", "SelectedShuffleMode", "ExecuteChangeShuffleMode"));

            AddSettingLabel(learnGrid, LearningDirection, 1, "LearningDirection");
            learnGrid.Children.Add(CreateModePicker(1, LearningDirection, "ReverseMode", "ReverseModeName", "SelectedReverseMode", "ExecuteChangeReverseMode"));

            AddSettingLabel(learnGrid, WriteAnswer, 2, "WriteAnswer");
            learnGrid.Children.Add(CreateModePicker(2, WriteAnswer, "WriteMode", "WriteModeName", "SelectedWriteMode", "ExecuteChangeWriteMode"));

            var learnFrame = new Frame
            {
                Content = new StackLayout { Children = { learnGrid } }
            };
            learnFrame.SetDynamicResource(StyleProperty, "DefaultFrameStyle");
            settingsLayout.Children.Add(learnFrame);

            contentGrid.Children.Add(settingsLayout);
            scrollView.Content = contentGrid;
            rootGrid.Children.Add(scrollView);

            Content = rootGrid;
        }

        /// <summary>
        /// Looks in page resources first, then application resources; a missing key yields null,
        /// which callers cast and use as is.
        /// </summary>
        private object FindStaticResource(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
            {
                return value;
            }
            if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
            {
                return value;
            }
            return null;
        }

        private static BindingBase Translate(string key)
        {
            return ((IMarkupExtension<BindingBase>)new TranslateExtensions { Text = key }).ProvideValue(null);
        }

        /// <summary>
        /// Two equal columns (label, control) and four auto-height rows; the learning grid fills
        /// rows 0–2.
        /// </summary>
        private static Grid CreateSettingsGrid()
        {
            return new Grid
            {
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = GridLength.Star },
                    new ColumnDefinition { Width = GridLength.Star }
                },
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto }
                }
            };
        }

        private static void AddSettingLabel(Grid grid, Label label, int row, string textKey)
        {
            Grid.SetRow(label, row);
            Grid.SetColumn(label, 0);
            label.SetDynamicResource(StyleProperty, "SettingViewStandardStyle");
            label.SetBinding(Label.TextProperty, Translate(textKey));
            grid.Children.Add(label);
        }

        /// <summary>
        /// For example, row 0 binds ItemsSource to ShuffleMode, shows each item's ShuffleModeName,
        /// and two-way binds SelectedShuffleMode.
        /// </summary>
        private static Picker CreateModePicker(int row, Label label, string itemsPath, string displayPath, string selectedPath, string commandPath)
        {
            var picker = new Picker { ItemDisplayBinding = new Binding(displayPath) };
            Grid.SetRow(picker, row);
            Grid.SetColumn(picker, 1);
            AutomationProperties.SetLabeledBy(picker, label);
            picker.SetBinding(Picker.ItemsSourceProperty, itemsPath);
            // Two-way: a pick writes back to the view model; the choice is only saved when the
            // picker loses focus and the bound command runs.
            picker.SetBinding(Picker.SelectedItemProperty, selectedPath, BindingMode.TwoWay);
            // On iOS the selection is applied as the wheel moves rather than when the picker is
            // dismissed.
            picker.SetValue(Xamarin.Forms.PlatformConfiguration.iOSSpecific.Picker.UpdateModeProperty, Xamarin.Forms.PlatformConfiguration.iOSSpecific.UpdateMode.Immediately);
            picker.SetDynamicResource(StyleProperty, "SettingsPicker");

            var unfocusedBehavior = new EventToCommandBehavior { EventName = "Unfocused" };
            unfocusedBehavior.SetBinding(EventToCommandBehavior.CommandProperty, commandPath);
            picker.Behaviors.Add(unfocusedBehavior);

            return picker;
        }
    }
}
