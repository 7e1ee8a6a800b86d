using Zalravel.MemoCard.Contracts.DataTable;
using Zalravel.MemoCard.Contracts.Models;

namespace Zalravel.MemoCard.Core.Extensions
{
	internal static class CardAnswerExtension
	{
		/// <summary>
		/// Copies the synced answer into a local CardAnswer; fields not listed keep their defaults.
		/// </summary>
		internal static CardAnswer ToCardAnswer(this SyncCardAnswer syncCardAnswer)
		{
			return new CardAnswer
			{
				CardAnswerId = syncCardAnswer.CardAnswerId,
				CardId = syncCardAnswer.CardId,
				AnswerText = syncCardAnswer.AnswerText,
				IsCorrect = syncCardAnswer.IsCorrect,
				CreateDate = syncCardAnswer.CreateDate
			};
		}
	}
}
