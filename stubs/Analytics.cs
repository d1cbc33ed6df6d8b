// Stand-ins for analytics and crash reporting (KHD.FlurryAnalytics with its
// SingletonCrossSceneAutoCreate<T>, AppsFlyer, Fabric): each logs what it is asked.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace KHD
{
    /// <summary>One instance, made on first use.</summary>
    public class SingletonCrossSceneAutoCreate<T> : MonoBehaviour where T : MonoBehaviour
    {
        static T instance;

        public static T Instance
        {
            get
            {
                if (instance == null) instance = new GameObject(typeof(T).Name).AddComponent<T>();
                return instance;
            }
        }
    }

    public class FlurryAnalytics : SingletonCrossSceneAutoCreate<FlurryAnalytics>
    {
        public void LogEvent(string eventName) => Debug.Log("Analytics: " + eventName);

        public void LogEventWithParameters(string eventName, Dictionary<string, string> parameters) =>
            Debug.Log("Analytics: " + eventName + " (" + string.Join(", ", parameters.Select(p => p.Key + ": " + p.Value)) + ")");
    }
}

public static class AppsFlyer
{
    /// <summary>
    /// Both setters have empty bodies here, so the key and app id are dropped, while the AppsFlyer
    /// SDK keeps them for tracking.
    /// </summary>
    public static void setAppsFlyerKey(string key) { }
    public static void setAppID(string appId) { }
    public static void init(string key, string callbackObject) => Debug.Log("AppsFlyer: init");
    public static void trackRichEvent(string eventName, Dictionary<string, string> values) => Debug.Log("AppsFlyer: " + eventName);
}

namespace Fabric.Runtime
{
    public static class Fabric
    {
        public static void Initialize() => Debug.Log("Fabric: initialized");
    }
}
