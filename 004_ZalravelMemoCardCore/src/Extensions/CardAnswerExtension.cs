/*
 * Builds local CardAnswer records from either a synced answer or an edited answer. Both copy the
 * ids, text and correctness flag, and they differ only in where the creation date comes from.
 */
using System;
using Zalravel.MemoCard.Contracts.DataTable;
using Zalravel.MemoCard.Contracts.Models;
using Zalravel.MemoCard.Contracts.Models.CardAnswerModel;

namespace Zalravel.MemoCard.Core.Extensions
{
	internal static class CardAnswerExtension
	{
		internal static CardAnswer ToCardAnswer(this SyncCardAnswer syncCardAnswer)
		{
			// Keeps the CreateDate that came from the sync, so a synced answer keeps its original
			// timestamp.
			return new CardAnswer
			{
				CardAnswerId = syncCardAnswer.CardAnswerId,
				CardId = syncCardAnswer.CardId,
				AnswerText = syncCardAnswer.AnswerText,
				IsCorrect = syncCardAnswer.IsCorrect,
				CreateDate = syncCardAnswer.CreateDate
			};
		}

		/// <summary>
		/// Copies an edited answer into a local CardAnswer; the answer state is not stored.
		/// </summary>
		internal static CardAnswer ToCardAnswer(this EditCardAnswer editCardAnswer)
		{
			// Stamps the answer with the local DateTime.Now at conversion time, because the edited
			// answer supplies no creation date.
			return new CardAnswer
			{
				CardAnswerId = editCardAnswer.CardAnswerId,
				CardId = editCardAnswer.CardId,
				AnswerText = editCardAnswer.AnswerText,
				IsCorrect = editCardAnswer.IsCorrect,
				CreateDate = DateTime.Now
			};
		}
	}
}
