using System;
using Zalravel.MemoCard.Contracts.Enums;

namespace Zalravel.MemoCard.Contracts.Services
{
    /// <summary>
    /// Sends log entries to the server without waiting for them.
    /// </summary>
    public interface ILogService
    {
        void LogMessage(string title, string message, string detailMessage, LogSeverity logSeverity = LogSeverity.Info);
        void LogException(string title, Exception ex, LogSeverity logSeverity = LogSeverity.Error);
    }
}
