// Stand-ins for the plug-ins the game was built with: the water package's WaterBase, and the
// analytics plug-in (namespace Analytics). The analytics service can't be reached from here: Flurry
// writes each call, with its keys and parameters, through Debug.Log and calls no network.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class WaterBase : MonoBehaviour { }

namespace Analytics
{
    public enum LogLevel { All }

    public interface IAnalytics
    {
        void SetLogLevel(LogLevel level);
        void StartSession(string iOSApiKey, string androidApiKey);
        void LogEvent(string eventName, Dictionary<string, string> parameters);
        void BeginLogEvent(string eventName);
        void EndLogEvent(string eventName);
    }

    public class Flurry : MonoBehaviour, IAnalytics
    {
        public void SetLogLevel(LogLevel level) => Debug.Log("Flurry log level " + level);
        public void StartSession(string iOSApiKey, string androidApiKey) => Debug.Log($"Flurry session: iOS key '{iOSApiKey}', Android key '{androidApiKey}'");
        public void LogEvent(string eventName, Dictionary<string, string> parameters) =>
            Debug.Log($"Flurry event {eventName} {{{string.Join(", ", parameters.Select(p => p.Key + ": " + p.Value))}}}");
        public void BeginLogEvent(string eventName) => Debug.Log("Flurry timed event begins: " + eventName);
        public void EndLogEvent(string eventName) => Debug.Log("Flurry timed event ends: " + eventName);
    }

    public static class FlurryAndroid
    {
        public static void SetLogEnabled(bool enabled) => Debug.Log("Flurry Android log enabled: " + enabled);
    }
}
