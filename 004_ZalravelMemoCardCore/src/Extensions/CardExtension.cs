using Zalravel.MemoCard.Contracts.DataTable;
using Zalravel.MemoCard.Contracts.Models.CardModel;

namespace Zalravel.MemoCard.Core.Extensions
{
	internal static class CardExtension
	{
		/// <summary>
		/// Copies the edited card, as the server returned it, into a new local Card.
		/// </summary>
		internal static Card ToCard(this EditCard editCard)
		{
			return new Card
			{
				CardId = editCard.CardId,
				CardSetId = editCard.CardSetId,
				FrontText = editCard.FrontText,
				BackText = editCard.BackText,
				ControlType = editCard.ControlType,
				CardLevel = editCard.CardLevel,
				IsDirty = editCard.IsDirty,
				ChangedAt = editCard.ChangedAt,
				Active = editCard.Active,
				OrderIndex = editCard.OrderIndex
			};
		}

		/// <summary>
		/// Applies the edited texts, type, state and order to the stored card; its set, level and
		/// sync fields stay as stored.
		/// </summary>
		internal static Card ToUpdatedCard(this Card card, EditCard editCard)
		{
			card.FrontText = editCard.FrontText;
			card.BackText = editCard.BackText;
			card.ControlType = editCard.ControlType;
			card.Active = editCard.Active;
			card.OrderIndex = editCard.OrderIndex;
			return card;
		}

		/// <summary>
		/// A new, not yet asked TempLearn row for the card at its current level.
		/// </summary>
		internal static TempLearn ToTempLearn(this Card card)
		{
			return new TempLearn
			{
				CardId = card.CardId,
				CardSetId = card.CardSetId,
				CardLevel = card.CardLevel,
				Asked = false,
				IsCorrect = null
			};
		}
	}
}
