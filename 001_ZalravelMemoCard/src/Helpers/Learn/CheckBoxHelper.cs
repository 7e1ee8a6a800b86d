/*
 * Turns a learning card's answers into an observable list of checkbox view models, one per answer,
 * optionally shuffled. The learn settings' reverse mode and the showNormalControls flag together
 * decide whether each box can be toggled and whether correct answers start ticked.
 */
using System.Collections.ObjectModel;
using System.Linq;
using Zalravel.MemoCard.Contracts.Models;
using Zalravel.MemoCard.Controls.CheckBox.ViewModel;
using Zalravel.MemoCard.Core.Helper;

namespace Zalravel.MemoCard.Helpers.Learn
{
    public class CheckBoxHelper
    {
        public ObservableCollection<BindableCheckBoxViewModel> CreateCheckBoxList(LearningCard learningCard, LearnSettingInfo learnSettingInfo, bool showNormalControls)
        {

            // A new collection is built on each call, so the caller owns it and earlier lists are
            // not touched.
            var checkboxes = new ObservableCollection<BindableCheckBoxViewModel>();

            var answers = learningCard.LearningCardAnswer.ToList();
            // Only ShuffleEverything reorders the answers; any other shuffle mode keeps the card's
            // own answer order.
            if (learnSettingInfo.ShuffleMode == (int)Contracts.Enums.Learn.LearnShuffeMode.ShuffleEverything)
            {
                answers =
                    ShuffleUtil.ShuffleList(learningCard.LearningCardAnswer.ToList(), 7);
            }
            foreach (var answer in answers)
            {
                // The same reverse-mode and flag test applies to every answer, so all boxes share
                // one IsEnabled value; IsChecked also needs answer.IsCorrect, so only correct
                // answers can start ticked. For example, ReverseAnswer with showNormalControls
                // true gives enabled boxes with none ticked, and with false gives disabled boxes
                // with the correct answers ticked. NoReverse is always enabled and ticks correct
                // answers only when the flag is false.
                checkboxes.Add(new BindableCheckBoxViewModel
                {
                    CardAnswerId = answer.CardAnswerId,
                    IsEnabled = ((learnSettingInfo.ReverseMode == (int) Contracts.Enums.Learn.LernReverseMode.NoReverse)
                                 || ((learnSettingInfo.ReverseMode == (int) Contracts.Enums.Learn.LernReverseMode.ReverseAnswer) && showNormalControls)
                                 || ((learnSettingInfo.ReverseMode == (int) Contracts.Enums.Learn.LernReverseMode.ReverseQuestion) && showNormalControls == false)),
                    IsChecked = ((learnSettingInfo.ReverseMode == (int) Contracts.Enums.Learn.LernReverseMode.NoReverse) && showNormalControls == false && answer.IsCorrect)
                                || ((learnSettingInfo.ReverseMode == (int) Contracts.Enums.Learn.LernReverseMode.ReverseAnswer) && showNormalControls == false && answer.IsCorrect)
                                || ((learnSettingInfo.ReverseMode == (int) Contracts.Enums.Learn.LernReverseMode.ReverseQuestion) && showNormalControls && answer.IsCorrect),
                    IsAnswerCorrect = answer.IsCorrect,
                    MenuTitle = answer.AnswerText
                });
            }

            return checkboxes;
        }


    }
}
