/*
 * Builds colon-separated event paths in static strings, one string for each game flow, and sends
 * them to GAManager as design events. Callers pass a flow string by ref, and the AppendAndLogEvent
 * overloads extend it and then log the whole path: an empty flow given "store" and then "buy" logs
 * "store" and then "store:buy". ResetEventFlow empties a flow so the next append starts a new
 * path.
 */
using UnityEngine;

public class GAEventLogger
{

    public static string IAPStoreFlow = string.Empty;
    public static string MainGameFlow = string.Empty;
    public static string OneTimeOfferFlow = string.Empty;
    public static string TutorialFlow = string.Empty;

    public static void AppendAndLogEvent(ref string eventID, string eventAppend)
    {
        if (eventID.Length == 0)
        {
            eventID = eventAppend;
        }
        else
        {
            eventID = eventID + ":" + eventAppend;
        }
        LogDesignEvent(eventID);
    }

    /// <summary>
    /// The append and the log happen only when ifContains already occurs in the path; otherwise the
    /// path is left as it is and nothing is sent.
    /// </summary>
    public static void AppendAndLogEvent(ref string eventID, string eventAppend, string ifContains)
    {
        if (eventID.Contains(ifContains))
        {
            eventID = eventID + ":" + eventAppend;
            LogDesignEvent(eventID);
        }
    }

    public static void AppendAndLogEvent(ref string eventID, string eventAppend, string ifContains, string ifNotContains)
    {
        if (eventID.Contains(ifContains) && !eventID.Contains(ifNotContains))
        {
            eventID = eventID + ":" + eventAppend;
            LogDesignEvent(eventID);
        }
    }
     

    public static void AppendEvent(ref string eventID, string eventAppend)
    {
            eventID = eventID + ":" + eventAppend;
    }

    public static void LogDesignEvent(string eventTag)
    {
        SingeltonBase<GAManager>.Instance.LogDesignEvent(eventTag);
    }

    public static void ResetEventFlow(ref string eventTag)
    {
        eventTag = string.Empty;
    }
}
