namespace Zalravel.MemoCard.Helpers.Validation
{
    /// <summary>
    /// One check on a value; ValidationMessage is the text shown when Check fails.
    /// </summary>
    public interface IValidationRule<in T>
    {
        string ValidationMessage { get; set; }

        bool Check(T value);
    }
}
