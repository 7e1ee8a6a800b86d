using System.Collections.Generic;
using Zalravel.MemoCard.Contracts.Models;

namespace Zalravel.MemoCard.Contracts.Services.Firebase
{
    /// <summary>
    /// Analytics of the platform; the app gets it from the Xamarin DependencyService.
    /// </summary>
    public interface IFirebaseAnalyticsService
    {
        void SetCurrentScreen(string screenName, string userId);
        void SetUserId(string userId);
        void LogEvent(string eventName, string paramName, string value);
        void LogEvent(string eventName, IDictionary<string, string> parameters);
    }
}
