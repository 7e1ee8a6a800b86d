/*
 * Runs a simple-mode learn session. LearnBaseViewModel gets the method the resolver returns for
 * SimpleLearnMethod.LearnStrategyName, and the card flow runs in that base class. Shell passes
 * LearnSettingInfo as URL-encoded JSON, and each appearance reports the screen and then awaits
 * ProcessNextCard.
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
using Zalravel.MemoCard.ViewModels.Base;
using Xamarin.Forms;

namespace Zalravel.MemoCard.ViewModels.Learn
{
    public class SimpleLearnViewModel : LearnBaseViewModel, IQueryAttributable
    {
        #region Fields

        private readonly ILogService _logService;
        private readonly IFirebaseAnalyticsService _firebaseAnalyticsService;

        #endregion

        #region Constructor

        /// <summary>
        /// The strategy is resolved once, in the base constructor call, so the instance keeps the
        /// same learn method for its whole life.
        /// </summary>
        public SimpleLearnViewModel(
            ILearnMethodResolver learnMethodResolver,
            CheckBoxHelper checkBoxHelper,
            ILogService logService,
            ILearnResultService learnResultService,
            ILearnService learnService,
            IDialogHelper dialogHelper,
            IFirebaseAnalyticsService firebaseAnalyticsService)
            : base(
                learnMethodResolver.Resolve(SimpleLearnMethod.LearnStrategyName),
                checkBoxHelper,
                logService,
                learnResultService,
                learnService,
                dialogHelper,
                firebaseAnalyticsService)
        {
            _logService = logService;
            _firebaseAnalyticsService = firebaseAnalyticsService;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// A bad query is logged and then rethrown, with no error dialog and no back navigation. A
        /// JSON null is not checked and leaves LearnSettingInfo null.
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
            // Guid.Empty stands in for the user id when McUser is null.
            _firebaseAnalyticsService.SetCurrentScreen(
                "SimpleLearnPage",
                ((AppShell) Shell.Current).McUser?.UserId.ToString() ?? Guid.Empty.ToString());

            // ProcessNextCard from LearnBaseViewModel runs on every appearance. It is awaited
            // inside async void, so any exception it throws is not returned to a caller.
            await ProcessNextCard();
        }

        #endregion
    }
}
