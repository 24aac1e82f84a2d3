using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Helpers for reading Graph replies and loading profile pictures.
/// </summary>
public static class GraphUtil
{
    /// <summary>
    /// The url inside a user's "picture": {"data": {"url": ...}}, or null when there is none.
    /// </summary>
    public static string DeserializePictureURL(IDictionary<string, object> user)
    {
        object picture;
        if (user == null || !user.TryGetValue("picture", out picture))
        {
            return null;
        }
        Dictionary<string, object> data = ((Dictionary<string, object>)picture)["data"] as Dictionary<string, object>;
        return data == null ? null : data["url"] as string;
    }

    public static string GetPictureQuery(string facebookID, int width, int height)
    {
        return "/" + facebookID + "/picture?width=" + width + "&height=" + height;
    }

    public static int GetScoreFromEntry(object entry)
    {
        return Convert.ToInt32(((Dictionary<string, object>)entry)["score"]);
    }

    /// <summary>
    /// Downloads the picture and calls back with it, or with null when the download fails.
    /// </summary>
    public static void LoadImgFromURL(string url, Action<Texture> callback)
    {
        Coroutiner.StartCoroutine(LoadImg(url, callback));
    }

    public static void LoadImgFromURL(string url, SocialIdentity identity, Action<Texture, SocialIdentity> callback)
    {
        LoadImgFromURL(url, delegate (Texture texture) { callback(texture, identity); });
    }

    static IEnumerator LoadImg(string url, Action<Texture> callback)
    {
        WWW www = new WWW(url);
        yield return www;
        callback(www.error == null ? www.texture : null);
    }
}
