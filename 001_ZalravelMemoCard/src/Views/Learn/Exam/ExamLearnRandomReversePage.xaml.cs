/*
 * Shows an exam learning page bound to a view model taken from the dependency injection container.
 * On every appearance it notifies the view model, then rebuilds the toolbar with one restart
 * button that runs the view model's restart.
 */
using System;
using Microsoft.Extensions.DependencyInjection;
using Zalravel.MemoCard.Core.Service;
using Zalravel.MemoCard.Helpers.Resource;
using Zalravel.MemoCard.ViewModels.Learn;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Zalravel.MemoCard.Views.Learn.Exam
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ExamLearnRandomReversePage : ContentPage
    {
        /// <summary>
        /// GetRequiredService throws if the view model type isn't registered.
        /// </summary>
        private ExamLearnViewModel ViewModel { get; set; }
            = Container.Current.Services.GetRequiredService<ExamLearnViewModel>();

        public ExamLearnRandomReversePage()
        {
            InitializeComponent();
            BindingContext = ViewModel;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            ViewModel.OnAppearing();
            AddRestartButtonToToolbar();
        }

        /// <summary>
        /// Declared async void because it is an event handler, so nothing awaits it.
        /// </summary>
        private async void RestartClicked(object e, EventArgs args)
        {
            await ViewModel.ProcessRestartAsync();
        }

        private void AddRestartButtonToToolbar()
        {
            // Clearing first stops repeated appearances from stacking duplicate restart buttons.
            ToolbarItems.Clear();

            var btnRestart = new ToolbarItem
            {
                Text = "ButtonRestart".GetTranslation(),
                Priority = 0,
                Order = ToolbarItemOrder.Primary,
            };
            btnRestart.Clicked += RestartClicked;
            ToolbarItems.Add(btnRestart);
        }
    }
}
