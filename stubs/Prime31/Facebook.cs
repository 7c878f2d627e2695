// Stand-in for Prime31's Facebook plug-in for Android (sign-in, Graph requests, share dialog). A sign-in service:
// nobody is signed in, so log-in fails, unless the host signs a person in (HostSignIn); the share dialog shows
// nothing and answers what the host says (HostAnswerShareDialog).
using System;
using System.Collections.Generic;
using Prime31;
using UnityEngine;

public static class FacebookAndroid
{
    // The person signed in to Facebook on this device (HostSignIn), or null; whether the app's session is open.
    public static Dictionary<string, object> Person;
    public static bool SessionOpen;
    public static bool Initialized;
    // The parameters of every share dialog opened, in order.
    public static List<Dictionary<string, object>> ShareDialogs = new List<Dictionary<string, object>>();
    static bool shareDialogOpen;

    public static void init(bool printDebugLogs)
    {
        Initialized = true;
    }

    public static void logout()
    {
        SessionOpen = false;
    }

    public static void loginWithReadPermissions(string[] permissions)
    {
        if (Person == null)
        {
            FacebookManager.loginFailedEvent?.Invoke(new P31Error("No Facebook account on this device"));
            return;
        }
        SessionOpen = true;
        FacebookManager.sessionOpenedEvent?.Invoke();
    }

    public static void showFacebookShareDialog(Dictionary<string, object> parameters)
    {
        ShareDialogs.Add(new Dictionary<string, object>(parameters));
        shareDialogOpen = true;
        Debug.Log("[facebook share dialog] " + Json.encode(parameters));
    }

    // Signs a person in on this device: log-in then succeeds and the Graph request "me" returns these fields.
    public static void HostSignIn(Dictionary<string, object> person)
    {
        Person = person;
    }

    // The open share dialog closes: "post" or "cancel" answer with the dialog's completion keys and that gesture,
    // "error" with shareDialogFailedEvent, anything else (e.g. null) with a result that lacks the keys.
    public static bool HostAnswerShareDialog(string gesture)
    {
        if (!shareDialogOpen)
            return false;
        shareDialogOpen = false;
        if (gesture == "error")
        {
            FacebookManager.shareDialogFailedEvent?.Invoke(new P31Error("Share dialog error"));
            return true;
        }
        Dictionary<string, object> result = new Dictionary<string, object>();
        if (gesture == "post" || gesture == "cancel")
        {
            result["com.facebook.platform.extra.DID_COMPLETE"] = "true";
            result["com.facebook.platform.extra.COMPLETION_GESTURE"] = gesture;
            result["com.facebook.platform.protocol.PROTOCOL_ACTION"] = "com.facebook.platform.action.reply.FEED_DIALOG";
        }
        FacebookManager.shareDialogSucceededEvent?.Invoke(result);
        return true;
    }
}

public static class FacebookManager
{
    public static Action sessionOpenedEvent;
    public static Action<P31Error> loginFailedEvent;
    public static Action<Dictionary<string, object>> shareDialogSucceededEvent;
    public static Action<P31Error> shareDialogFailedEvent;
}

public class Facebook
{
    public static readonly Facebook instance = new Facebook();

    // Answers from the signed-in person's fields: those named after "fields=" (a name up to its first '.' or '('),
    // or all of them; an error when the session is not open.
    public void graphRequest(string graphPath, HTTPVerb httpMethod, Action<string, object> completionHandler)
    {
        if (!FacebookAndroid.SessionOpen || FacebookAndroid.Person == null)
        {
            completionHandler("No open Facebook session", null);
            return;
        }
        int at = graphPath.IndexOf("fields=", StringComparison.Ordinal);
        JsonObject result = new JsonObject();
        foreach (KeyValuePair<string, object> field in FacebookAndroid.Person)
            result[field.Key] = field.Value;
        if (at >= 0)
        {
            List<string> asked = new List<string>();
            foreach (string f in graphPath.Substring(at + 7).Split(','))
                asked.Add(f.Split('.', '(')[0]);
            foreach (string key in new List<string>(result.Keys))
                if (!asked.Contains(key))
                    result.Remove(key);
        }
        completionHandler(null, result);
    }
}
