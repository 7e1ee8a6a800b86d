/*
 * Declares an empty class with only a parameterless constructor.
 */
namespace Zalravel.MemoCard.ViewModels.CardSets
{
    public class ModifyCardSetViewModel
    {
    public ModifyCardSetViewModel()
    {
    }
}
}
