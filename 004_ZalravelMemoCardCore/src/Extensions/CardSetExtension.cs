using System;
using Zalravel.MemoCard.Contracts.DataTable;
using Zalravel.MemoCard.Contracts.Models;

namespace Zalravel.MemoCard.Core.Extensions
{
	internal static class CardSetExtension
	{
		internal static CardSetInfo ToCardSetInfo(this CardSet cardSet)
		{
			return new CardSetInfo(cardSet.CardSetId, cardSet.CardSetName, cardSet.Category, cardSet.CardCount,
				cardSet.IsInLearnGroup, cardSet.CardSetFolderId, cardSet.CreateDate, cardSet.IsPublic);
		}

		/// <summary>
		/// A public set is in no folder and no learn group; it shows its child category.
		/// </summary>
		internal static CardSetInfo ToCardSetInfo(this CardSetInfoPublic cardSetInfoPublic)
		{
			return new CardSetInfo(cardSetInfoPublic.CardSetId, cardSetInfoPublic.CardSetName, cardSetInfoPublic.ChildCategory,
				cardSetInfoPublic.CardCount ?? 0, false, Guid.Empty, default(DateTime), true);
		}

		/// <summary>
		/// The new local set: id, folder and category from the server's reply, the rest from the
		/// edit. It starts at level 1 with no cards.
		/// </summary>
		internal static CardSet ToCardSet(this ModifyCardSetPayload payload, EditCardSet editCardSet)
		{
			return new CardSet
			{
				CardSetId = payload.CardSetId,
				CardSetFolderId = payload.CardSetFolderId,
				Category = payload.TranslatedCategory,
				CardSetName = editCardSet.CardSetName,
				CardSetDesc = editCardSet.CardSetDesc,
				MainCategoryId = editCardSet.MainCategory,
				SubCategoryId = editCardSet.SubCategory,
				LanguageId = editCardSet.MainLanguage.GetValueOrDefault(),
				IsPublic = editCardSet.IsPublic,
				CardSetLevel = 1,
				CreateDate = DateTime.Now
			};
		}

		internal static CSFolder ToCSFolder(this CardSetFolder cardSetFolder)
		{
			return new CSFolder(cardSetFolder.FolderId, cardSetFolder.Name, false);
		}
	}
}
