/*
 * Turns the account sync reply into flat lists of local rows: card sets, their cards, those cards'
 * answers, folders and the user. The cards of every set are flattened once and reused for both the
 * card list and the answer list. As a result, the answers come out grouped by set, then by card,
 * in the reply's order.
 */
using System;
using System.Linq;
using Zalravel.MemoCard.Contracts.DataTable;
using Zalravel.MemoCard.Contracts.Models;

namespace Zalravel.MemoCard.Core.Extensions
{
	internal static class SyncExtension
	{
		/// <summary>
		/// Maps the sync reply into local rows.
		/// </summary>
		internal static MappedSyncData ToMappedSyncData(this SyncAccountPayload payload)
		{
			// A null set list, or a null card or answer list inside the reply, throws from the
			// LINQ calls below, because nothing checks for it.
			var cardSets = payload.SynchCardSetDto;
			// ToList runs the flattening once, and both Cards and CardAnswers read this list.
			var cards = cardSets.SelectMany(cardSet => cardSet.SynchCardDto).ToList();

			return new MappedSyncData
			{
				CardSets = cardSets.Select(ToCardSet).ToList(),
				Cards = cards.Select(ToCard).ToList(),
				CardAnswers = cards.SelectMany(card => card.CardAnswerDto).Select(answer => answer.ToCardAnswer()).ToList(),
				CardSetFolders = payload.SynchFolderDto.Select(folder => new CardSetFolder { FolderId = folder.FolderId, Name = folder.Name }).ToList(),
				McUser = payload.McUserAppDto.ToMcUser()
			};
		}

		/// <summary>
		/// A set outside any folder gets the empty folder id; the shown category is the sub category.
		/// </summary>
		private static CardSet ToCardSet(SyncCardSet cardSet)
		{
			// CardCount comes from the cards the reply holds for the set; for example, a set with
			// 12 SynchCardDto entries gets 12.
			return new CardSet
			{
				CardSetId = cardSet.CardSetId,
				CardSetName = cardSet.CardSetName,
				CardSetDesc = cardSet.CardSetDesc,
				CardSetLevel = cardSet.CardSetLevel,
				ChangedAt = cardSet.ChangedAt,
				IsDirty = cardSet.IsDirty,
				Category = cardSet.SubCategory,
				CardSetFolderId = cardSet.CardSetFolderId ?? Guid.Empty,
				IsInLearnGroup = cardSet.IsLearnGroupCardSet,
				MainCategoryId = cardSet.MainCategoryId,
				SubCategoryId = cardSet.SubCategoryId,
				LanguageId = cardSet.LanguageId,
				IsPublic = cardSet.IsPublic,
				CreateDate = cardSet.CreateDate,
				CardCount = cardSet.SynchCardDto.Count
			};
		}

		/// <summary>
		/// Copies every field of the sync card one to one, including its dirty flag and change
		/// time.
		/// </summary>
		private static Card ToCard(SyncCard card)
		{
			return new Card
			{
				CardId = card.CardId,
				CardSetId = card.CardSetId,
				FrontText = card.FrontText,
				BackText = card.BackText,
				ControlType = card.ControlType,
				CardLevel = card.CardLevel,
				IsDirty = card.IsDirty,
				ChangedAt = card.ChangedAt,
				Active = card.Active,
				OrderIndex = card.OrderIndex
			};
		}
	}
}
