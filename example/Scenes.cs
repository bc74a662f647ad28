using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The scenes of the game, as the Unity player would load them: each builder makes the scene's objects
/// from the game's own components, with a blank placeholder for every reference the scene would set.
/// </summary>
public static partial class Scenes
{
    public static void RegisterAll()
    {
        SceneManager.RegisterBuilder("Boot", BuildBoot);
        RegisterMeta();
        RegisterLevel();
    }
    static partial void RegisterMeta();
    static partial void RegisterLevel();

    /// <summary>The first scene: FrameworkInit and the objects that live with it for the whole game.</summary>
    static void BuildBoot()
    {
        FrameworkInit init = Obj("FrameworkInit").AddComponent<FrameworkInit>();
        init.startScene = LoadLevel.SceneName.Cover;
        init.gameCamera = Obj("GameCamera", init.transform);
        init.gameWorldCanvas = Ui("GameWorldCanvas", init.transform);
        Obj("GameData", init.transform).AddComponent<GameData>().tips = Tips();
        Obj("GameBean", init.transform).AddComponent<GameBean>();
        Obj("SaveData", init.transform).AddComponent<SaveData>();
        GameObject http = Obj("MyHttp", init.transform);
        http.AddComponent<MyHttp>();
        http.AddComponent<MyHttpCallback>();
        Obj("SdkControl", init.transform).AddComponent<SdkControl>();
        Music music = Obj("Music", init.transform).AddComponent<Music>();
        music.MusicSource = music.gameObject.AddComponent<AudioSource>();
        music.ss = music.gameObject.AddComponent<SoundRes>();
        foreach (var f in typeof(Music).GetFields())
            if (f.FieldType == typeof(AudioClip)) f.SetValue(music, new AudioClip { name = f.Name });
        music.musicVolume = 1;
    }

    public static GameObject Obj(string name, Transform parent = null, bool active = true)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent, false);
        go.SetActive(active);
        return go;
    }
    public static GameObject Ui(string name, Transform parent = null, bool active = true)
    {
        var go = new GameObject(name, typeof(RectTransform));
        if (parent != null) go.transform.SetParent(parent, false);
        go.SetActive(active);
        return go;
    }
    public static T Ui<T>(string name, Transform parent = null, bool active = true) where T : Component
    {
        return Ui(name, parent, active).AddComponent<T>();
    }
    public static GameObject Prefab(string name)
    {
        return EngineLoop.Prefab(name, typeof(RectTransform));
    }
    /// <summary>The tips prefab: child 0 holds the Text; the host records what it shows.</summary>
    public static GameObject Tips()
    {
        GameObject tips = Prefab("Tips");
        tips.AddComponent<TipsRecorder>();
        Ui<Text>("Text", tips.transform);
        return tips;
    }
    public static T[] Many<T>(int count, string name, Transform parent) where T : Component
    {
        var list = new T[count];
        for (int i = 0; i < count; i++) list[i] = Ui<T>(name + i, parent);
        return list;
    }
}

/// <summary>Host side: keeps the text of each tip the game shows, for `state` and the tests.</summary>
public class TipsRecorder : MonoBehaviour
{
    public static readonly System.Collections.Generic.List<string> shown = new System.Collections.Generic.List<string>();
    void Start()
    {
        shown.Add(transform.GetChild(0).GetComponent<Text>().text);
    }
}
