namespace Zalravel.MemoCard.Helpers.Validation.Roles
{
    /// <summary>
    /// Fails for null and for a text that is empty or only white space.
    /// </summary>
    public class IsNotNullOrEmptyRule<T> : IValidationRule<T>
    {
        public string ValidationMessage { get; set; }

        public bool Check(T value)
        {
            return value != null && !string.IsNullOrWhiteSpace(value.ToString());
        }
    }
}
