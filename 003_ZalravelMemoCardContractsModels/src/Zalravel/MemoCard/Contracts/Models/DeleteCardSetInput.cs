using System;

namespace Zalravel.MemoCard.Contracts.Models
{
    /// <summary>
    /// The user id goes along with the set id, so the delete is tied to one user.
    /// </summary>
    public class DeleteCardSetInput : BaseInput
    {
        public Guid UserId { get; set; }
        public Guid CardSetId { get; set; }
    }

    /// <summary>
    /// Reports success only.
    /// </summary>
    public class DeleteCardSetPayload
    {
        public bool IsSuccess { get; set; }
    }
}
