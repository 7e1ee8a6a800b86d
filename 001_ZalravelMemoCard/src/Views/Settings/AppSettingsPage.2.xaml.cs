using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Zalravel.MemoCard.ViewModels.Settings;
using Xamarin.CommunityToolkit.ObjectModel;
using Zalravel.MemoCard.Contracts.Models.Setting.App;

namespace Zalravel.MemoCard.Views.Settings
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AppSettingsPage : ContentPage
    {
        /// <summary>
        /// Created in code by InitializeComponent rather than looked up by name, so it stays null
        /// until that method has run.
        /// </summary>
        private Label LanguageSetting;

        private void InitializeComponent()
        {
            var busyIndicator = new ActivityIndicator();
            busyIndicator.SetBinding(ActivityIndicator.IsRunningProperty, nameof(AppSettingsViewModel.IsBusy));
            busyIndicator.SetBinding(VisualElement.IsVisibleProperty, nameof(AppSettingsViewModel.IsBusy));

            var busyOverlay = new Grid
            {
                Children = { busyIndicator }
            };
            busyOverlay.SetBinding(VisualElement.IsVisibleProperty, nameof(AppSettingsViewModel.IsBusy));

            var themeSystem = CreateThemeOption(nameof(AppSettingsViewModel.ThemeSystem), 0);
            var themeLight = CreateThemeOption(nameof(AppSettingsViewModel.ThemeLight), 1);
            var themeDark = CreateThemeOption(nameof(AppSettingsViewModel.ThemeDark), 2);

            LanguageSetting = new Label();

            var languages = new CollectionView
            {
                SelectionMode = SelectionMode.Single
            };
            languages.SetBinding(ItemsView.ItemsSourceProperty, nameof(AppSettingsViewModel.Languages));
            languages.SetBinding(SelectableItemsView.SelectedItemProperty, nameof(AppSettingsViewModel.SelectedLanguage));
            languages.SetBinding(SelectableItemsView.SelectionChangedCommandProperty, nameof(AppSettingsViewModel.ExecuteChangeLanguageCommand));

            var settings = new StackLayout
            {
                Children =
                {
                    themeSystem,
                    themeLight,
                    themeDark,
                    LanguageSetting,
                    languages
                }
            };

            Content = new Grid
            {
                Children =
                {
                    settings,
                    busyOverlay
                }
            };
        }

        /// <summary>
        /// Theme numbers passed in are 0 system, 1 light, 2 dark.
        /// </summary>
        private View CreateThemeOption(string isCheckedPath, int theme)
        {
            // InputTransparent lets taps fall through to the row, so the theme changes only
            // through the row's command with its theme number.
            var radioButton = new RadioButton
            {
                InputTransparent = true
            };
            radioButton.SetBinding(RadioButton.IsCheckedProperty, isCheckedPath);

            var tapGesture = new TapGestureRecognizer
            {
                CommandParameter = theme
            };
            tapGesture.SetBinding(TapGestureRecognizer.CommandProperty, nameof(AppSettingsViewModel.ExecuteChangeTheme));

            var row = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Children = { radioButton }
            };
            row.GestureRecognizers.Add(tapGesture);
            return row;
        }
    }
}
