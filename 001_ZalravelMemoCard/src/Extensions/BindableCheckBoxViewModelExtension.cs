/*
 * Converts check-box answer state between the UI view-model collection and plain model lists, one
 * method per direction. Both copy the same six fields (checked, correct, enabled, wrong, title,
 * answer id) and keep the item order.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Zalravel.MemoCard.Contracts.Models;

namespace Zalravel.MemoCard.Extensions
{
    internal static class BindableCheckBoxViewModelExtension
    {
        /// <summary>
        /// Builds a new model for each view model, so later changes to the returned list do not
        /// touch the bound collection. An empty collection gives an empty list.
        /// </summary>
        internal static List<BindableCheckBoxModel>
            ToBindableCheckBoxModelList(
                this ObservableCollection<Controls.CheckBox.ViewModel.BindableCheckBoxViewModel>
                    bindableCheckBoxViewModelList)
        {
            return bindableCheckBoxViewModelList.Select(item => new BindableCheckBoxModel
            {
                IsChecked = item.IsChecked,
                IsCorrect = item.IsCorrect,
                IsEnabled = item.IsEnabled,
                IsWrong = item.IsWrong,
                MenuTitle = item.MenuTitle,
                CardAnswerId = item.CardAnswerId
            }).ToList();
        }

        /// <summary>
        /// Does the inverse of the method above. A round trip gives new view-model instances with
        /// equal field values, not the original objects.
        /// </summary>
        internal static ObservableCollection<Controls.CheckBox.ViewModel.BindableCheckBoxViewModel>
            ToBindableCheckBoxViewModel(this List<BindableCheckBoxModel> bindableCheckBoxModelList)
        {
            var bindableCheckBoxViewModels = new ObservableCollection<Controls.CheckBox.ViewModel.BindableCheckBoxViewModel>();

            foreach (var model in bindableCheckBoxModelList)
            {
                bindableCheckBoxViewModels.Add(new Controls.CheckBox.ViewModel.BindableCheckBoxViewModel
                {
                    IsChecked = model.IsChecked,
                    IsCorrect = model.IsCorrect,
                    IsEnabled = model.IsEnabled,
                    IsWrong = model.IsWrong,
                    MenuTitle = model.MenuTitle,
                    CardAnswerId = model.CardAnswerId
                });
            }

            return bindableCheckBoxViewModels;
        }
    }
}
