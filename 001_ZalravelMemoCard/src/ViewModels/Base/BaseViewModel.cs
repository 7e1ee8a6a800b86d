/*
 * Holds the shared bindable state that every screen's view model exposes to its page: sign-in
 * flag, busy flag, status message and icon, and the layout state. Each property setter stores the
 * value and raises a change notice every time, even when the value is the same. SetProperty is the
 * other way to set a property: it raises a notice only when the value really changes.
 * IsAuthenticatedState copies the sign-in flag from the running AppShell, so it needs
 * Shell.Current to be that shell.
 */
namespace Zalravel.MemoCard.ViewModels.Base
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    using Xamarin.CommunityToolkit.UI.Views;
    using Xamarin.Essentials;
    using Xamarin.Forms;

    public class BaseViewModel : ExtendedBindableObject
    {
        private bool _isAuthenticated;
        public bool IsAuthenticated
        {
            get { return _isAuthenticated; }
            set
            {
                _isAuthenticated = value;
                RaisePropertyChanged(() => IsAuthenticated);
            }
        }

        private bool _isBusy;
        public bool IsBusy
        {
            get { return _isBusy; }
            set
            {
                _isBusy = value;
                RaisePropertyChanged(() => IsBusy);
            }
        }

        private bool _isStatusMessageVisible = false;
        public bool IsStatusMessageVisible
        {
            get { return _isStatusMessageVisible; }
            set
            {
                _isStatusMessageVisible = value;
                RaisePropertyChanged(() => IsStatusMessageVisible);
            }
        }

        private string _messageIconSource;
        public string MessageIconSource
        {
            get { return _messageIconSource; }
            set
            {
                _messageIconSource = value;
                RaisePropertyChanged(() => MessageIconSource);
            }
        }

        private string _statusMessage;
        public string StatusMessage
        {
            get { return _statusMessage; }
            set
            {
                _statusMessage = value;
                RaisePropertyChanged(() => StatusMessage);
            }
        }

        private LayoutState _currentState;
        public LayoutState CurrentState
        {
            get { return _currentState; }
            set
            {
                _currentState = value;
                RaisePropertyChanged(() => CurrentState);
            }
        }

        /// <summary>
        /// Reports true only for full internet access; limited, local or unknown access all count
        /// as offline.
        /// </summary>
        public bool IsConnected()
        {
            return Connectivity.NetworkAccess == NetworkAccess.Internet;
        }
        /// <summary>
        /// When the user is not signed in, CurrentState is set to Success so a bound state layout
        /// stops showing its other state, and false tells the caller to stop its work.
        /// </summary>
        public bool IsAuthenticatedState()
        {
            IsAuthenticated = ((AppShell)Shell.Current).IsAuthenticated;
            if (IsAuthenticated == false)
            {
                this.CurrentState = LayoutState.Success;
                return false;
            }
            else
            {
                return true;
            }
        }
        /// <summary>
        /// Returns false and does nothing when the default comparer finds the new value equal to
        /// the stored one. Otherwise it stores the value, runs onChanged and then notifies under
        /// the caller's member name.
        /// </summary>
        protected bool SetProperty<T>(
            ref T backingStore, T value,
            [CallerMemberName] string propertyName = "",
            Action onChanged = null)
        {
            // The check is skipped when both values are null, so setting null over null raises
            // nothing.
            if (EqualityComparer<T>.Default.Equals(backingStore, value))
                return false;

            backingStore = value;
            onChanged?.Invoke();
            OnPropertyChanged(propertyName);
            return true;
        }
    }
}
