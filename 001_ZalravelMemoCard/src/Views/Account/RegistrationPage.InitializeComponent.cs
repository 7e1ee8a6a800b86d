/*
 * Builds the registration page's interface in code: a scrolling grid with a logo, a title, a
 * gender picker, four text entries each followed by an error label, an agreement label and a
 * register button. Texts come from translation bindings, looks come from dynamic style resources,
 * and inputs bind to view-model paths. Each entry and the picker run their validation command when
 * they lose focus.
 */
using System;
using System.Runtime.CompilerServices;
using Acr.UserDialogs;
using Microsoft.Extensions.DependencyInjection;
using Zalravel.MemoCard.Contracts.Models;
using Zalravel.MemoCard.Helpers.Behaviors;
using Zalravel.MemoCard.Helpers.Converters;
using Zalravel.MemoCard.Helpers.Resource;
using Zalravel.MemoCard.ViewModels.Account;
using Xamarin.CommunityToolkit.Behaviors;
using Xamarin.CommunityToolkit.ObjectModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Zalravel.MemoCard.Views.Account
{
    /// <summary>
    /// A registration page class.
    /// </summary>
    /// <seealso cref="Xamarin.Forms.ContentPage" />
    public partial class RegistrationPage : ContentPage
    {
        /// <summary>
        /// Rows are placed by index, so rows 2 and 14 stay empty as fixed spacers of 30 and 15.
        /// Only the password entry gets the Completed handler.
        /// </summary>
        private void InitializeComponent()
        {
            var inverseBoolConverter = new InverseBoolConverter();
            var firstValidationErrorConverter = new FirstValidationErrorConverter();
            Resources = new ResourceDictionary
            {
                { "InverseBoolConverter", inverseBoolConverter },
                { "FirstValidationErrorConverter", firstValidationErrorConverter }
            };

            Xamarin.Forms.PlatformConfiguration.iOSSpecific.Page.SetUseSafeArea(this, true);
            SetBinding(TitleProperty, Translate("NewAccount"));
            Visual = VisualMarker.Material;
            SetDynamicResource(StyleProperty, "BasePage");
            Shell.SetNavBarHasShadow(this, false);
            Shell.SetPresentationMode(this, PresentationMode.Animated);
            Shell.SetFlyoutBehavior(this, FlyoutBehavior.Flyout);

            var grid = new Grid
            {
                RowDefinitions = (RowDefinitionCollection)new RowDefinitionCollectionTypeConverter()
                    .ConvertFromInvariantString("*, Auto, 30,Auto, Auto, Auto, Auto, Auto, Auto, Auto, Auto, Auto, Auto, Auto, 15, Auto"),
                Padding = new Thickness(40, 0, 40, 40)
            };

            var logoImage = new Image { Aspect = Aspect.AspectFit };
            logoImage.SetDynamicResource(StyleProperty, "LoginImage");
            AddToRow(grid, logoImage, 0);

            var titleLabel = new Label
            {
                FontSize = Device.GetNamedSize(NamedSize.Title, typeof(Label)),
                FontFamily = "FontRobotoRegular"
            };
            titleLabel.SetDynamicResource(Label.TextColorProperty, "SecondaryFontColor");
            titleLabel.SetBinding(Label.TextProperty, Translate("NewAccount"));
            AddToRow(grid, titleLabel, 1);

            var genderPicker = new Picker();
            genderPicker.SetBinding(Picker.TitleProperty, Translate("Gender"));
            genderPicker.SetBinding(Picker.ItemsSourceProperty, "GenderTypes");
            genderPicker.ItemDisplayBinding = new Binding("Type");
            genderPicker.SetBinding(Picker.SelectedItemProperty, "SelectedGender", BindingMode.TwoWay);
            genderPicker.SetDynamicResource(StyleProperty, "PickerStyle");
            var validateGenderOnUnfocus = new EventToCommandBehavior { EventName = "Unfocused" };
            validateGenderOnUnfocus.SetBinding(EventToCommandBehavior.CommandProperty, "ValidateGenderCommand");
            genderPicker.Behaviors.Add(validateGenderOnUnfocus);
            AddToRow(grid, genderPicker, 3);

            AddToRow(grid, CreateErrorLabel("Gender", firstValidationErrorConverter, inverseBoolConverter), 4);

            var firstNameEntry = CreateEntry("FirstName", "Firstname", Keyboard.Default, ReturnType.Next, "ValidateFirstNameCommand");
            AddToRow(grid, firstNameEntry, 5);
            AddToRow(grid, CreateErrorLabel("FirstName", firstValidationErrorConverter, inverseBoolConverter), 6);

            var lastNameEntry = CreateEntry("LastName", "Lastname", Keyboard.Default, ReturnType.Next, "ValidateLastNameCommand");
            AddToRow(grid, lastNameEntry, 7);
            AddToRow(grid, CreateErrorLabel("LastName", firstValidationErrorConverter, inverseBoolConverter), 8);

            var emailEntry = CreateEntry("EmailAddress", "EmailAddress", Keyboard.Email, ReturnType.Next, "ValidateEmailAddressCommand");
            AddToRow(grid, emailEntry, 9);
            AddToRow(grid, CreateErrorLabel("EmailAddress", firstValidationErrorConverter, inverseBoolConverter), 10);

            var passwordEntry = CreateEntry("Password", "Password", Keyboard.Default, ReturnType.Send, "ValidatePasswordCommand");
            passwordEntry.IsPassword = true;
            passwordEntry.Completed += Entry_OnCompleted;
            AddToRow(grid, passwordEntry, 11);
            AddToRow(grid, CreateErrorLabel("Password", firstValidationErrorConverter, inverseBoolConverter), 12);

            var agreementText = new FormattedString();
            var agreementStart = new Span { FontFamily = "FontRobotoRegular" };
            agreementStart.SetBinding(Span.TextProperty, Translate("AgreePrivacyAndUserAgreement"));
            agreementStart.SetDynamicResource(Span.TextColorProperty, "Secondary");
            agreementText.Spans.Add(agreementStart);
            agreementText.Spans.Add(new Span { Text = "  " });
            var agreementLink = new Span
            {
                FontFamily = "FontRobotoRegular",
                TextDecorations = TextDecorations.Underline
            };
            agreementLink.SetBinding(Span.TextProperty, Translate("AgreePrivacyAndUserAgreementLink"));
            agreementLink.SetDynamicResource(Span.ForegroundColorProperty, "Primary");
            agreementText.Spans.Add(agreementLink);
            var agreementEnd = new Span { FontFamily = "FontRobotoRegular" };
            agreementEnd.SetBinding(Span.TextProperty, Translate("AgreePrivacyAndUserAgreementEnd"));
            agreementEnd.SetDynamicResource(Span.TextColorProperty, "Secondary");
            agreementText.Spans.Add(agreementEnd);

            var agreementLabel = new Label { FormattedText = agreementText };
            var openAgreementTap = new TapGestureRecognizer();
            openAgreementTap.SetBinding(TapGestureRecognizer.CommandProperty, "ExecuteOpenAgbCommand");
            agreementLabel.GestureRecognizers.Add(openAgreementTap);
            AddToRow(grid, agreementLabel, 13);

            var registerButton = new Button();
            registerButton.SetBinding(Button.TextProperty, Translate("Register"));
            registerButton.SetBinding(Button.CommandProperty, "ExecuteRegisterCommand");
            registerButton.SetDynamicResource(StyleProperty, "PrimaryColorBorderButton");
            AddToRow(grid, registerButton, 15);

            Content = new ScrollView { Content = grid };
        }

        private static BindingBase Translate(string key)
        {
            // Each call makes a fresh binding for the key, passing null as the service provider.
            return ((IMarkupExtension<BindingBase>)new TranslateExtensions { Text = key }).ProvideValue(null);
        }

        private static void AddToRow(Grid grid, View view, int row)
        {
            Grid.SetRow(view, row);
            grid.Children.Add(view);
        }

        private static Entry CreateEntry(string field, string placeholderKey, Keyboard keyboard, ReturnType returnType, string validateCommandPath)
        {
            var entry = new Entry
            {
                Keyboard = keyboard,
                ReturnType = returnType
            };
            // For field "EmailAddress" the path is "EmailAddress.Value"; two-way mode writes typed
            // text back to the view model.
            entry.SetBinding(Entry.TextProperty, field + ".Value", BindingMode.TwoWay);
            entry.SetBinding(Entry.PlaceholderProperty, Translate(placeholderKey));
            entry.SetDynamicResource(StyleProperty, "EntryStyle");

            var validateOnUnfocus = new EventToCommandBehavior { EventName = "Unfocused" };
            validateOnUnfocus.SetBinding(EventToCommandBehavior.CommandProperty, validateCommandPath);
            entry.Behaviors.Add(validateOnUnfocus);

            var lineValidation = new EntryLineValidationBehaviour();
            // Follows the same IsValid flag that drives the matching error label's visibility.
            lineValidation.SetBinding(EntryLineValidationBehaviour.IsValidProperty, field + ".IsValid");
            entry.Behaviors.Add(lineValidation);

            return entry;
        }

        private static Label CreateErrorLabel(string field, IValueConverter errorConverter, IValueConverter inverseBoolConverter)
        {
            var label = new Label();
            label.SetBinding(Label.TextProperty, field + ".Errors", converter: errorConverter);
            // Visibility is IsValid passed through the given converter, so with the inverse
            // converter the label shows only while the field is invalid.
            label.SetBinding(IsVisibleProperty, field + ".IsValid", converter: inverseBoolConverter);
            label.SetDynamicResource(Label.TextColorProperty, "ErrorColor");
            return label;
        }
    }
}
