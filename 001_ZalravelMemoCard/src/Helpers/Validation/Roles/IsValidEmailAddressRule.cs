using System.Text.RegularExpressions;

namespace Zalravel.MemoCard.Helpers.Validation.Roles
{
    /// <summary>
    /// Passes for one "@" with a name before it and a dotted domain after it, and no white space;
    /// null fails.
    /// </summary>
    public class IsValidEmailAddressRule<T> : IValidationRule<T>
    {
        private static readonly Regex EmailAddress = new Regex(@"^[^@\s]+@[^@\s]+\.[^@\s]+$");

        public string ValidationMessage { get; set; }

        public bool Check(T value)
        {
            return value != null && EmailAddress.IsMatch(value.ToString());
        }
    }
}
