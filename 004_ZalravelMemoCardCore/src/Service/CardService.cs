/*
 * Manages flashcards: it reads cards and their answers from the local repository, builds view
 * models with HTML checkbox markup for the edit screens, searches and highlights them, and adds,
 * updates or deletes cards. UpsertCardAsync sends each change to the server first through the HTTP
 * client, tagged with the device information given at construction. It changes the local
 * repository only after the server reports success. Answers are read through ICardAnswerService
 * when viewing but written directly through the repository when upserting. The delete methods log
 * failures through ILogService and return false, while UpsertCardAsync lets exceptions from the
 * client or repository propagate.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using Zalravel.MemoCard.Contracts.DataAccess;
using Zalravel.MemoCard.Contracts.DataTable;
using Zalravel.MemoCard.Contracts.Enums;
using Zalravel.MemoCard.Contracts.HttpClient;
using Zalravel.MemoCard.Contracts.Models;
using Zalravel.MemoCard.Contracts.Models.CardAnswerModel;
using Zalravel.MemoCard.Contracts.Models.CardModel;
using Zalravel.MemoCard.Contracts.Models.CardModel.Input;
using Zalravel.MemoCard.Contracts.Services;
using Zalravel.MemoCard.Core.Extensions;
using Zalravel.MemoCard.Core.Helper;

namespace Zalravel.MemoCard.Core.Service
{
    public class CardService : ICardService
    {
        private readonly ILogService _logService;
        /// <summary>
        /// This value is sent with each server request as DeviceInformation.
        /// </summary>
        private readonly string _deviceInformation;
        private readonly IMemoCardHttpClient _httpClient;
        private readonly IMcRepository _repository;
        private readonly ICardAnswerService _cardAnswerService;

        public CardService(
            ILogService logService, 
            string deviceInformation,  
            IMemoCardHttpClient httpClient,
            IMcRepository repository,
            ICardAnswerService cardAnswerService)
        {
            _cardAnswerService = cardAnswerService;
            _logService = logService;
            _httpClient = httpClient;
            _deviceInformation = deviceInformation;
            _repository = repository;
        }

        public Card GetLocal(Guid cardId)
        {
            // Blocks the calling thread on GetLocalAsync via Task.Run and Result.
            return Task.Run(async () =>
            {
               return await GetLocalAsync(cardId);
            }).Result;
        }

        public async Task<Card> GetLocalAsync(Guid cardId)
        {
            return await _repository.GetAsync<Card>(x=>x.CardId == cardId);
        }

        /// <summary>
        /// Uses one query for the set plus one answer query per card of control type 2, so a set
        /// with three such cards costs four repository calls.
        /// </summary>
        public async Task<ObservableCollection<ViewCardModel>> GetLocalCardsForEdit(Guid cardSetId, bool descending)
        {
            var viewCardModels = new ObservableCollection<ViewCardModel>();
            var cards = await _repository.GetAllWhereAsync<Card>(x => x.CardSetId == cardSetId);

            List<Card> sortedCards;

            if (descending)
            {
                // Orders by OrderIndex; cards with equal indexes keep the repository's order
                // because LINQ ordering is stable.
                sortedCards = cards.OrderByDescending(x => x.OrderIndex).ToList();
            }
            else
            {
                sortedCards = cards.OrderBy(x => x.OrderIndex).ToList();
            }

            foreach (var card in sortedCards)
            {
                // Cards not of control type 2 keep this empty list. So a card of any type other
                // than 1 or 2 gets a BackText of just the empty wrapper, <div><ul ...></ul></div>.
                var cardAnswers = new List<ViewCardAnswerModel>();

                if (card.ControlType == 2)
                {
                    cardAnswers = await _cardAnswerService.GetLocalCardAnswerForEdit(card.CardId);
                }
                
                // BackText is the stored text only for control type 1; every other type shows its
                // answers as checkbox markup instead.
                viewCardModels.Add(new ViewCardModel
                {
                    Active = card.Active,
                    FrontText = card.FrontText,
                    BackText = card.ControlType != 1 ? CreateCheckBoxControl(cardAnswers) : card.BackText,
                    CardAnswer = cardAnswers,
                    CardSetId = card.CardSetId,
                    CardId = card.CardId,
                    ControlType = card.ControlType,
                    OrderIndex = card.OrderIndex
                });
            }

            return viewCardModels;
        }

        public async Task<bool> DeleteCardOnServerAsync(Guid cardId, Guid userId, string sysLang)
        {
            try
            {
                // Any exception from the client is logged and reported as false, the same as a
                // server-side failure.
                var deleteResult = await _httpClient.DeleteCardAsync(new DeleteCardInput
                {
                    UserId = userId,
                    CardId = cardId,
                    DeviceInformation = _deviceInformation,
                    SysLang = sysLang
                });

                return deleteResult.IsSuccess;
            }
            catch (Exception exception)
            {
                _logService.LogException($"Could not delete server card id: {cardId} from User {userId}", exception);
                return false;
            }
        }

        public async Task<bool> DeleteCardLocalAsync(Guid cardId, Guid userId)
        {
            try
            {
                // A card that is already absent counts as success, so repeating the delete still
                // returns true.
                var localCard = await _repository.GetAsync<Card>(x => x.CardId == cardId);

                if (localCard != null)
                {
                    await _repository.DeleteOneAsync<Card>(localCard);
                }

                return true;
            }
            catch (Exception exception)
            {
                _logService.LogException($"Could not delete local card id : {cardId} from User {userId}", exception);
                return false;
            }
        }

        /// <summary>
        /// searchTerm must not be null, since it is trimmed before each comparison.
        /// </summary>
        public async Task<List<ViewCardModel>> SearchAsync(Guid cardSetId, bool descending, string searchTerm)
        {
            var searchResult = new List<ViewCardModel>();
            var cards = await GetLocalCardsForEdit(cardSetId, descending);
            // Matching ignores case and surrounding spaces in the term: FrontText 'Hello World'
            // matches ' world '. Because && binds tighter than ||, each side is tested only when
            // it is non-empty, and a match on either side is enough. For control types other than
            // 1, BackText already holds the checkbox markup, so that markup is what gets searched.
            searchResult.AddRange(cards
                .Where(x => !string.IsNullOrEmpty(x.FrontText) && x.FrontText.Trim().ToLower().Contains(searchTerm.Trim().ToLower()) ||
                            !string.IsNullOrEmpty(x.BackText) && x.BackText.Trim().ToLower().Contains(searchTerm.Trim().ToLower())).ToList());

            foreach (var model in searchResult)
            {
                // Both fields are highlighted even if only one matched. The view models are built
                // fresh on each call, so stored cards are untouched.
                model.FrontText = TextHighlighter.HighlightKeyWords(model.FrontText, searchTerm);
                model.BackText = TextHighlighter.HighlightKeyWords(model.BackText, searchTerm);
            }

            return searchResult;
        }

        public async Task<bool> UpsertCardAsync(Guid userId, EditCard editCard)
        {
            // The server comes first: if it rejects the change, nothing local is written and false
            // is returned.
            switch (editCard.ModifyState)
            {
                case ModifyState.Insert:
                    var upsertCardPayloadAdd = await AddNewCardOnServerAsync(userId, editCard);

                    if (!upsertCardPayloadAdd.IsSuccess)
                    {
                        return false;
                    }

                    // The local row is built from the card the server returns, not from editCard,
                    // so it takes the server's values. Its answers are inserted only when the
                    // returned card has control type 2.
                    await AddNewCardLocalAsync(upsertCardPayloadAdd.Card.ToCard());

                    if (upsertCardPayloadAdd.Card.ControlType == 2)
                    {
                        await AddNewCardAnswersAsync(upsertCardPayloadAdd.Card.CardAnswer);
                    }

                    break;
                case ModifyState.Update:
                    var upsertCardPayloadUpdate = await UpdateCardOnServerAsync(userId, editCard);

                    if (!upsertCardPayloadUpdate.IsSuccess)
                    {
                        return false;
                    }

                    var existingCard =
                        await _repository.GetAsync<Card>(x => x.CardId == editCard.CardId);

                    if (existingCard != null)
                    {
                        // The card row is rebuilt from editCard via ToUpdatedCard, but the answers
                        // below come from the server payload.
                        await _repository.InsertOrReplaceAsync<Card>(existingCard.ToUpdatedCard(editCard));

                        if (editCard.ControlType == 2)
                        {
                            // Answers are replaced wholesale: every stored answer for the card is
                            // deleted, then the server's list is inserted. ToList copies the
                            // results before the deletes start.
                            var oldCardAnswers = await _repository.GetAllWhereAsync<CardAnswer>(x => x.CardId == editCard.CardId);
                            foreach (var oldCardAnswer in oldCardAnswers.ToList())
                            {
                                await _repository.DeleteOneAsync<CardAnswer>(oldCardAnswer);
                            }
                            foreach (var editCardAnswer in upsertCardPayloadUpdate.Card.CardAnswer)
                            {
                                await _repository.InsertAsync<CardAnswer>(editCardAnswer.ToCardAnswer());
                            }
                        }
                    }
                    else
                    {
                        // A missing local card yields false even though the server update has
                        // already succeeded.
                        return false;
                    }
                    
                    break;
                default:
                    // Any other ModifyState writes nothing.
                    return false;
            }

            return true;
        }

        public async Task<int> GetCardCountAsync(Guid cardSetId)
        {
            // Loads every card of the set and counts them in memory.
            var cards = (await _repository.GetAllWhereAsync<Card>(x=>x.CardSetId == cardSetId)).ToList();
            return cards.Count;
        }

        private async Task<UpsertCardPayload> AddNewCardOnServerAsync(Guid userId, EditCard editCard)
        {
            return await _httpClient.AddNewCardAsync(new AddCardInput
            {
                DeviceInformation = _deviceInformation,
                EditCard = editCard,
                UserId = userId
            });
        }

        private async Task<UpsertCardPayload> UpdateCardOnServerAsync(Guid userId, EditCard editCard)
        {
            // The update reuses AddCardInput; only the client method differs from the insert call.
            return await _httpClient.UpdateCardAsync(new AddCardInput
            {
                DeviceInformation = _deviceInformation,
                EditCard = editCard,
                UserId = userId
            });
        }

        private async Task AddNewCardLocalAsync(Card card)
        {
            await _repository.InsertAsync<Card>(card);
        }

        /// <summary>
        /// Inserts one row per answer, in list order.
        /// </summary>
        private async Task AddNewCardAnswersAsync(List<EditCardAnswer> cardAnswers)
        {
            foreach (var cardAnswer in cardAnswers)
            {
                await _repository.InsertAsync<CardAnswer>(cardAnswer.ToCardAnswer());
            }
        }

        public string CreateCheckBoxControl(List<ViewCardAnswerModel> cardAnswers)
        {
            StringBuilder checkboxAnswers = new StringBuilder();
            checkboxAnswers.Append("<div><ul style='margin: 0; list-style: none;float: left; padding: 0'>");

            foreach (var cardAnswer in cardAnswers)
            {
                // Answer text is HTML-encoded so characters such as < and & show as text, e.g.
                // 'a<b' becomes 'a&lt;b'; only the surrounding markup is raw.
                var answerText = WebUtility.HtmlEncode(cardAnswer.AnswerText);
                // Correct answers get a pre-checked, colored box; the others get an empty one.
                checkboxAnswers.Append(cardAnswer.IsCorrect
                    ? $"<li style='padding: 3px'><input type='checkbox' style='accent-color: #6fcd11' checked><span style='padding-left:8px;'>{answerText}</span></li>"
                    : $"<li style='padding: 3px'><input type='checkbox'><span style='padding-left:8px;'>{answerText}</span></li>");
            }

            checkboxAnswers.Append("</ul></div>");

            return checkboxAnswers.ToString();
        }
    }
}
