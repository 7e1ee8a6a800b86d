/*
 * A Xamarin.Forms page that binds itself to an exam-learning view model taken from the app's
 * service container. Each time the page appears, it passes that event to the view model and
 * rebuilds a single restart toolbar button, whose click awaits the view model's restart.
 */
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using Xamarin.Forms.Xaml;

using Zalravel.MemoCard.Core.Service;
using Zalravel.MemoCard.Helpers.Resource;
using Zalravel.MemoCard.ViewModels.Learn;

using Microsoft.Extensions.DependencyInjection;

namespace Zalravel.MemoCard.Views.Learn.Exam
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ExamLearnReversePage : ContentPage
    {
        /// <summary>
        /// The initializer runs before the constructor body, so the view model already exists when
        /// it becomes the binding context; GetRequiredService throws if the type is not registered.
        /// </summary>
        ExamLearnViewModel ViewModel { get; set; } = Container.Current.Services.GetRequiredService<ExamLearnViewModel>();
        
        public ExamLearnReversePage()
        {
            InitializeComponent();

            //ViewModelを割り当てる
            BindingContext = ViewModel;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            ViewModel.OnAppearing();

            // This runs on every appearance, so the toolbar clear inside is what keeps repeat
            // visits from stacking extra restart buttons.
            AddRestartButtonToToolbar();
        }

        /// <summary>
        /// Declared async void because Clicked handlers must return void.
        /// </summary>
        async void RestartClicked(object e, global::System.EventArgs args)
        {
            await ViewModel.ProcessRestartAsync();
        }

        /// <summary>
        /// リスタートボタンをツールバーに追加する
        /// </summary>
        void AddRestartButtonToToolbar()
        {
            //新しくボタンを作る前に一度すべてのツールバーをクリアする
            ToolbarItems.Clear();

            //ツールバーアイテムを作る
            var restartToolbarItem = new ToolbarItem
            {
                Text = "ButtonRestart".GetTranslation(),
                Priority = 0,
                Order = ToolbarItemOrder.Primary
            };
            restartToolbarItem.Clicked += RestartClicked;

            //ツールバーに追加する
            ToolbarItems.Add(restartToolbarItem);
        }
    }
}
