/*
 * Keeps one lazily created AdManager holding the current ad image sprite and its version string,
 * which is saved under the PlayerPrefs key "adver". DownLoadNewAdImage records a pending version
 * in save_newAdver and starts a MyHttp download coroutine. setImage stores a sprite and, if the
 * pending version differs from the current one, makes it current and saves it. LoadAdImage starts
 * a coroutine on a local file URL under FrameworkInit.downPath.
 */
using System;
using UnityEngine;

public class AdManager
{
    static AdManager instance;

    public String adver = "1.0";
    public String save_newAdver;
    private Sprite adImage;

    public AdManager()
    {
        // Falls back to "1.0" when nothing is saved; save_newAdver starts equal to it, so setImage
        // writes nothing until DownLoadNewAdImage supplies a different version.
        adver = PlayerPrefs.GetString("adver", adver);
        save_newAdver = adver;
    }

    public static AdManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new AdManager();
            }
            return instance;
        }
    }

    public void setImage(Sprite sp)
    {
        adImage = sp;

        if (!save_newAdver.Equals(adver))
        {
            adver = save_newAdver;
            PlayerPrefs.SetString("adver", save_newAdver);
            PlayerPrefs.Save();
            Debug.Log("广告图版本保存 当前最新ver= " + adver);

        }
        Debug.Log("广告图设置  ");
    }

    public Sprite getImage()
    {
        return adImage;
    }
    public void LoadAdImage(string name)
    {
        string tempName = "file:///" + FrameworkInit.downPath + name + ".png";
        MyHttp.Instance.StartCoroutine(MyHttp.Instance.LIWWW(tempName));
    }

    public void DownLoadNewAdImage(string path, string adver)
    {
        save_newAdver = adver;
        byte[] data = System.Text.Encoding.UTF8.GetBytes(path);
        MyHttp.Instance.StartCoroutine(MyHttp.Instance.LoadImageWWW(HttpDelegate.MySrvicesUrl.mDownLoadGGUrl, data, "guanggao.png"));
    }
}
