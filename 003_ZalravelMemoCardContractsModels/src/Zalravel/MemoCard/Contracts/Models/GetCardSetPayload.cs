/*
 * Reply that wraps one EditCardSet.
 */
namespace Zalravel.MemoCard.Contracts.Models
{
    public class GetCardSetPayload { 
        public EditCardSet EditCardSet { get; set; } 
    }
}
