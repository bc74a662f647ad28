/*
 * Wraps Unity's WWW request in a coroutine that first checks whether the network may be used and
 * then reports the outcome through a callback. IsHttpConnection is checked before any request is
 * made. OnGetData turns each outcome into a status code plus a text result.
 */
using UnityEngine;
using System.Collections;

public class HttpUtility
{
    /// <summary>
    /// Holds the callback of the most recent OnGetData call. The offline branch reads the callback
    /// from here.
    /// </summary>
    private static HttpDelegate.HttpCallBack mHttpCallBack;

    public HttpUtility()
    { 
    }

    /// <summary>
    /// Returns false without touching GameData.netWorkState when FrameworkInit disables networking.
    /// Only the unreachable case sets netWorkState to 1. The reachability logs appear only when
    /// isNetLog is on.
    /// </summary>
    public static bool IsHttpConnection()
    {
        if (FrameworkInit.Instance.isNet == false)
        {
            Debug.LogError("HttpUtility---->FrameworkInit.Instance.isNet=false");
            return false;
        }

        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            if (FrameworkInit.Instance.isNetLog == true)
            {
                if (Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork)
                {
                    Debug.LogError("HttpUtility---->IsHttpConnection: Data NetWork");
                }
                else if (Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork)
                {
                    Debug.LogError("HttpUtility---->IsHttpConnection: Wife NetWork");
                }
                else
                {
                    Debug.LogError("HttpUtility---->IsHttpConnection: unknown NetWork");
                }
            }

            return true;
        }

        Debug.LogError("HttpUtility---->IsHttpConnection: Not NetWork");
        GameData.netWorkState = 1;
        return false;
    }

    /// <summary>
    /// Callback codes: -2 means offline and no request is sent; -1 means WWW reported an error,
    /// with an empty result; 0 means success, with the body decoded as UTF-8. A non-null postData
    /// sends a POST.
    /// </summary>
    public static IEnumerator OnGetData(string url, HttpDelegate.HttpCallBack httpCallBack, byte[] postData = null)
    {
        mHttpCallBack = httpCallBack;

        if (IsHttpConnection())
        {            

            if (FrameworkInit.Instance.isNetLog == true)
                Debug.LogError("1HttpUtility=>OnGetData:  URL = " + url);

            WWW www;
            if (postData != null)
            {
                www = new WWW(url, postData);
            }
            else
            {
                www = new WWW(url);
            }            

            yield return www;

            if (www.error != null)
            {

                if (FrameworkInit.Instance.isNetLog == true)
                    Debug.LogError("2HttpUtility=>url=>" + url + "==>HttpUtilityErr:" + www.error + "  Text = " + www.text);

                httpCallBack(-1, string.Empty);
                // After the error callback, waits one more frame before the coroutine ends.
                yield return null;
            }
            else
            {
                string result = System.Text.Encoding.UTF8.GetString(www.bytes);

                if (FrameworkInit.Instance.isNetLog == true)
                    Debug.LogError("3HttpUtility=>url=" + url + "    OnGetData:  Text = " + www.text);

                httpCallBack(0, result);
            }
        }
        else {
            mHttpCallBack(-2, string.Empty);
        }
    }

}
