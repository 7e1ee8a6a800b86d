/*
 * Maps learn data between settings and stored rows. The settings become a CurrentLearnConfig that
 * holds the card set id and the serialized settings. Question results move both ways between
 * QuestionResultInput and the local QuestionResult row. The two question mappings copy the same
 * fourteen fields, so a field added to one side must also be added to the other.
 */
using Zalravel.MemoCard.Contracts.DataTable;
using Zalravel.MemoCard.Contracts.Models;
using Zalravel.MemoCard.Core.Helper;

namespace Zalravel.MemoCard.Core.Extensions
{
	internal static class LearnExtension
	{
		/// <summary>
		/// Stores the settings as XML, which ContinueLearning and the sync read back.
		/// </summary>
		internal static CurrentLearnConfig ToCurrentLearnConfig(this LearnSettingInfo learnSettingInfo)
		{
			// Only the card set id sits beside the XML, so every other setting lives inside the
			// serialized text.
			return new CurrentLearnConfig
			{
				CardSetId = learnSettingInfo.CardSetId,
				SerializedLearnStrategy = learnSettingInfo.SerializeObject()
			};
		}

		/// <summary>
		/// The input's DeviceInformation has no place in the row, so it is dropped on this path.
		/// </summary>
		internal static QuestionResult ToQuestionResult(this QuestionResultInput input)
		{
			return new QuestionResult
			{
				AnswerCorrect = input.AnswerCorrect,
				CardId = input.CardId,
				CardLevel = input.CardLevel,
				CardRound = input.CardRound,
				CardSetId = input.CardSetId,
				CardSetLevel = input.CardSetLevel,
				CardSetRound = input.CardSetRound,
				ControlType = input.ControlType,
				UserId = input.UserId,
				DateTime = input.DateTime,
				LearnRoundId = input.LearnRoundId,
				LearnSystemType = input.LearnSystemType,
				StartDate = input.StartDate,
				EndDate = input.EndDate
			};
		}

		/// <summary>
		/// deviceInformation is the only value that does not come from the row, and each caller
		/// supplies it.
		/// </summary>
		internal static QuestionResultInput ToQuestionResultInput(this QuestionResult questionResult, string deviceInformation)
		{
			return new QuestionResultInput
			{
				AnswerCorrect = questionResult.AnswerCorrect,
				CardId = questionResult.CardId,
				CardLevel = questionResult.CardLevel,
				CardRound = questionResult.CardRound,
				CardSetId = questionResult.CardSetId,
				CardSetLevel = questionResult.CardSetLevel,
				CardSetRound = questionResult.CardSetRound,
				ControlType = questionResult.ControlType,
				UserId = questionResult.UserId,
				DateTime = questionResult.DateTime,
				LearnRoundId = questionResult.LearnRoundId,
				LearnSystemType = questionResult.LearnSystemType,
				StartDate = questionResult.StartDate,
				EndDate = questionResult.EndDate,
				DeviceInformation = deviceInformation
			};
		}
	}
}
