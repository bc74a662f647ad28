using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Plays the Unity player's part: loads the boot scene, runs the frames and reads a player's commands:
///   tap OBJECT METHOD [ARG]   press a button: call that public handler on the named object
///   type OBJECT TEXT          type into the named object's input field
///   wait SECONDS              let the game run
///   state                     print the game's state
///   quit
/// </summary>
public static class Program
{
    public static void Main()
    {
        // the game's server is the stand-in on this machine unless told otherwise
        if (Environment.GetEnvironmentVariable("GAME_SERVER_HOST") == null)
            Environment.SetEnvironmentVariable("GAME_SERVER_HOST", "127.0.0.1");
        Scenes.RegisterAll();
        SceneManager.LoadScene("Boot");
        Play(2f);
        Console.WriteLine("> scene " + SceneManager.GetActiveScene().name);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] w = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
            if (w.Length == 0) continue;
            try
            {
                switch (w[0])
                {
                    case "tap": Console.WriteLine("> " + Tap(w[1], w[2].Split(' ')[0], w[2].Contains(' ') ? w[2].Substring(w[2].IndexOf(' ') + 1) : null)); Play(0.5f); break;
                    case "type": Find(w[1]).GetComponent<InputField>().text = w.Length > 2 ? w[2] : ""; Console.WriteLine("> typed"); break;
                    case "wait": Play(float.Parse(w[1])); Console.WriteLine("> waited"); break;
                    case "state": Console.WriteLine(State()); break;
                    case "quit": return;
                    default: Console.WriteLine("> unknown command " + w[0]); break;
                }
            }
            catch (Exception e) { Console.WriteLine("> error: " + e.Message); }
        }
    }

    /// <summary>Runs frames at the pace of the clock, so that the server's answers arrive in game time.</summary>
    public static void Play(float seconds)
    {
        for (float t = 0; t < seconds; t += Time.deltaTime)
        {
            EngineLoop.Step();
            Thread.Sleep((int)(Time.deltaTime * 1000));
        }
    }

    static GameObject Find(string name)
    {
        GameObject go = GameObject.Find(name);
        if (go == null) throw new Exception("no active object " + name);
        return go;
    }

    /// <summary>Calls the public handler, as a Button's onClick set in the scene would.</summary>
    public static string Tap(string objectName, string method, string arg)
    {
        foreach (var c in Find(objectName).GetComponents<MonoBehaviour>())
        {
            MethodInfo m = c.GetType().GetMethods().FirstOrDefault(x => x.Name == method && x.GetParameters().Length == (arg == null ? 0 : 1));
            if (m == null) continue;
            object[] args = null;
            if (arg != null)
            {
                Type pt = m.GetParameters()[0].ParameterType;
                args = new[] { typeof(Component).IsAssignableFrom(pt) ? Find(arg).GetComponent(pt) : Convert.ChangeType(arg, pt) };
            }
            object r = m.Invoke(c, args);
            if (r is System.Collections.IEnumerator e) c.StartCoroutine(e);
            return "tapped " + objectName + "." + method;
        }
        throw new Exception(objectName + " has no handler " + method);
    }

    public static string State()
    {
        var s = new System.Text.StringBuilder();
        s.AppendLine("scene: " + SceneManager.GetActiveScene().name);
        s.AppendLine("gold: " + GameData.gold + "  diamonds: " + GameData.diamond + "  items: " + string.Join(",", GameData.itemNum)
            + "  tickets: " + GameData.choujiangjuan + "  guide: " + GameData.guideProgress);
        s.AppendLine("heroes (lv/owned/equipped): " + string.Join(" ", GameBean.heroBean.Select(h => h.lv + "/" + h.yongyou + "/" + h.zhuangbei))
            + "  equipped ids: " + string.Join(",", GameData.zhuangbeiID));
        s.AppendLine("sub-weapons, wingmen (lv/owned/equipped): " + string.Join(" ", GameBean.fuwuqiBean.Select(h => h.lv + "/" + h.yongyou + "/" + h.zhuangbei))
            + ", " + string.Join(" ", GameBean.liaojiBean.Select(h => h.lv + "/" + h.yongyou + "/" + h.zhuangbei)));
        s.AppendLine("levels (stars): " + string.Join(" ", GameBean.levelBean.Select(l => l.star)) + "  chosen: " + GameData.guanID);
        s.AppendLine("mails: " + string.Join(" | ", GameData.mails.Select(m => m.id + ":" + m.title)));
        s.AppendLine("notices: " + string.Join(" | ", GameData.notice.Select(n => n.Replace('\n', '~'))));
        s.AppendLine("switches: " + string.Join(",", typeof(GameData).GetFields().Where(f => f.Name.StartsWith("kaiguan")).Select(f => f.GetValue(null))));
        s.AppendLine("server day: " + GameData.severTime + "  online seconds today: " + SaveData.miao);
        s.Append("tips: " + string.Join(" | ", TipsRecorder.shown.Skip(Math.Max(0, TipsRecorder.shown.Count - 3))));
        return s.ToString();
    }
}
