/*
 * Shows a learn screen driven by a SystemLearnViewModel taken from the app's service container and
 * bound as the page's BindingContext; each time the page appears it notifies the view model and
 * rebuilds one translated restart toolbar button that calls RestartSystemLearn.
 */
using System;
using System.ComponentModel;
using Microsoft.Extensions.DependencyInjection;
using Container = Zalravel.MemoCard.Core.Service.Container;
using Zalravel.MemoCard.Helpers.Resource;
using Zalravel.MemoCard.ViewModels.Learn;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Zalravel.MemoCard.Views.Learn.System
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SystemLearnRandomReversePage
    {
        /// <summary>
        /// GetRequiredService throws if no SystemLearnViewModel is registered, so the page cannot
        /// be built without it.
        /// </summary>
        private SystemLearnViewModel ViewModel { get; set; } = Container.Current.Services.GetRequiredService<SystemLearnViewModel>();

        public SystemLearnRandomReversePage()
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

        private async void RestartClicked(object e, EventArgs args)
        {
            await ViewModel.RestartSystemLearn();
        }

        private void AddRestartButtonToToolbar()
        {
            // OnAppearing runs on every showing, so clearing first keeps repeated visits from
            // stacking duplicate restart buttons.
            ToolbarItems.Clear();

            var restartButton = new ToolbarItem
            {
                Text = "ButtonRestart".GetTranslation(),
                Priority = 0,
                Order = ToolbarItemOrder.Primary
            };
            restartButton.Clicked += RestartClicked;

            ToolbarItems.Add(restartButton);
        }
    }
}
