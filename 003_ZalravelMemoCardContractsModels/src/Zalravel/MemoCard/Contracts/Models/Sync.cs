/*
 * Shapes exchanged when synchronising an account. SyncAccountInput sends the user's dirty local
 * Card and CardSet rows, with a flag and an id for syncing a single card set. SyncAccountPayload
 * answers with nested card sets, their cards and answers, the folders and the user profile.
 * SyncMcUser has the same fields as McUserAppInfo.
 */
using System;
using System.Collections.Generic;

namespace Zalravel.MemoCard.Contracts.Models
{
    public class SyncAccountInput : BaseInput
    {
        public Guid UserId { get; set; }
        public bool SynchOneCardSet { get; set; }
        /// <summary>
        /// Sent even when SynchOneCardSet is false, and Guid.Empty unless the caller sets it.
        /// </summary>
        public Guid CardSetIdToSynch { get; set; }
        /// <summary>
        /// Lists of local DataTable rows rather than the Sync* shapes below, so the table layout is
        /// what goes up.
        /// </summary>
        public List<DataTable.Card> DirtyCards { get; set; }
        public List<DataTable.CardSet> DirtyCardSets { get; set; }
    }

    public class SyncAccountPayload
    {
        public bool IsSuccess { get; set; }
        public string UserMessage { get; set; }
        public bool DeleteCardSets { get; set; }
        public List<SyncCardSet> SynchCardSetDto { get; set; }
        public List<SyncFolder> SynchFolderDto { get; set; }
        public SyncMcUser McUserAppDto { get; set; }
    }

    public class SyncCard
    {
        public Guid CardId { get; set; }
        public Guid CardSetId { get; set; }
        public string FrontText { get; set; }
        public string BackText { get; set; }
        public int ControlType { get; set; }
        public int CardLevel { get; set; }
        public bool IsDirty { get; set; }
        public int ChangedAt { get; set; }
        public bool Active { get; set; }
        public DateTime CreateDate { get; set; }
        public int OrderIndex { get; set; }
        /// <summary>
        /// Not initialised, so it is null until assigned.
        /// </summary>
        public List<SyncCardAnswer> CardAnswerDto { get; set; }
    }

    public class SyncCardAnswer
    {
        public Guid CardAnswerId { get; set; }
        public Guid CardId { get; set; }
        public string AnswerText { get; set; }
        public bool IsCorrect { get; set; }
        public DateTime CreateDate { get; set; }
    }

    public class SyncCardSet
    {
        public Guid CardSetId { get; set; }
        public string CardSetName { get; set; }
        public string CardSetDesc { get; set; }
        public int CardSetLevel { get; set; }
        public int CardSetRound { get; set; }
        public int ChangedAt { get; set; }
        /// <summary>
        /// Categories appear twice on a card set: as strings in MainCategory and SubCategory, and
        /// as integer ids in MainCategoryId and SubCategoryId.
        /// </summary>
        public string MainCategory { get; set; }
        public string SubCategory { get; set; }
        public bool IsDirty { get; set; }
        public bool IsLearnGroupCardSet { get; set; }
        public bool IsOwnedLearnGroupCardSet { get; set; }
        /// <summary>
        /// Nullable, so a synced card set may carry no folder id.
        /// </summary>
        public Guid? CardSetFolderId { get; set; }
        public DateTime CreateDate { get; set; }
        public int MainCategoryId { get; set; }
        public int SubCategoryId { get; set; }
        public int LanguageId { get; set; }
        public bool IsPublic { get; set; }
        /// <summary>
        /// Holds the nested tree: each SyncCard holds its SyncCardAnswer items in CardAnswerDto, so
        /// one payload carries sets, cards and answers together.
        /// </summary>
        public List<SyncCard> SynchCardDto { get; set; }
    }

    public class SyncFolder
    {
        public Guid FolderId { get; set; }
        public string Name { get; set; }
    }

    public class SyncMcUser
    {
        public Guid UserId { get; set; }
        public string UserName { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string EmailAddress { get; set; }
        public Guid TenantId { get; set; }
        public string TenantName { get; set; }
        public string ThemeName { get; set; }
        public Enums.GenderType Gender { get; set; }
        public int GenderTypeId { get; set; }
        public string SysLang { get; set; }
        public Enums.RoleType UserRole { get; set; }
        public bool CreateCardSet { get; set; }
        public bool CategorySelection { get; set; }
        public bool HasOwnLearnGroup { get; set; }
        public bool IsPublisher { get; set; }
    }
}
