/*
 * Takes the card set id and a card-page flag from Shell navigation query parameters. The id is
 * saved in Preferences under "CardSetId", where EditCardSetViewModel later reads it. If reading
 * the query fails, the error is logged. When no id was set, the user also sees a general error and
 * is sent back one page.
 */
namespace Zalravel.MemoCard.ViewModels.CardSets
{
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using System.Web;
    using Acr.UserDialogs;
    using MemoCard.Contracts.Services;
    using MemoCard.Helpers.Dialog;
    using MemoCard.ViewModels.Base;
    using Xamarin.Forms;
    using static MemoCard.Helpers.Resource.TranslateExtensions;
    using Xamarin.Essentials;

    public class TappedCardSetEditViewModel : BaseViewModel, IQueryAttributable
    {
        private bool _isCardPageSelected;
        private Guid _cardSetId;

        private readonly ILogService _logService;
        private readonly IDialogHelper _dialogHelper;

        /// <summary>
        /// Both values are URL-decoded before parsing. A missing key, a bad Guid or text that is
        /// not "true" or "false" throws and is handled in the catch.
        /// </summary>
        public void ApplyQueryAttributes(IDictionary<string, string> query)
        {
            try
            {
                this.CardSetId = Guid.Parse(HttpUtility.UrlDecode(query["CardSetId"]));
                this.IsCardPageSelected = Convert.ToBoolean(HttpUtility.UrlDecode(query["IsCardPageSelected"]));

                Preferences.Clear("CardSetId");
                Preferences.Set("CardSetId", CardSetId.ToString());
            }
            catch (Exception ex)
            {
                _logService.LogException("Could not apply query attributes in EditCardSet", ex, Contracts.Enums.LogSeverity.Error);

                // Navigation back happens only when the id was never set. If the id parsed but the
                // flag failed, the user stays, and the id is not written to Preferences.
                if (CardSetId == Guid.Empty)
                {
                    _dialogHelper.ShowGeneralError(GetTranslation("ErrorTitle"), GetTranslation("ErrorGeneralMessage"));
                    // Navigation is queued on the main thread without being awaited.
                    Device.BeginInvokeOnMainThread(async () => await Shell.Current.GoToAsync(".."));
                }
                   
            }
        }
        public bool IsCardPageSelected
        {
            get { return _isCardPageSelected; }
            set
            {
                _isCardPageSelected = value;
                RaisePropertyChanged(() => IsCardPageSelected);
            }
        }
        private Guid CardSetId
        {
            get { return _cardSetId; }
            set
            {
                _cardSetId = value;
                RaisePropertyChanged(() => CardSetId);
            }
        }

        public TappedCardSetEditViewModel(ILogService logService, IDialogHelper dialogHelper)
        {
            _logService = logService;
            _dialogHelper = dialogHelper;
        }
        public void OnAppearing()
        {

        }
    }
}
