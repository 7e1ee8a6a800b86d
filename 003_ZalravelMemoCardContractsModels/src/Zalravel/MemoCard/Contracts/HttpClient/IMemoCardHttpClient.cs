/*
 * Most calls send one input model and return its matching payload. CopyCardSet takes two ids and
 * returns only a bool, GetPublicCardSetAsync takes a SearchFilterInput, and WriteLogMessageAsync
 * returns no result.
 */
using System;
using System.Threading.Tasks;
using Zalravel.MemoCard.Contracts.Models;
using Zalravel.MemoCard.Contracts.Models.CardModel.Input;
using Zalravel.MemoCard.Contracts.Models.CardSets;

namespace Zalravel.MemoCard.Contracts.HttpClient
{
    /// <summary>
    /// Calls of the MemoCard server.
    /// </summary>
    public interface IMemoCardHttpClient
    {
        Task<DeleteCardSetPayload> DeleteCardSetAsync(DeleteCardSetInput input);
        Task<DeleteCardPayload> DeleteCardAsync(DeleteCardInput input);
        /// <summary>
        /// AddNewCardAsync and UpdateCardAsync share AddCardInput and UpsertCardPayload, so the
        /// method called, not the input, tells insert from update.
        /// </summary>
        Task<UpsertCardPayload> AddNewCardAsync(AddCardInput input);
        Task<UpsertCardPayload> UpdateCardAsync(AddCardInput input);
        /// <summary>
        /// Card sets follow the same pattern: one ModifyCardSetInput type serves both the add and
        /// the update call.
        /// </summary>
        Task<ModifyCardSetPayload> AddNewCardSetAsync(ModifyCardSetInput input);
        Task<ModifyCardSetPayload> UpdateCardSetAsync(ModifyCardSetInput input);
        Task<SyncAccountPayload> GetSynchronisedAccountAsync(SyncAccountInput input);
        Task<AuthUserPayload> AuthenticateUserAsync(AuthUserInput input);
        Task<ResendActivationMailPayload> ResendActivationMailAsync(ResendActivationMailInput input);
        Task<ResetPasswordPayload> ResetPasswordRequestAsync(ResetPasswordInput input);
        Task<CreateUserPayload> CreateUserAsync(CreateUserInput input);
        /// <summary>
        /// SendQuestionResult, CopyCardSet, UpdateCardLevel and UpdateCardSetLevel lack the Async
        /// suffix but still return tasks and must be awaited.
        /// </summary>
        Task<QuestionResultPayload> SendQuestionResult(QuestionResultInput input);
        Task<bool> CopyCardSet(Guid cardSetId, Guid userId);
        Task WriteLogMessageAsync(LogInput input);
        Task<PublicCardSetPayload> GetPublicCardSetAsync(SearchFilterInput searchFilterInput);
        Task<PublicCardSetDetail> GetPublicCardSetDetailAsync(PubilcCardSetDetailInput input);
        Task<UpdateCardLevelPayload> UpdateCardLevel(UpdateCardLevelInput input);
        Task<UpdateCardSetLevelPayload> UpdateCardSetLevel(UpdateCardSetLevelInput input);
    }
}
