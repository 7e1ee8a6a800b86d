/*
 * Shows the exam learning screen. The view model comes from the service container when the page is
 * created and becomes its binding context. Each time the page appears, it tells the view model and
 * rebuilds one restart toolbar item, which runs the view model's restart.
 */
using System;

using Microsoft.Extensions.DependencyInjection;

using Zalravel.MemoCard.Core.Service;
using Zalravel.MemoCard.Helpers.Resource;
using Zalravel.MemoCard.ViewModels.Learn;

using Xamarin.Forms;

namespace Zalravel.MemoCard.Views.Learn.Exam
{
    public partial class ExamLearnPage : ContentPage
    {
        ExamLearnViewModel ViewModel { get; set; } = Container.Current.Services.GetRequiredService<ExamLearnViewModel>();

        public ExamLearnPage()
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
        /// The handler returns void so that it matches the signature of the ToolbarItem.Clicked
        /// event.
        /// </summary>
        private async void RestartClicked(object e, EventArgs args)
        {
            await ViewModel.ProcessRestartAsync();
        }

        private void AddRestartButtonToToolbar()
        {
            // OnAppearing runs on every display of the page, so clearing first stops restart
            // buttons from piling up.
            ToolbarItems.Clear();

            var restartButton = new ToolbarItem
            {
                Text = nameof(Translation.ButtonRestart).GetTranslation(),
                Priority = 0,
                Order = ToolbarItemOrder.Primary
            };
            restartButton.Clicked += RestartClicked;
            ToolbarItems.Add(restartButton);
        }
    }
}
