// Stand-in for the scripting host's message events, for this library's build, tests and example.
// The library raises an info message; the host subscribes to show it.
using System;

namespace DynamoServices
{
    public static class LogWarningMessageEvents
    {
        public static event Action<string> LogInfoMessage;

        public static void OnLogInfoMessage(string message)
        {
            LogInfoMessage?.Invoke(message);
        }
    }
}
