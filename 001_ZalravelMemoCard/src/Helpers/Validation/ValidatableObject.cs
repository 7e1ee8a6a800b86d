using System.Collections.Generic;
using System.Linq;
using Zalravel.MemoCard.ViewModels;

namespace Zalravel.MemoCard.Helpers.Validation
{
    /// <summary>
    /// A bound entry value with its rules. It counts as valid until Validate runs, so a fresh
    /// form shows no errors.
    /// </summary>
    public class ValidatableObject<T> : ExtendedBindableObject
    {
        private T _value;
        private List<string> _errors = new List<string>();
        private bool _isValid = true;

        /// <summary>
        /// Rules run in the order they were added.
        /// </summary>
        public List<IValidationRule<T>> Validations { get; } = new List<IValidationRule<T>>();

        public T Value
        {
            get => _value;
            set
            {
                _value = value;
                RaisePropertyChanged(() => Value);
            }
        }

        /// <summary>
        /// The messages of the rules that failed at the last Validate.
        /// </summary>
        public List<string> Errors
        {
            get => _errors;
            private set
            {
                _errors = value;
                RaisePropertyChanged(() => Errors);
            }
        }

        public bool IsValid
        {
            get => _isValid;
            private set
            {
                _isValid = value;
                RaisePropertyChanged(() => IsValid);
            }
        }

        /// <summary>
        /// Runs every rule on Value, keeps the messages of the failed ones and returns whether all
        /// passed.
        /// </summary>
        public bool Validate()
        {
            Errors = Validations.Where(rule => !rule.Check(Value)).Select(rule => rule.ValidationMessage).ToList();
            IsValid = !Errors.Any();

            return IsValid;
        }
    }
}
