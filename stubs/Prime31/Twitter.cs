// Stand-in for Prime31's Twitter plug-in for Android. A sign-in service: nobody is logged in unless the host signs
// someone in (HostSignIn); a status update is recorded and answered by the host (HostAnswerPost).
using System;
using System.Collections.Generic;
using UnityEngine;

public static class TwitterAndroid
{
    public static string ConsumerKey, ConsumerSecret, UserName;
    public static int LoginDialogs;
    // Every status update sent, in order.
    public static List<string> Posts = new List<string>();
    static string pendingPost;

    public static void init(string consumerKey, string consumerSecret, string callbackUrlScheme)
    {
        ConsumerKey = consumerKey;
        ConsumerSecret = consumerSecret;
    }

    public static bool isLoggedIn()
    {
        return UserName != null;
    }

    public static void showLoginDialog(bool useExternalBrowser)
    {
        LoginDialogs++;
        Debug.Log("[twitter] log-in dialog");
    }

    public static void postStatusUpdate(string status)
    {
        Posts.Add(status);
        pendingPost = status;
        Debug.Log("[twitter] post: " + status);
    }

    public static void HostSignIn(string userName)
    {
        UserName = userName;
    }

    // The pending status update is posted (requestDidFinishEvent with the tweet) or fails (requestDidFailEvent).
    public static bool HostAnswerPost(bool posted)
    {
        if (pendingPost == null)
            return false;
        string status = pendingPost;
        pendingPost = null;
        if (posted)
            TwitterManager.requestDidFinishEvent?.Invoke(new Dictionary<string, object> { { "text", status }, { "user", UserName } });
        else
            TwitterManager.requestDidFailEvent?.Invoke("Status update failed");
        return true;
    }
}

public static class TwitterManager
{
    public static Action<object> requestDidFinishEvent;
    public static Action<string> requestDidFailEvent;
}
