/*
 * Log entry request carrying its own id, the user and tenant, a LogSeverity value, a title, a
 * message and detail text, plus BaseInput's common fields.
 */
using System;
using Zalravel.MemoCard.Contracts.Enums;

namespace Zalravel.MemoCard.Contracts.Models
{
    public class LogInput : BaseInput
    {
        public Guid LogId { get; set; }
        public Guid UserId { get; set; }
        public string Tenant { get; set; }
        public LogSeverity LogSeverity { get; set; }
        public string Title { get; set; }
        public string Message { get; set; }
        public string DetailMessage { get; set; }
    }
}
