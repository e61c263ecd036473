/*
 * Starts a Flurry analytics session on load and wraps plain and timed event logging. The Instance
 * getter finds or creates this component, while the Flurry object itself comes from MonoSingleton.
 * Awake chooses the platform keys by appType.
 */
using UnityEngine;
using Analytics;

public class LANRIDORFlurry : MonoBehaviour {

    private static LANRIDORFlurry _instance;
    public static LANRIDORFlurry Instance {
        get {
            if(_instance == null) {
                _instance = FindObjectOfType<LANRIDORFlurry>();
                if(_instance == null) {
                    GameObject singleTon = new GameObject("LANRIDORFlurry");
                    _instance = singleTon.AddComponent<LANRIDORFlurry>();
                }
            }
            return _instance;
        }
    }

    [Header("Flurry Settings")]
    public AppType appType;
    [SerializeField]
    private string _iosFullApiKey = string.Empty;
    [SerializeField]
    private string _iosFreeApiKey = string.Empty;
    [SerializeField]
    private string _androidGooglePlayApiKey = string.Empty;
    [SerializeField]
    private string _androidAmazonApiKey = string.Empty;

    void Awake () {
        IAnalytics flurry;
        flurry = MonoSingleton<Flurry>.Instance;

        flurry.SetLogLevel(Analytics.LogLevel.All);
        // Free pairs the free iOS key with the Google Play key; any other appType pairs the full
        // iOS key with the Amazon key.
        if(appType == AppType.Free) {
            flurry.StartSession(this._iosFreeApiKey, this._androidGooglePlayApiKey);
        }
        else {
            flurry.StartSession(this._iosFullApiKey, this._androidAmazonApiKey);
        }
    }

    /// <summary>
    /// Logs an event called name with a single parameter, key set to val.
    /// </summary>
    public void pSetEventNameKeyVal(string name, string key, string val)
    {
        MonoSingleton<Flurry>.Instance.LogEvent(name, new System.Collections.Generic.Dictionary<string, string>()
        {
            { key, val }
        });
    }

    /// <summary>
    /// key serves as both the event name and the parameter key.
    /// </summary>
    public void pSetEventKeyVal(string key, string val)
    {
        MonoSingleton<Flurry>.Instance.LogEvent(key, new System.Collections.Generic.Dictionary<string, string>()
        {
            { key, val }
        });

    }
    /// <summary>
    /// The single string is the event name, the parameter key and the value.
    /// </summary>
    public void pSetEventStr(string str)
    {
        MonoSingleton<Flurry>.Instance.LogEvent(str, new System.Collections.Generic.Dictionary<string, string>
        {
            { str, str }
        });

    }

    public void pBeginTimedEvent(string str)
    {
        MonoSingleton<Flurry>.Instance.BeginLogEvent(str);
    }
    /// <summary>
    /// Closes the timed event that pBeginTimedEvent opened under the same name.
    /// </summary>
    public void pEndTimedEvent(string str)
    {
        MonoSingleton<Flurry>.Instance.EndLogEvent(str);
    }

    void Start()
    {
        FlurryAndroid.SetLogEnabled(true);
        // The timed event starts only when the scene named game is loaded.
        if (Application.loadedLevelName == "game")
        {
            MonoSingleton<Flurry>.Instance.BeginLogEvent("timed-event");
        }
    }

    /// <summary>
    /// Because of the Conditional attribute, calls to these methods are removed from builds that
    /// are not editor builds.
    /// </summary>
    [System.Diagnostics.Conditional("UNITY_EDITOR")]
    void Assert(bool condition, string message, Object context)
    {
        if (!condition)
        {
            Debug.LogError(message, context);
        }
    }

    [System.Diagnostics.Conditional("UNITY_EDITOR")]
    void AssertNotNull(object target, string message, Object context)
    {
      
    }
}
