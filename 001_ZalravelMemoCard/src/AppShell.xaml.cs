/*
 * Registers the shell's navigation routes, exposes bindable state flags and the signed-in user,
 * and binds the shell to itself. While it is being constructed, it blocks until the identity
 * service says whether someone is signed in, and loads that user if so. Each property setter
 * raises a change notification whose name is read from a lambda's expression tree. The constructor
 * runs in a fixed order: initialise the XAML, register the routes, load the authentication state,
 * then set the binding context.
 */
using System;
using System.Linq.Expressions;
using System.Reflection;
using System.Threading.Tasks;
using Zalravel.MemoCard.Contracts.Models.CardModel;
using Zalravel.MemoCard.Contracts.Services;
using Zalravel.MemoCard.Views.Account;
using Zalravel.MemoCard.Views.CardSet;
using Zalravel.MemoCard.Views.CardSetLearn;
using Zalravel.MemoCard.Views.Learn;
using Zalravel.MemoCard.Views.Learn.Exam;
using Zalravel.MemoCard.Views.Learn.Simple;
using Zalravel.MemoCard.Views.Learn.System;
using Zalravel.MemoCard.Views.Overviews;
using Xamarin.Forms;

namespace Zalravel.MemoCard
{
    public partial class AppShell : Shell
    {
        /// <summary>
        /// Backing fields for the bindable properties below. Writing a field directly skips the
        /// change notification, so XAML bindings would not refresh.
        /// </summary>
        private bool _isAuthenticated;
        private bool _hasStartedLearning;
        private bool _isPublicCardSetDenied;
        private bool _isAddCardSetDenied;
        private Contracts.DataTable.McUser _mcUser;
        private EditCard _editCard;
        private readonly IIdentityService _identityService;

        public bool IsAuthenticated
        {
            get => _isAuthenticated;
            set
            {
                _isAuthenticated = value;
                RaisePropertyChanged(() => IsAuthenticated);
            }
        }

        public bool HasStartedLearning
        {
            get => _hasStartedLearning;
            set
            {
                _hasStartedLearning = value;
                RaisePropertyChanged(() => HasStartedLearning);
            }
        }

        public bool IsPublicCardSetDenied
        {
            get => _isPublicCardSetDenied;
            set
            {
                _isPublicCardSetDenied = value;
                RaisePropertyChanged(() => IsPublicCardSetDenied);
            }
        }

        public bool IsAddCardSetDenied
        {
            get => _isAddCardSetDenied;
            set
            {
                _isAddCardSetDenied = value;
                RaisePropertyChanged(() => IsAddCardSetDenied);
            }
        }

        public Contracts.DataTable.McUser McUser
        {
            get => _mcUser;
            set
            {
                _mcUser = value;
                RaisePropertyChanged(() => McUser);
            }
        }

        public EditCard EditCard
        {
            get => _editCard;
            set
            {
                _editCard = value;
                RaisePropertyChanged(() => EditCard);
            }
        }

        public AppShell(IIdentityService identityService)
        {
            InitializeComponent();

            _identityService = identityService;

            // These route strings must match the ones used elsewhere when navigating. A route that
            // is never registered fails when something navigates to it.
            Routing.RegisterRoute("//Login/Registration", typeof(RegistrationPage));
            Routing.RegisterRoute("//Login/ForgotPassword", typeof(ForgotPasswordPage));

            Routing.RegisterRoute("TappedCardSetEdit", typeof(TappedCardSetEditPage));
            Routing.RegisterRoute("EditCard", typeof(EditCardPage));

            Routing.RegisterRoute("PublicCardSetDetail", typeof(PublicCardSetDetailPage));

            // The learn routes use nameof, so renaming a page class also changes its route string.
            Routing.RegisterRoute(nameof(SelectLearnModePage), typeof(SelectLearnModePage));
            Routing.RegisterRoute(nameof(LearnSettingPage), typeof(LearnSettingPage));

            Routing.RegisterRoute(nameof(SimpleLearnPage), typeof(SimpleLearnPage));
            Routing.RegisterRoute(nameof(SimpleLearnReversePage), typeof(SimpleLearnReversePage));
            Routing.RegisterRoute(nameof(SimpleLearnRandomReversePage), typeof(SimpleLearnRandomReversePage));

            Routing.RegisterRoute(nameof(ExamLearnPage), typeof(ExamLearnPage));
            Routing.RegisterRoute(nameof(ExamLearnReversePage), typeof(ExamLearnReversePage));
            Routing.RegisterRoute(nameof(ExamLearnRandomReversePage), typeof(ExamLearnRandomReversePage));

            Routing.RegisterRoute(nameof(SystemLearnPage), typeof(SystemLearnPage));
            Routing.RegisterRoute(nameof(SystemLearnReversePage), typeof(SystemLearnReversePage));
            Routing.RegisterRoute(nameof(SystemLearnRandomReversePage), typeof(SystemLearnRandomReversePage));

            // This blocks the constructor on .Result until the authentication check finishes, and
            // the returned flag is discarded. A failure in the identity service surfaces here
            // wrapped in an AggregateException, and the shell is not created.
            var _ = Task.Run(async () => await SetUserIsAuthenticatedAsync()).Result;

            // This is set after the authentication state loads, so the first binding pass already
            // sees the final IsAuthenticated and McUser values.
            BindingContext = this;
        }

        /// <summary>
        /// Returns true only when the user is signed in and has been loaded. When not signed in,
        /// McUser keeps whatever value it had before, which is null on first construction.
        /// </summary>
        private async Task<bool> SetUserIsAuthenticatedAsync()
        {
            IsAuthenticated = await _identityService.IsAuthenticated();
            if (!IsAuthenticated)
                return false;

            var mcUser = await _identityService.GetLoggedInUserAsync();
            McUser = mcUser;
            return true;
        }

        private void RaisePropertyChanged<T>(Expression<Func<T>> property)
        {
            // For example, passing () => McUser yields the name "McUser", which OnPropertyChanged
            // then raises.
            var name = GetMemberInfo(property).Name;
            OnPropertyChanged(name);
        }

        private static MemberInfo GetMemberInfo(Expression expression)
        {
            var lambda = (LambdaExpression)expression;

            MemberExpression memberExpression;
            // The lambda body is a UnaryExpression when it wraps a conversion, such as boxing a
            // value type. The member access is its operand. Any body that is not a member access
            // throws InvalidCastException.
            if (lambda.Body is UnaryExpression unaryExpression)
                memberExpression = (MemberExpression)unaryExpression.Operand;
            else
                memberExpression = (MemberExpression)lambda.Body;

            return memberExpression.Member;
        }
    }
}
