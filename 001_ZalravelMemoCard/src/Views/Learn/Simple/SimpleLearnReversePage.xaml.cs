/*
 * Builds a reverse-direction learning page whose state lives in a SimpleLearnViewModel taken from
 * the app's service container and used as the binding context. Each time the page appears, it lets
 * the view model run its own appearing logic, then rebuilds the toolbar with one restart button
 * that asks the view model for a full restart.
 */
using System;
using System.CodeDom.Compiler;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.Xaml.Diagnostics;
using Xamarin.Forms.Xaml.Internals;
using NameScope = Xamarin.Forms.Internals.NameScope;
using Xamarin.Forms.Internals;
using Microsoft.Extensions.DependencyInjection;
using SimpleResultPage = Zalravel.MemoCard.Views.Learn.Controls.Result.SimpleResultPage;
using FlipViewQuestionAnswerReverse = Zalravel.MemoCard.Views.Learn.Controls.FlipViews.FlipViewQuestionAnswerReverse;
using FlipViewQuestionAnswerCheckboxReverse = Zalravel.MemoCard.Views.Learn.Controls.FlipViews.FlipViewQuestionAnswerCheckboxReverse;
using SimpleLearnStatusHeader = Zalravel.MemoCard.Views.Learn.Controls.Status.SimpleLearnStatusHeader;
using Zalravel.MemoCard.ViewModels.Base;
using Zalravel.MemoCard.ViewModels.Learn;

using Zalravel.MemoCard.Contracts.Models;
using Zalravel.MemoCard.Contracts.Enums.Learn;
using Zalravel.MemoCard.Helpers.Resource;
using Container = Zalravel.MemoCard.Core.Service.Container;

namespace Zalravel.MemoCard.Views.Learn.Simple
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SimpleLearnReversePage : ContentPage
    {
        /// <summary>
        /// This is resolved during field initialization, before the constructor body runs;
        /// GetRequiredService throws if no SimpleLearnViewModel is registered.
        /// </summary>
        private SimpleLearnViewModel ViewModel { get; set; } = Container.Current.Services!.GetRequiredService<SimpleLearnViewModel>();
        public SimpleLearnReversePage()
        {
            InitializeComponent();
            // This is set after InitializeComponent, so the XAML bindings resolve against the view
            // model.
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
            // Restarts the session through the view model with RestartType.Full.
            await ViewModel.ProcessRestartAsync((int)RestartType.Full);
        }

        private void AddRestartButtonToToolbar()
        {
            // OnAppearing can fire every time the page is shown again, so clearing first keeps the
            // toolbar at a single restart button.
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
