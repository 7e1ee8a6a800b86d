/*
 * Runs the exam learning screen. The base view model is built with the learn method the resolver
 * returns for the exam strategy name, so this class only adds navigation input and screen
 * tracking. ApplyQueryAttributes fills LearnSettingInfo from a URL-encoded JSON query value, and
 * OnAppearing reports the screen and then asks the base class for the next card.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using System.Web;
using Xamarin.Forms;
using Zalravel.MemoCard.Contracts.Services;
using Zalravel.MemoCard.Contracts.Services.Firebase;
using Zalravel.MemoCard.Core.LearnMethod;
using Zalravel.MemoCard.Core.LearnMethod.Methods;
using Zalravel.MemoCard.Contracts.Models;
using Zalravel.MemoCard.ViewModels.Base;
using Zalravel.MemoCard.Helpers.Dialog;
using Zalravel.MemoCard.Helpers.Learn;

namespace Zalravel.MemoCard.ViewModels.Learn
{
    public class ExamLearnViewModel : LearnBaseViewModel, IQueryAttributable
    {
        private readonly ILogService _logService;
        private readonly IFirebaseAnalyticsService _firebaseAnalyticsService;

        public ExamLearnViewModel(ILearnMethodResolver learnMethodResolver, CheckBoxHelper checkBoxHelper, ILogService logService, ILearnResultService learnResultService, ILearnService learnService, IDialogHelper dialogHelper, IFirebaseAnalyticsService firebaseAnalyticsService)
            : base(learnMethodResolver.Resolve(ExamLearnMethod.LearnStrategyName), checkBoxHelper, logService, learnResultService, learnService, dialogHelper, firebaseAnalyticsService)
        {
            _logService = logService;
            _firebaseAnalyticsService = firebaseAnalyticsService;
        }
        
        public async void OnAppearing()
        {
            // When the shell has no signed-in user, the visit is reported with the empty Guid as
            // the user id.
            _firebaseAnalyticsService.SetCurrentScreen("ExamLearnPage", ((AppShell)Shell.Current).McUser?.UserId.ToString() ?? Guid.Empty.ToString());
            await ProcessNextCard();
        }

        public void ApplyQueryAttributes(IDictionary<string, string> query)
        {
            try
            {
                // The query value arrives URL-encoded, so it is decoded before the JSON is parsed;
                // a missing LearnSettingInfo key makes the indexer throw KeyNotFoundException.
                LearnSettingInfo = JsonConvert.DeserializeObject<LearnSettingInfo>(HttpUtility.UrlDecode(query["LearnSettingInfo"]));
            }
            catch (Exception ex)
            {
                _logService.LogException("Could not apply query attributes in exam learn", ex);
                // The exception is logged here and then rethrown, so the caller still sees the
                // failure.
                throw;
            }
        }
    }
}
