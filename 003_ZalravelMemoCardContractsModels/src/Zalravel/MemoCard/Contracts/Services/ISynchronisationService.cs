/*
 * Syncs the user's account with the server, either fully or for one card set, and separately sends
 * the saved question results.
 */
using System;
using System.Threading.Tasks;
using Zalravel.MemoCard.Contracts.Models;

namespace Zalravel.MemoCard.Contracts.Services
{
    public interface ISynchronisationService
    {
        Task<SyncAccountPayload> StartAccountSyncAsync(Guid userId, string sysLang, Guid cardSetIdToSync, bool syncOneCardSet = false);
        Task StartSendSavedQuestionResult();
    }
}
