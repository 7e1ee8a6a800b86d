// Stand-in for the Firebase analytics service that the Android head registers: it records nothing.
using System.Collections.Generic;
using Zalravel.MemoCard.Contracts.Services.Firebase;

namespace MemoCardHost
{
    internal sealed class Analytics : IFirebaseAnalyticsService
    {
        public void SetCurrentScreen(string screenName, string userId)
        {
        }

        public void SetUserId(string userId)
        {
        }

        public void LogEvent(string eventName, string paramName, string value)
        {
        }

        public void LogEvent(string eventName, IDictionary<string, string> parameters)
        {
        }
    }
}
