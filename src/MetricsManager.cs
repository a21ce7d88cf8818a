/*
 * Sends metric events to Google Analytics and Unity Analytics and, in debug builds, appends
 * readable records to a timestamped text file under persistentDataPath. The static LogMetrics
 * overloads format a record for the file through the singleton, then pass the same dictionary to
 * LogGoogleAnalytics and LogUnityAnalytics. End writes only to the file. Two static references are
 * kept: Instance, set in Awake, is what LogGoogleAnalytics uses to reach the googleAnalytics
 * component; singleton, set in OnEnable, gates file logging. Analytics calls are made even when
 * singleton is null.
 */
using UnityEngine;
using System.IO;
using System;
using System.Collections.Generic;
using System.Linq;

public class MetricsManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake. LogGoogleAnalytics dereferences it, so an event with a "type" key must not be
    /// logged before Awake has run.
    /// </summary>
    public static MetricsManager Instance;

    public GameObject chartboostPrefab;

    public enum Sites
    {
        GoogleAnalytics
    }
   

    public GoogleAnalyticsV4 googleAnalytics;


    /// <summary>
    /// Set in OnEnable. While it is null, the LogMetrics and End methods write nothing to the file.
    /// </summary>
    private static MetricsManager singleton;

    #region Protected members

    /// <summary>
    /// A fourteen-digit local timestamp to the second, added to the file name so each debug run
    /// opens its own file.
    /// </summary>
    string datestamp;
    /// <summary>
    /// Stays null in non-debug builds or when opening the file failed. HandleLog and OnDestroy
    /// check for null before writing.
    /// </summary>
    StreamWriter sw1;
    #endregion
    // Use this for initialization
    void Awake()
    {
        // googleAnalytics must be assigned in the inspector, because it is dereferenced here.
        googleAnalytics.bundleVersion = LanraVexEnvironment.Instance.LanravexVersionName;
        Instance = this;

        if (Debug.isDebugBuild)
        {
            // datestamp must be set before logFile is read on the next line, otherwise the file
            // name gets no suffix.
            datestamp = System.DateTime.Now.ToString("yyyyMMddHHmmss");
            // Sets up the file to write to.
            try
            {
                // Sets up the file to write to.
                sw1 = File.AppendText(logFile);
                // The start marker uses UTC time, while HandleLog stamps later records with local
                // time.
                sw1.WriteLine("[START] Game opens: " + System.DateTime.UtcNow);
            }
            catch
            {
                // Exceptions might be created here when the necessary permissions aren't set up.
            }
        }

    }
    void OnEnable()
    {
        Debug.Log("[STATUS] Production build: " + LanraVexEnvironment.Instance.IsProductionBuild);
        singleton = this;

    }
    /// <summary>
    /// Joins every parameter except the last onto the seed with colons. For example, "A" with
    /// ["b","c","d"] gives "A:b:c". A null, empty or single-item list returns the seed unchanged.
    /// </summary>
    private static string GenerateHierarchy(string seed, List<string> parameters)
    {
        if (parameters != null && parameters.Count > 0)
        {
            for (int last = parameters.Count - 1, i = 0; i < last; i++)
            {
                seed += ":" + parameters[i];
            }
        }

        return seed;
    }

    /// <summary>
    /// Builds a Google Analytics event hit: eventName becomes the category and the value under
    /// "type" becomes the action. Without a "type" key, nothing is sent.
    /// </summary>
    private static void LogGoogleAnalytics(string eventName, Dictionary<string, string> parameters)
    {
        if (!string.IsNullOrEmpty(eventName))
        {
            string type;
            if (parameters == null || !parameters.TryGetValue("type", out type))
                return;

            EventHitBuilder eventHit = new EventHitBuilder().SetEventCategory(eventName).SetEventAction(type).SetDataSource("app");

            List<string> keys = new List<string>(parameters.Keys);
            int length = keys.Count;
            for (int i = 0; i < length; ++i)
            {
                string key = keys[i];
                // "tutorial" becomes the label, and "eventInt" becomes the event value when it
                // parses as an integer. str1 to str4 become custom dimensions, and any other key
                // with an integer value becomes a custom metric.
                if ("tutorial".Equals(key))
                {
                    eventHit.SetEventLabel(parameters[key]);
                }
                else if ("eventInt".Equals(key))
                {
                    int eventVal = 0;
                    if (Int32.TryParse(parameters[key], out eventVal))
                    {
                        eventHit.SetEventValue(eventVal);
                    }
                }
                else if ("str1".Equals(key) || "str2".Equals(key) || "str3".Equals(key) || "str4".Equals(key))
                {
                    // The dimension index is looked up in GameConstants.GA_DIMENSION_TABLE by the
                    // parameter name.
                    eventHit.SetCustomDimension(GameConstants.GA_DIMENSION_TABLE[key], parameters[key]);
                }
                else
                {
                    // This branch also receives the "type" key itself. Values that do not parse as
                    // integers are dropped without notice.
                    int eventValue;
                    if (Int32.TryParse(parameters[key], out eventValue))
                    {
                        eventHit.SetCustomMetric(GameConstants.GA_DIMENSION_TABLE[key], eventValue);
                    }
                }
            }

            MetricsManager.Instance.googleAnalytics.LogEvent(eventHit);
        }
    }

    /// <summary>
    /// When both "currency" and "amount" are present, the event is recorded as a Unity Analytics
    /// transaction instead of a custom event, and eventName is not used. Otherwise all values are
    /// sent as a custom event.
    /// </summary>
    public static void LogUnityAnalytics(string eventName, Dictionary<string, string> parameters = null)
    {

        if (parameters != null && parameters.ContainsKey("currency") && parameters.ContainsKey("amount"))
        {
            decimal amountPrice = decimal.Zero;

            // An amount that fails to parse means nothing is sent at all, not even a custom event.
            if (decimal.TryParse(parameters["amount"], out amountPrice))
            {
                // The amount is scaled by 100, e.g. "4.99" becomes 499.
                amountPrice = amountPrice * 100;
                UnityEngine.Analytics.Analytics.Transaction("GOLD", amountPrice, parameters["currency"]);
            }
        }
        else
        {
            // Null parameters become an empty dictionary, so the custom event is still sent with
            // just its name.
            Dictionary<string, object> objectParams = parameters == null ? new Dictionary<string, object>() : parameters.ToDictionary(p => p.Key, p => (object)p.Value);
            UnityEngine.Analytics.Analytics.CustomEvent(eventName, objectParams);
        }



    }

    /// <summary>
    /// Writes a closing record to the debug file only. No analytics service is called.
    /// </summary>
    public static void End(string eventName, Dictionary<string, string> parameters = null)
    {
        if (MetricsManager.singleton != null)
        {
            string log = "[LOG_END] EVENT " + eventName + " PARAMS: \n";
			if (parameters != null)
			{
                foreach (KeyValuePair<string, string> kvp in parameters)
                {
                    log += kvp.Key + ", " + kvp.Value + "\n";
                }
			}
			MetricsManager.singleton.HandleLog(log);
        }

    }


    public static void LogMetrics(string eventName, Dictionary<string, string> parameters = null, bool timed = false)
    {
        if (MetricsManager.singleton != null)
        {
            string log = "[LOG] EVENT " + eventName + " PARAMS: \n";
			if (parameters != null)
			{
                foreach (KeyValuePair<string, string> kvp in parameters)
                {
                    log += kvp.Key + ", " + kvp.Value + "\n";
                }
			}
			MetricsManager.singleton.HandleLog(log);
		}


        // Both services are called even when singleton is null, so events are reported without any
        // file record.
        LogGoogleAnalytics(eventName, parameters);
        LogUnityAnalytics(eventName, parameters);
    }

    /// <summary>
    /// Same as the overload above, but the site name is included in the file record. Unity
    /// Analytics is called after the switch whatever site is passed.
    /// </summary>
    public static void LogMetrics(Sites site, string eventName, Dictionary<string, string> parameters = null, bool timed = false)
    {
        if (MetricsManager.singleton != null)
        {
            string log = "[LOG] TO " + site.ToString() + " EVENT " + eventName + " PARAMS: \n";
			if (parameters != null)
			{
                foreach (KeyValuePair<string, string> kvp in parameters)
                {
                    log += kvp.Key + ", " + kvp.Value + "\n";
                }
			}
			MetricsManager.singleton.HandleLog(log);
		}


        switch (site)
        {
            case Sites.GoogleAnalytics:
                LogGoogleAnalytics(eventName, parameters);
                break;
        }

        LogUnityAnalytics(eventName, parameters);
    }

    /// <summary>
    /// Read before Awake sets datestamp, the name is just "metricslog" with no timestamp.
    /// </summary>
    public string logFile
    {
        get
        {
            return Application.persistentDataPath + "/metricslog" + datestamp;
        }
    }

    /// <summary>
    /// Writes the end marker and flushes before closing, so buffered records are not lost when the
    /// component is destroyed.
    /// </summary>
    void OnDestroy()
    {
        if (Debug.isDebugBuild)
        {
            if (sw1 != null)
            {
                sw1.WriteLine("[END] Game closes: " + System.DateTime.UtcNow);
                sw1.Flush();
                sw1.Close();
            }
        }
    }

    /// <summary>
    /// Does nothing without an open writer, so release builds produce no file output.
    /// </summary>
    void HandleLog(string logString)
    {
        if (sw1 != null)
            sw1.WriteLine("[" + DateTime.Now + "] " + logString);
    }

}
