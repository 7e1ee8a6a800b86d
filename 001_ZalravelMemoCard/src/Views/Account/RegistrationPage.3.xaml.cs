using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Zalravel.MemoCard.ViewModels.Account;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Zalravel.MemoCard.Views.Account
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RegistrationPage : ContentPage
    {
        public RegistrationPage()
        {
            InitializeComponent();
            // Runs after InitializeComponent because the named controls are only assigned there
            // and would be null before it.
            ApplyBindings();
        }

        private void ApplyBindings()
        {
            GenderPicker.SetBinding(Picker.ItemsSourceProperty, nameof(RegistrationViewModel.GenderTypes));
            GenderPicker.SetBinding(Picker.SelectedItemProperty, nameof(RegistrationViewModel.SelectedGender));
            BindValidation(ErrorMessageGender, nameof(RegistrationViewModel.Gender));

            // Paths are relative to the page's BindingContext, and ".Value" reaches into the field
            // object rather than replacing it.
            FirstNameEntry.SetBinding(Entry.TextProperty, nameof(RegistrationViewModel.FirstName) + ".Value");
            BindValidation(ErrorMessageFirstName, nameof(RegistrationViewModel.FirstName));

            LastNameEntry.SetBinding(Entry.TextProperty, nameof(RegistrationViewModel.LastName) + ".Value");
            BindValidation(ErrorMessageLastName, nameof(RegistrationViewModel.LastName));

            EmailEntry.SetBinding(Entry.TextProperty, nameof(RegistrationViewModel.EmailAddress) + ".Value");
            BindValidation(ErrorMessageEmail, nameof(RegistrationViewModel.EmailAddress));

            PasswordEntry.SetBinding(Entry.TextProperty, nameof(RegistrationViewModel.Password) + ".Value");
            BindValidation(ErrorMessagePassword, nameof(RegistrationViewModel.Password));

            var openAgbGesture = new TapGestureRecognizer();
            openAgbGesture.SetBinding(TapGestureRecognizer.CommandProperty, nameof(RegistrationViewModel.ExecuteOpenAgbCommand));
            ErrorMessageAgbSwitch.GestureRecognizers.Add(openAgbGesture);

            RegisterButton.SetBinding(Button.CommandProperty, nameof(RegistrationViewModel.ExecuteRegisterCommand));
        }

        private static void BindValidation(Label errorLabel, string propertyName)
        {
            // Shows only the first message of Errors, and a null or empty list gives a null text,
            // so the label is blank.
            errorLabel.SetBinding(Label.TextProperty, new Binding(propertyName + ".Errors", converter: new FirstErrorConverter()));

            var validTrigger = new DataTrigger(typeof(Label))
            {
                Binding = new Binding(propertyName + ".IsValid"),
                Value = true
            };
            // The label is hidden only while IsValid is true; when IsValid turns false the trigger
            // lifts and the label shows again.
            validTrigger.Setters.Add(new Setter { Property = VisualElement.IsVisibleProperty, Value = false });
            errorLabel.Triggers.Add(validTrigger);
        }

        private sealed class FirstErrorConverter : IValueConverter
        {
            public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
            {
                return (value as IEnumerable<string>)?.FirstOrDefault();
            }

            public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
            {
                // Label text bindings are one-way by default, so this is never called.
                throw new NotSupportedException();
            }
        }
    }
}
