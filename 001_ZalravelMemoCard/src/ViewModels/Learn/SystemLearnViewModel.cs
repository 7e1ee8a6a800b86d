/*
 * Runs a system-mode learn session. LearnBaseViewModel gets the method the resolver returns for
 * SystemLearnMethod.LearnStrategyName and handles the cards. Shell supplies LearnSettingInfo as
 * URL-encoded JSON through ApplyQueryAttributes. Each appearance reports the screen and then
 * awaits ProcessNextCard.
 */
using System;
using System.Collections.Generic;
using System.Web;
using Newtonsoft.Json;
using Zalravel.MemoCard.Contracts.Models;
using Zalravel.MemoCard.Contracts.Services;
using Zalravel.MemoCard.Contracts.Services.Firebase;
using Zalravel.MemoCard.Contracts.Enums;
using Zalravel.MemoCard.Core.LearnMethod;
using Zalravel.MemoCard.Core.LearnMethod.Methods;
using Zalravel.MemoCard.Helpers.Dialog;
using Zalravel.MemoCard.Helpers.Learn;
using Zalravel.MemoCard.Helpers.Resource;
using Zalravel.MemoCard.ViewModels.Base;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Zalravel.MemoCard.ViewModels.Learn
{
    public class SystemLearnViewModel : LearnBaseViewModel, IQueryAttributable
    {
        #region Fields

        private readonly ILogService _logService;
        private readonly IDialogHelper _dialogHelper;
        private readonly IFirebaseAnalyticsService _firebaseAnalyticsService;

        #endregion

        #region Constructor

        /// <summary>
        /// The log, dialog and analytics services go both to the base class and into this class's
        /// own fields.
        /// </summary>
        public SystemLearnViewModel(
            ILearnMethodResolver learnMethodResolver,
            CheckBoxHelper checkBoxHelper,
            ILogService logService,
            ILearnResultService learnResultService,
            ILearnService learnService,
            IDialogHelper dialogHelper,
            IFirebaseAnalyticsService firebaseAnalyticsService)
            : base(
                learnMethodResolver.Resolve(SystemLearnMethod.LearnStrategyName),
                checkBoxHelper,
                logService,
                learnResultService,
                learnService,
                dialogHelper,
                firebaseAnalyticsService)
        {
            _logService = logService;
            _dialogHelper = dialogHelper;
            _firebaseAnalyticsService = firebaseAnalyticsService;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Decodes and deserializes the same way as LearnSettingViewModel, but a failure is logged
        /// and rethrown with no dialog or back navigation. A JSON null is not checked and leaves
        /// LearnSettingInfo null.
        /// </summary>
        public void ApplyQueryAttributes(IDictionary<string, string> query)
        {
            try
            {
                LearnSettingInfo = JsonConvert.DeserializeObject<LearnSettingInfo>(
                    HttpUtility.UrlDecode(query[nameof(LearnSettingInfo)]));
            }
            catch (Exception exception)
            {
                _logService.LogException("Could not apply query attributes in simple learn", exception);
                throw;
            }
        }

        #endregion

        #region OnAppearing

        public async void OnAppearing()
        {
            // The user id falls back to Guid.Empty when McUser is null, so the screen report needs
            // no signed-in user.
            _firebaseAnalyticsService.SetCurrentScreen(
                "SystemLearnPage",
                ((AppShell)Shell.Current).McUser?.UserId.ToString() ?? Guid.Empty.ToString());

            // Awaited inside async void, so any exception from ProcessNextCard does not reach a
            // caller of OnAppearing.
            await ProcessNextCard();
        }

        #endregion
    }
}
