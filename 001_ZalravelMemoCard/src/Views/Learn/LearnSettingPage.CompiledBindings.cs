/*
 * Static helpers let the learn settings page read and write values on a LearnSettingViewModel and
 * fetch its commands without reflection. Each getter returns a tuple of the value and a flag that
 * is false when the path to that value cannot be walked because the view model or LearnSettingInfo
 * is null. Each setter writes through the same path and silently does nothing on a null link. Each
 * Source helper returns one object along that path, starting with the view model itself. Numbered
 * copies such as GetExecuteChangeReverseModeCommand3 read the same command as the unnumbered one,
 * one helper for each use.
 */
using Xamarin.CommunityToolkit.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Zalravel.MemoCard.Views.Learn
{
    public partial class LearnSettingPage : ContentPage
    {
        #region Compiled Binding Lambda Functions
#line 1 "Views/Learn/LearnSettingPage.xaml"
        /// <summary>
        /// Yields (CardsToLearnTotal, true) only when both the view model and LearnSettingInfo are
        /// non-null. Otherwise it yields (0, false), so a caller can tell a real 0 from an
        /// unresolved path.
        /// </summary>
        static (int, bool) GetCardsToLearnTotal(global::Zalravel.MemoCard.ViewModels.Learn.LearnSettingViewModel viewModel) => ((viewModel != null && viewModel.LearnSettingInfo != null) ? (viewModel.LearnSettingInfo.CardsToLearnTotal, true) : (default(int), false));
#line default

#line 1 "Views/Learn/LearnSettingPage.xaml"
        /// <summary>
        /// A null view model or null LearnSettingInfo skips the write with no error. The tuple
        /// deconstruction assigns value and discards the true.
        /// </summary>
        static void SetCardsToLearnTotal(global::Zalravel.MemoCard.ViewModels.Learn.LearnSettingViewModel viewModel, int value) { if (viewModel != null) if (viewModel.LearnSettingInfo != null) (viewModel.LearnSettingInfo.CardsToLearnTotal, _) = (value, true); }
#line default

#line 1 "Views/Learn/LearnSettingPage.xaml"
        /// <summary>
        /// The first object on the CardsToLearnTotal path is the view model itself.
        /// </summary>
        static object CardsToLearnTotalSource(global::Zalravel.MemoCard.ViewModels.Learn.LearnSettingViewModel viewModel) => viewModel;
#line default

#line 1 "Views/Learn/LearnSettingPage.xaml"
        /// <summary>
        /// The second object on the path is LearnSettingInfo. There is no null check here, so
        /// viewModel must be non-null.
        /// </summary>
        static object CardsToLearnTotalLearnSettingInfo(global::Zalravel.MemoCard.ViewModels.Learn.LearnSettingViewModel viewModel) => viewModel.LearnSettingInfo;
#line default

#line 1 "Views/Learn/LearnSettingPage.xaml"
        /// <summary>
        /// On failure this yields (null, false), but success can also be (null, true) when
        /// CardsToLearn is unset. Only the flag shows whether the path resolved.
        /// </summary>
        static (int?, bool) GetCardsToLearn(global::Zalravel.MemoCard.ViewModels.Learn.LearnSettingViewModel viewModel) => ((viewModel != null && viewModel.LearnSettingInfo != null) ? (viewModel.LearnSettingInfo.CardsToLearn, true) : (default(int?), false));
#line default

#line 1 "Views/Learn/LearnSettingPage.xaml"
        /// <summary>
        /// A null value is stored as is and clears CardsToLearn. A null view model or null
        /// LearnSettingInfo skips the write.
        /// </summary>
        static void SetCardsToLearn(global::Zalravel.MemoCard.ViewModels.Learn.LearnSettingViewModel viewModel, int? value) { if (viewModel != null) if (viewModel.LearnSettingInfo != null) (viewModel.LearnSettingInfo.CardsToLearn, _) = (value, true); }
#line default

#line 1 "Views/Learn/LearnSettingPage.xaml"
        static object CardsToLearnSource(global::Zalravel.MemoCard.ViewModels.Learn.LearnSettingViewModel viewModel) => viewModel;
#line default

#line 1 "Views/Learn/LearnSettingPage.xaml"
        /// <summary>
        /// This has the same precondition as CardsToLearnTotalLearnSettingInfo: viewModel must be
        /// non-null.
        /// </summary>
        static object CardsToLearnLearnSettingInfo(global::Zalravel.MemoCard.ViewModels.Learn.LearnSettingViewModel viewModel) => viewModel.LearnSettingInfo;
#line default

#line 1 "Views/Learn/LearnSettingPage.xaml"
        /// <summary>
        /// Command getters check only the view model. The flag is true whenever viewModel is
        /// non-null, even if the command property itself is null.
        /// </summary>
        static (global::System.Windows.Input.ICommand, bool) GetExecuteChangeShuffleModeCommand(global::Zalravel.MemoCard.ViewModels.Learn.LearnSettingViewModel viewModel) => (viewModel?.ExecuteChangeShuffleModeCommand, (viewModel != null));
#line default

#line 1 "Views/Learn/LearnSettingPage.xaml"
        static object ExecuteChangeShuffleModeCommandSource(global::Zalravel.MemoCard.ViewModels.Learn.LearnSettingViewModel viewModel) => viewModel;
#line default

#line 1 "Views/Learn/LearnSettingPage.xaml"
        /// <summary>
        /// This reads the same shuffle command as GetExecuteChangeShuffleModeCommand.
        /// </summary>
        static (global::System.Windows.Input.ICommand, bool) GetExecuteChangeShuffleModeCommand2(global::Zalravel.MemoCard.ViewModels.Learn.LearnSettingViewModel viewModel) => (viewModel?.ExecuteChangeShuffleModeCommand, (viewModel != null));
#line default

#line 1 "Views/Learn/LearnSettingPage.xaml"
        static object ExecuteChangeShuffleModeCommand2Source(global::Zalravel.MemoCard.ViewModels.Learn.LearnSettingViewModel viewModel) => viewModel;
#line default

#line 1 "Views/Learn/LearnSettingPage.xaml"
        /// <summary>
        /// There are three reverse mode getters that return the same command.
        /// </summary>
        static (global::System.Windows.Input.ICommand, bool) GetExecuteChangeReverseModeCommand(global::Zalravel.MemoCard.ViewModels.Learn.LearnSettingViewModel viewModel) => (viewModel?.ExecuteChangeReverseModeCommand, (viewModel != null));
#line default

#line 1 "Views/Learn/LearnSettingPage.xaml"
        static object ExecuteChangeReverseModeCommandSource(global::Zalravel.MemoCard.ViewModels.Learn.LearnSettingViewModel viewModel) => viewModel;
#line default

#line 1 "Views/Learn/LearnSettingPage.xaml"
        static (global::System.Windows.Input.ICommand, bool) GetExecuteChangeReverseModeCommand2(global::Zalravel.MemoCard.ViewModels.Learn.LearnSettingViewModel viewModel) => (viewModel?.ExecuteChangeReverseModeCommand, (viewModel != null));
#line default

#line 1 "Views/Learn/LearnSettingPage.xaml"
        static object ExecuteChangeReverseModeCommand2Source(global::Zalravel.MemoCard.ViewModels.Learn.LearnSettingViewModel viewModel) => viewModel;
#line default

#line 1 "Views/Learn/LearnSettingPage.xaml"
        static (global::System.Windows.Input.ICommand, bool) GetExecuteChangeReverseModeCommand3(global::Zalravel.MemoCard.ViewModels.Learn.LearnSettingViewModel viewModel) => (viewModel?.ExecuteChangeReverseModeCommand, (viewModel != null));
#line default

#line 1 "Views/Learn/LearnSettingPage.xaml"
        static object ExecuteChangeReverseModeCommand3Source(global::Zalravel.MemoCard.ViewModels.Learn.LearnSettingViewModel viewModel) => viewModel;
#line default

#line 1 "Views/Learn/LearnSettingPage.xaml"
        /// <summary>
        /// This write mode getter is paired with GetExecuteChangeWriteModeCommand2.
        /// </summary>
        static (global::System.Windows.Input.ICommand, bool) GetExecuteChangeWriteModeCommand(global::Zalravel.MemoCard.ViewModels.Learn.LearnSettingViewModel viewModel) => (viewModel?.ExecuteChangeWriteModeCommand, (viewModel != null));
#line default

#line 1 "Views/Learn/LearnSettingPage.xaml"
        static object ExecuteChangeWriteModeCommandSource(global::Zalravel.MemoCard.ViewModels.Learn.LearnSettingViewModel viewModel) => viewModel;
#line default

#line 1 "Views/Learn/LearnSettingPage.xaml"
        static (global::System.Windows.Input.ICommand, bool) GetExecuteChangeWriteModeCommand2(global::Zalravel.MemoCard.ViewModels.Learn.LearnSettingViewModel viewModel) => (viewModel?.ExecuteChangeWriteModeCommand, (viewModel != null));
#line default

#line 1 "Views/Learn/LearnSettingPage.xaml"
        static object ExecuteChangeWriteModeCommand2Source(global::Zalravel.MemoCard.ViewModels.Learn.LearnSettingViewModel viewModel) => viewModel;
#line default

#line 1 "Views/Learn/LearnSettingPage.xaml"
        /// <summary>
        /// This yields the command that starts learning, with the flag true only when viewModel is
        /// non-null.
        /// </summary>
        static (global::System.Windows.Input.ICommand, bool) GetExecuteStartLearnCommand(global::Zalravel.MemoCard.ViewModels.Learn.LearnSettingViewModel viewModel) => (viewModel?.ExecuteStartLearnCommand, (viewModel != null));
#line default

#line 1 "Views/Learn/LearnSettingPage.xaml"
        static object ExecuteStartLearnCommandSource(global::Zalravel.MemoCard.ViewModels.Learn.LearnSettingViewModel viewModel) => viewModel;
#line default

        #endregion
    }
}
#line default
