/*
 * Request carrying a user id and the EditCardSet to save.
 */
using System;

namespace Zalravel.MemoCard.Contracts.Models
{
    public class ModifyCardSetInput : BaseInput {
        public Guid UserId { get; set; }
        public EditCardSet EditCardSet { get; set; }
    }
}
