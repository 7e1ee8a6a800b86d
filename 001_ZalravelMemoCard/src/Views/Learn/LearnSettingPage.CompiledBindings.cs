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
        /// Getter for the total-cards binding: the bool is false when the view model or its
        /// LearnSettingInfo is null, so the binding can tell a missing source from a real total of
        /// 0.
        /// </summary>
        static (int, bool) LambdaFactory0_1(global::Zalravel.MemoCard.ViewModels.Learn.LearnSettingViewModel b) => ((b != null && b.LearnSettingInfo != null) ? (b.LearnSettingInfo.CardsToLearnTotal, true) : (default(int), false));
#line default

#line 1 "Views/Learn/LearnSettingPage.xaml"
        /// <summary>
        /// Setter for the same binding: with a null view model or null LearnSettingInfo the value
        /// is dropped without writing or throwing.
        /// </summary>
        static void LambdaFactory0_2(global::Zalravel.MemoCard.ViewModels.Learn.LearnSettingViewModel b, int v) { if (b != null) if (b.LearnSettingInfo != null) (b.LearnSettingInfo.CardsToLearnTotal, _) = (v, true); }
#line default

#line 1 "Views/Learn/LearnSettingPage.xaml"
        /// <summary>
        /// Handler factories return each object on the path in order, view model first and then
        /// LearnSettingInfo, so property changes on either one refresh the binding.
        /// </summary>
        static object LambdaFactory0_3(global::Zalravel.MemoCard.ViewModels.Learn.LearnSettingViewModel b) => b;
#line default

#line 1 "Views/Learn/LearnSettingPage.xaml"
        /// <summary>
        /// Only reached with a non-null view model, since it is the second step of the path.
        /// </summary>
        static object LambdaFactory0_4(global::Zalravel.MemoCard.ViewModels.Learn.LearnSettingViewModel b) => b.LearnSettingInfo;
#line default

#line 1 "Views/Learn/LearnSettingPage.xaml"
        /// <summary>
        /// CardsToLearn is nullable, so a missing source yields (null, false) and a real empty
        /// value yields (null, true); only the bool separates the two cases.
        /// </summary>
        static (int?, bool) LambdaFactory9_5(global::Zalravel.MemoCard.ViewModels.Learn.LearnSettingViewModel b) => ((b != null && b.LearnSettingInfo != null) ? (b.LearnSettingInfo.CardsToLearn, true) : (default(int?), false));
#line default

#line 1 "Views/Learn/LearnSettingPage.xaml"
        /// <summary>
        /// Writing null is allowed here and clears CardsToLearn; as with the total, a null view
        /// model or LearnSettingInfo makes this a no-op.
        /// </summary>
        static void LambdaFactory9_6(global::Zalravel.MemoCard.ViewModels.Learn.LearnSettingViewModel b, int? v) { if (b != null) if (b.LearnSettingInfo != null) (b.LearnSettingInfo.CardsToLearn, _) = (v, true); }
#line default

#line 1 "Views/Learn/LearnSettingPage.xaml"
        static object LambdaFactory9_7(global::Zalravel.MemoCard.ViewModels.Learn.LearnSettingViewModel b) => b;
#line default

#line 1 "Views/Learn/LearnSettingPage.xaml"
        static object LambdaFactory9_8(global::Zalravel.MemoCard.ViewModels.Learn.LearnSettingViewModel b) => b.LearnSettingInfo;
#line default

#line 1 "Views/Learn/LearnSettingPage.xaml"
        /// <summary>
        /// Command getters pass a null command with false when there is no view model, so the
        /// control stays without a command instead of throwing.
        /// </summary>
        static (global::System.Windows.Input.ICommand, bool) LambdaFactory76_9(global::Zalravel.MemoCard.ViewModels.Learn.LearnSettingViewModel b) => (b?.ExecuteChangeShuffleModeCommand, (b != null));
#line default

#line 1 "Views/Learn/LearnSettingPage.xaml"
        static object LambdaFactory76_10(global::Zalravel.MemoCard.ViewModels.Learn.LearnSettingViewModel b) => b;
#line default

#line 1 "Views/Learn/LearnSettingPage.xaml"
        /// <summary>
        /// Same shuffle command as the getter above; two controls are bound to it, each with its
        /// own getter.
        /// </summary>
        static (global::System.Windows.Input.ICommand, bool) LambdaFactory80_9(global::Zalravel.MemoCard.ViewModels.Learn.LearnSettingViewModel b) => (b?.ExecuteChangeShuffleModeCommand, (b != null));
#line default

#line 1 "Views/Learn/LearnSettingPage.xaml"
        static object LambdaFactory80_10(global::Zalravel.MemoCard.ViewModels.Learn.LearnSettingViewModel b) => b;
#line default

#line 1 "Views/Learn/LearnSettingPage.xaml"
        static (global::System.Windows.Input.ICommand, bool) LambdaFactory85_11(global::Zalravel.MemoCard.ViewModels.Learn.LearnSettingViewModel b) => (b?.ExecuteChangeReverseModeCommand, (b != null));
#line default

#line 1 "Views/Learn/LearnSettingPage.xaml"
        static object LambdaFactory85_12(global::Zalravel.MemoCard.ViewModels.Learn.LearnSettingViewModel b) => b;
#line default

#line 1 "Views/Learn/LearnSettingPage.xaml"
        static (global::System.Windows.Input.ICommand, bool) LambdaFactory89_11(global::Zalravel.MemoCard.ViewModels.Learn.LearnSettingViewModel b) => (b?.ExecuteChangeReverseModeCommand, (b != null));
#line default

#line 1 "Views/Learn/LearnSettingPage.xaml"
        static object LambdaFactory89_12(global::Zalravel.MemoCard.ViewModels.Learn.LearnSettingViewModel b) => b;
#line default

#line 1 "Views/Learn/LearnSettingPage.xaml"
        /// <summary>
        /// Third control bound to the reverse-mode command.
        /// </summary>
        static (global::System.Windows.Input.ICommand, bool) LambdaFactory90_11(global::Zalravel.MemoCard.ViewModels.Learn.LearnSettingViewModel b) => (b?.ExecuteChangeReverseModeCommand, (b != null));
#line default

#line 1 "Views/Learn/LearnSettingPage.xaml"
        static object LambdaFactory90_12(global::Zalravel.MemoCard.ViewModels.Learn.LearnSettingViewModel b) => b;
#line default

#line 1 "Views/Learn/LearnSettingPage.xaml"
        static (global::System.Windows.Input.ICommand, bool) LambdaFactory94_13(global::Zalravel.MemoCard.ViewModels.Learn.LearnSettingViewModel b) => (b?.ExecuteChangeWriteModeCommand, (b != null));
#line default

#line 1 "Views/Learn/LearnSettingPage.xaml"
        static object LambdaFactory94_14(global::Zalravel.MemoCard.ViewModels.Learn.LearnSettingViewModel b) => b;
#line default

#line 1 "Views/Learn/LearnSettingPage.xaml"
        static (global::System.Windows.Input.ICommand, bool) LambdaFactory98_13(global::Zalravel.MemoCard.ViewModels.Learn.LearnSettingViewModel b) => (b?.ExecuteChangeWriteModeCommand, (b != null));
#line default

#line 1 "Views/Learn/LearnSettingPage.xaml"
        static object LambdaFactory98_14(global::Zalravel.MemoCard.ViewModels.Learn.LearnSettingViewModel b) => b;
#line default

#line 1 "Views/Learn/LearnSettingPage.xaml"
        /// <summary>
        /// The start-session command needs only the view model, so its handler list has a single
        /// step.
        /// </summary>
        static (global::System.Windows.Input.ICommand, bool) LambdaFactory103_15(global::Zalravel.MemoCard.ViewModels.Learn.LearnSettingViewModel b) => (b?.ExecuteStartLearnCommand, (b != null));
#line default

#line 1 "Views/Learn/LearnSettingPage.xaml"
        static object LambdaFactory103_16(global::Zalravel.MemoCard.ViewModels.Learn.LearnSettingViewModel b) => b;
#line default

        #endregion
    }
}
#line default
