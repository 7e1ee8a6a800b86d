/*
 * Sends log entries to the web service without letting any failure reach the caller: the two
 * public methods build a LogInput with a prefixed title and the device information, and a
 * fire-and-forget helper adds the locally stored user's id and tenant before handing it to the
 * HTTP client. Each step swallows its exceptions, so a lost log entry leaves no trace.
 */
using System;
using System.Linq.Expressions;
using Zalravel.MemoCard.Contracts.DataAccess;
using Zalravel.MemoCard.Contracts.DataTable;
using Zalravel.MemoCard.Contracts.Enums;
using Zalravel.MemoCard.Contracts.HttpClient;
using Zalravel.MemoCard.Contracts.Models;
using Zalravel.MemoCard.Contracts.Services;

namespace Zalravel.MemoCard.Core.Service
{
    /// <summary>
    /// Provides functionality to log message and exceptions to the web service
    /// </summary>
    public class LogService : ILogService
    {
        private readonly IMemoCardHttpClient _httpClient;

        private readonly IMcRepository _repository;

        private readonly String _deviceInformation;

        public LogService(IMcRepository repository, IMemoCardHttpClient httpClient, String deviceInformation)
        {
            _repository = repository;
            _httpClient = httpClient;
            _deviceInformation = deviceInformation;
        }

        /// <summary>
        /// Returns before the entry is actually sent, since SendLogMessage carries on after its
        /// first await.
        /// </summary>
        public void LogMessage(String title, String message, String detailMessage, LogSeverity logSeverity)
        {
            try
            {
                var log = new LogInput
                          {
                              LogSeverity = logSeverity,
                              DetailMessage = detailMessage,
                              Title = "Xamarin V2 - " + title,
                              DeviceInformation = _deviceInformation,
                              Message = message
                          };
                SendLogMessage(log);
            }
            catch (Exception)
            {
                // nothing to do here
            }
        }

        /// <summary>
        /// A null ex throws on ex.Message, which the catch below swallows, so nothing is sent.
        /// </summary>
        public void LogException(String title, Exception ex, LogSeverity logSeverity)
        {
            try
            {
                // The inner exception is rendered through its ToString, which includes its own
                // type, message and stack trace.
                var log = new LogInput
                          {
                              Title = "Xamarin V2 - " + title,
                              LogSeverity = logSeverity,
                              Message = ex.Message,
                              DeviceInformation = _deviceInformation,
                              DetailMessage =
                                  $"StackTrace: {ex.StackTrace} | InnerException: {ex.InnerException}"
                          };
                SendLogMessage(log);
            }
            catch (Exception)
            {
                // nothing to do here
            }
        }

        /// <summary>
        /// async void: the caller's try/catch only covers the part before the first await, so a
        /// later failure, such as in the repository lookup, is swallowed here.
        /// </summary>
        private async void SendLogMessage(LogInput logInput)
        {
            try
            {
                var user = await _repository.GetAsync<McUser>(x => true);

                // With no stored user the entry still goes out, with an empty Guid as UserId and
                // "MemoCard" as Tenant.
                logInput.UserId = user?.UserId ?? Guid.Empty;
                logInput.Tenant = user?.TenantName ?? "MemoCard";

                // The call's result is not awaited, so this method ends once the send is started
                // and only errors thrown before that point reach the catch.
                _httpClient.WriteLogMessageAsync(logInput);
            }
            catch (Exception)
            {
                // nothing to do here
            }
        }
    }
}
