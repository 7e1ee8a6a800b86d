using Zalravel.MemoCard.Contracts.Enums.Learn;
using Zalravel.MemoCard.Contracts.Models;
using Zalravel.MemoCard.Views.Learn.Exam;
using Zalravel.MemoCard.Views.Learn.Simple;
using Zalravel.MemoCard.Views.Learn.System;

namespace Zalravel.MemoCard.Helpers
{
    /// <summary>
    /// Picks the learn page for a session; the results are the route names AppShell registers with
    /// nameof.
    /// </summary>
    public static class ResolveLearningPageHelper
    {
        /// <summary>
        /// System and Exam have their own pages; every other learn mode learns on the Simple pages.
        /// </summary>
        public static string ResolveLearningPage(LearnSettingInfo learnSettingInfo)
        {
            switch (learnSettingInfo.LearnMode)
            {
                case LearnMode.System:
                    return ResolvePage(learnSettingInfo.ReverseMode, nameof(SystemLearnPage),
                        nameof(SystemLearnReversePage), nameof(SystemLearnRandomReversePage));
                case LearnMode.Exam:
                    return ResolvePage(learnSettingInfo.ReverseMode, nameof(ExamLearnPage),
                        nameof(ExamLearnReversePage), nameof(ExamLearnRandomReversePage));
                default:
                    return ResolvePage(learnSettingInfo.ReverseMode, nameof(SimpleLearnPage),
                        nameof(SimpleLearnReversePage), nameof(SimpleLearnRandomReversePage));
            }
        }

        /// <summary>
        /// Answer first gets the reverse page, shuffle the random reverse page and anything else
        /// the question-first page.
        /// </summary>
        private static string ResolvePage(int reverseMode, string normalPage, string reversePage, string randomReversePage)
        {
            switch ((ReverseModeType) reverseMode)
            {
                case ReverseModeType.FirstAnswer:
                    return reversePage;
                case ReverseModeType.Shuffle:
                    return randomReversePage;
                default:
                    return normalPage;
            }
        }
    }
}
