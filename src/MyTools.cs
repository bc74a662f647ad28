using System;
using System.IO;
using UnityEngine;

/// <summary>
/// 工具类
/// </summary>
public class MyTools
{
    /// <summary>
    /// 读取数据表：优先读更新下载的文件，没有则读Resources/Data
    /// </summary>
    /// <param name="name"></param>
    /// <returns></returns>
    public static string loadTxt(string name)
    {
        string path = FrameworkInit.downPath + "/" + name + ".txt";
        if (File.Exists(path))
        {
            return File.ReadAllText(path);
        }
        return Resources.Load<TextAsset>("Data/" + name).text;
    }

    /// <summary>
    /// 按行拆分，去掉\r和空行
    /// </summary>
    /// <param name="str"></param>
    /// <returns></returns>
    public static string[] splitTxt(string str)
    {
        return str.Replace("\r", "").Split(new char[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
    }
}
