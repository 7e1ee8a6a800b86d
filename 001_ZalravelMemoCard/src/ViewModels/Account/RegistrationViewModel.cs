/*
 * Drives the registration form: the constructor fills the two gender choices, creates one
 * validatable string per input and attaches their rules, and the page binds to these through the
 * properties and commands. Each field can be checked on its own through its validate command,
 * while the register command checks all of them, tests connectivity, asks the identity service to
 * create the account and then shows the result. Analytics hear about the screen in OnAppearing and
 * about a successful sign-up in RegisterAsync. The selected gender object is copied into the
 * Gender validatable string, so the same not-empty rule covers it as covers the text fields.
 */
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Threading.Tasks;
using System.Windows.Input;
using Acr.UserDialogs;
using Zalravel.MemoCard.Contracts.Enums;
using Zalravel.MemoCard.Contracts.Models;
using Zalravel.MemoCard.Contracts.Services;
using Zalravel.MemoCard.Contracts.Services.Firebase;
using Zalravel.MemoCard.Helpers.Dialog;
using Zalravel.MemoCard.Helpers.Resource;
using Zalravel.MemoCard.Helpers.Validation.Roles;
using Zalravel.MemoCard.ViewModels.Base;
using Xamarin.CommunityToolkit.ObjectModel;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Zalravel.MemoCard.ViewModels.Account
{
    public class RegistrationViewModel : BaseViewModel
    {
        #region Properties

        #region Fields

        /// <summary>
        /// Holds the text of the selected gender so it can be validated like the text inputs; it is
        /// filled in ValidateGender.
        /// </summary>
        private Helpers.Validation.ValidatableObject<string> _gender;
        private Helpers.Validation.ValidatableObject<string> _firstName;
        private Helpers.Validation.ValidatableObject<string> _lastName;
        private Helpers.Validation.ValidatableObject<string> _emailAddress;
        private Helpers.Validation.ValidatableObject<string> _password;
        /// <summary>
        /// Options shown in the gender picker; set once in the constructor.
        /// </summary>
        private ObservableCollection<Contracts.Models.Gender> _genderTypes;
        private Contracts.Models.Gender _selectedGender;

        #endregion

        #region Services

        private readonly IIdentityService _identityService;
        private readonly IDialogHelper _dialogHelper;
        private readonly ILogService _logService;
        private readonly IFirebaseAnalyticsService _firebaseAnalyticsService; 

        #endregion

        #region GetterSetter
        public Helpers.Validation.ValidatableObject<string> Gender
        {
            get => _gender;
            private set
            {
                _gender = value;
                RaisePropertyChanged(() => Gender);
            }
        }

        public Helpers.Validation.ValidatableObject<string> FirstName
        {
            get => _firstName;
            private set
            {
                _firstName = value;
                RaisePropertyChanged(() => FirstName);
            }
        }

        public Helpers.Validation.ValidatableObject<string> LastName
        {
            get => _lastName;
            private set
            {
                _lastName = value;
                RaisePropertyChanged(() => LastName);
            }
        }

        public Helpers.Validation.ValidatableObject<string> EmailAddress
        {
            get => _emailAddress;
            private set
            {
                _emailAddress = value;
                RaisePropertyChanged(() => EmailAddress);
            }
        }

        public Helpers.Validation.ValidatableObject<string> Password
        {
            get => _password;
            private set
            {
                _password = value;
                RaisePropertyChanged(() => Password);
            }
        }
        public ObservableCollection<Contracts.Models.Gender> GenderTypes
        {
            get => _genderTypes;
            set
            {
                _genderTypes = value;
                RaisePropertyChanged(() => GenderTypes);
            }
        }
        /// <summary>
        /// Picker selection; its Id is what gets sent when the account is created.
        /// </summary>
        public Contracts.Models.Gender SelectedGender
        {
            get => _selectedGender;
            set
            {
                _selectedGender = value;
                RaisePropertyChanged(() => SelectedGender);
            }
        }


        #endregion
         #region Commands

        /// <summary>
        /// These properties are expression-bodied, so each read builds a new command object
        /// wrapping the same method.
        /// </summary>
        public ICommand ValidateEmailAddressCommand => new Command(() => ValidateEmailAddress());

        public ICommand ValidatePasswordCommand => new Command(() => ValidatePassword());

        public ICommand ValidateFirstNameCommand => new Command(() => ValidateFirstName());

        public ICommand ValidateLastNameCommand => new Command(() => ValidateLastName());

        public ICommand ValidateGenderCommand => new Command(() => ValidateGender());

        /// <summary>
        /// Async commands that await the task, so errors reach RegisterAsync's own catch block.
        /// </summary>
        public IAsyncCommand ExecuteRegisterCommand => new AsyncCommand(async () =>
        {
            await RegisterAsync();
        });

        public IAsyncCommand ExecuteOpenAgbCommand => new AsyncCommand(async () =>
        {
            await OpenAgbAsync();
        });

        #endregion

        #endregion

        #region Constructor

        public RegistrationViewModel(ILogService logService,
            IIdentityService identityService,
            IDialogHelper dialogHelper,
            IFirebaseAnalyticsService firebaseAnalyticsService)
        {
            _logService = logService;
            _identityService = identityService;
            _dialogHelper = dialogHelper;
            _firebaseAnalyticsService = firebaseAnalyticsService;

            // The backing field is assigned directly, so no change notification is raised; each
            // entry pairs the enum's integer value with the translated enum name, so Male gets the
            // Male value and its localized label.
            _genderTypes = new ObservableCollection<Gender>();
            GenderTypes.Add(new Gender
            {
                Id = (int) GenderType.Male,
                Type = nameof(GenderType.Male).GetTranslation()
            });

            GenderTypes.Add(new Gender
            {
                Id = (int) GenderType.Female,
                Type = nameof(GenderType.Female).GetTranslation()
            });

            // The validatable objects must exist before AddValidations runs, because it adds rules
            // to their Validations collections.
            EmailAddress = new Helpers.Validation.ValidatableObject<string>();
            Password = new Helpers.Validation.ValidatableObject<string>();
            FirstName = new Helpers.Validation.ValidatableObject<string>();
            LastName = new Helpers.Validation.ValidatableObject<string>();
            Gender = new Helpers.Validation.ValidatableObject<string>();
            AddValidations();
        }
        #endregion

        public void OnAppearing()
        {
            // Reports the screen with the signed-in user's id; with no user, the empty Guid string
            // is sent instead.
            _firebaseAnalyticsService.SetCurrentScreen("RegistrationPage", ((AppShell) Shell.Current).McUser?.UserId.ToString() ?? Guid.Empty.ToString());
        }

        #region Methods

        public async Task RegisterAsync()
        {
            try
            {
                // An invalid form returns quietly here; the error messages come from the
                // validatable objects themselves.
                if (ValidateForm())
                {
                    // With no connection, a toast is shown and no request is made.
                    if (IsConnected())
                    {
                        // Disposing the loading dialog when the block exits closes it, including
                        // when an exception escapes; the alerts below still appear while it is
                        // open.
                        using (var dialog = UserDialogs.Instance.Loading(nameof(Translation.LoadingCreateNewUser).GetTranslation()))
                        {
                            // The account is created with the current culture's two-letter
                            // language code as its last argument.
                            var payload = await _identityService.CreateUserAsync(SelectedGender.Id, Password.Value,
                                EmailAddress.Value, FirstName.Value, LastName.Value, CultureInfo.CurrentCulture.TwoLetterISOLanguageName);

                            if (payload.Success)
                            {
                                _firebaseAnalyticsService.LogEvent("sign_up", "userEmail",EmailAddress.Value);

                                // A blank server message is replaced by the translated default
                                // success text.
                                var message = string.IsNullOrWhiteSpace(payload.UserMessage) ? "RegistrationRequestSuccess".GetTranslation() : payload.UserMessage; 
                                await _dialogHelper.AlertAsync(nameof(Translation.InformationTitle).GetTranslation(), message, "OK");
                                // The leading slashes make this an absolute Shell route, so the
                                // login page replaces the current navigation stack.
                                await Shell.Current.GoToAsync("//Login");
                            }
                            else
                            {
                                // On failure only the server's message is shown and the user stays
                                // on the form.
                                await _dialogHelper.AlertAsync(nameof(Translation.InformationTitle).GetTranslation(), payload.UserMessage, "OK");
                            }
                        }
                    }
                    else
                    {
                        _dialogHelper.ShowNoConnectionToast(nameof(Translation.ErrorConnectionMessage).GetTranslation());
                    }
                }
            }
            catch (Exception e)
            {
                // Any exception, including one from the service call or navigation, ends here: a
                // general error is shown and the entered email is logged with the exception.
                await _dialogHelper.ShowGeneralError(nameof(Translation.ErrorTitle).GetTranslation(), nameof(Translation.ErrorGeneralMessage).GetTranslation());
                _logService.LogException($"Auth for User: {EmailAddress.Value} failed",e );
            }
        }

        private async Task OpenAgbAsync()
        {
            // Opens the terms page in the external browser, with the path chosen by the UI
            // culture's two-letter language code.
            await Launcher.OpenAsync(new Uri($"https://www.studycards.example/{CultureInfo.CurrentUICulture.TwoLetterISOLanguageName}/About/Overview/ShowAGB"));
        }

        /// <summary>
        /// All five validators run before their results are combined, so every invalid field shows
        /// its message at once; a short-circuiting &amp;&amp; chain would stop at the first
        /// failure.
        /// </summary>
        private bool ValidateForm()
        {
            var validGender = ValidateGender();
            var validFirstName = ValidateFirstName();
            var validLastName = ValidateLastName();
            var validEmail = ValidateEmailAddress();
            var validPassword = ValidatePassword();
            return validFirstName && validLastName && validEmail && validPassword && validGender;
        }
        private bool ValidateGender()
        {
            // With no selection, Gender.Value keeps whatever it held before and is then validated
            // as it is.
            if(SelectedGender != null)
                Gender.Value = SelectedGender.ToString();

            return Gender.Validate();
        }

        private bool ValidateFirstName()
        {
            return FirstName.Validate();
        }

        private bool ValidateLastName()
        {
            return LastName.Validate();
        }

        private bool ValidatePassword()
        {
            return Password.Validate();
        }

        private bool ValidateEmailAddress()
        {
            return EmailAddress.Validate();
        }

        /// <summary>
        /// Each field gets a not-empty rule; the email also has to pass a format rule, and each
        /// rule carries its own translated message.
        /// </summary>
        private void AddValidations()
        {
            Password.Validations.Add(new IsNotNullOrEmptyRule<string> { ValidationMessage = nameof(Translation.ErrorMissingEntry).GetTranslation() });

            EmailAddress.Validations.Add(new IsNotNullOrEmptyRule<string> { ValidationMessage = nameof(Translation.ErrorMissingEntry).GetTranslation() });
            EmailAddress.Validations.Add(new IsValidEmailAddressRule<string> { ValidationMessage = nameof(Translation.ErrorInvalidEmailAddress).GetTranslation() });

            FirstName.Validations.Add(new IsNotNullOrEmptyRule<string> { ValidationMessage = nameof(Translation.ErrorMissingEntry).GetTranslation() });
            LastName.Validations.Add(new IsNotNullOrEmptyRule<string> { ValidationMessage = nameof(Translation.ErrorMissingEntry).GetTranslation() });
            Gender.Validations.Add(new IsNotNullOrEmptyRule<string> { ValidationMessage = nameof(Translation.ErrorMissingEntry).GetTranslation() });
        }
        #endregion
    }
}
