// The host's part of Unity for Lab Escape: starts the game (scene 0 through SceneBuilder) and runs one
// typed command at a time: frames, touch, the back key, button taps and animation events, app pause,
// and a text view of the screen. Program and the tests both drive the game through here.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Host
{
    public const int Seed = 1;

    // When true, each command line is printed ("> wait 1") before its output.
    public static bool Echo;

    public static bool QuitRequested
    {
        get { return EngineHost.quitRequested; }
    }

    // A fresh launch: engine and the game's static state cleared, builder registered, Random seeded,
    // scene 0 loaded (its objects awake).
    public static void Start()
    {
        EngineHost.Reset();
        ResetGameStatics();
        EngineHost.SetSceneBuilder(SceneBuilder.Build);
        UnityEngine.Random.InitState(Seed);
        EngineHost.LoadScene(0);
    }

    // The game's static fields as a new process has them (tests start the game many times in one).
    static void ResetGameStatics()
    {
        object[] statics =
        {
            typeof(GameManager), "gameStart", false, typeof(GameManager), "playerMoveSpeed", 0f,
            typeof(GameManager), "notFirstGameConnect", false, typeof(GameManager), "unlockPanelOpen", false,
            typeof(SaveAndLoad), "languageNum", 0, typeof(SaveAndLoad), "isNotFirst", false,
            typeof(SaveAndLoad), "instance", null, typeof(SaveAndLoad), "errorOccur", false,
            typeof(DataManager), "instance", null, typeof(SoundManager), "instance", null,
            typeof(SoundManager), "bgmVolumeScale", 0.65f, typeof(SoundManager), "sfxVolumeScale", 1f,
            typeof(GPGSManager), "instance", null, typeof(ObjectPooler), "current", null,
            typeof(TutorialManager), "puffTutorial", false, typeof(Edible), "sortLayerRatio", -1000f
        };
        for (int i = 0; i < statics.Length; i += 3)
        {
            ((Type)statics[i]).GetField((string)statics[i + 1], BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)
                .SetValue(null, statics[i + 2]);
        }
    }

    // Runs one command line; says so in one line when the command, object or method is unknown.
    public static void Run(string line)
    {
        line = line.Trim();
        if (line.Length == 0)
        {
            return;
        }
        if (Echo)
        {
            Console.WriteLine("> " + line);
        }
        if (line.StartsWith("#"))
        {
            return;
        }
        string[] parts = line.Split(new[] { ' ', '\t' }, 4, StringSplitOptions.RemoveEmptyEntries);
        try
        {
            switch (parts[0])
            {
                case "wait":
                    float seconds;
                    if (parts.Length < 2 || !float.TryParse(parts[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
                    {
                        Console.WriteLine("wait needs seconds, e.g. wait 1.5");
                        return;
                    }
                    EngineHost.Wait(seconds);
                    break;
                case "hold":
                    EngineHost.mouseButton0 = true;
                    break;
                case "release":
                    EngineHost.mouseButton0 = false;
                    break;
                case "key":
                    EngineHost.PressKey(parts.Length > 1 ? parts[1] : "escape");
                    break;
                case "pause":
                case "resume":
                    EngineHost.SendMessageToAll("OnApplicationPause", parts[0] == "pause");
                    break;
                case "call":
                    if (parts.Length < 3)
                    {
                        Console.WriteLine("call needs PATH Method [arg]");
                        return;
                    }
                    Call(parts[1], parts[2], parts.Length > 3 ? parts[3] : null);
                    break;
                case "click":
                    Click(parts.Length > 1 ? parts[1] : "");
                    break;
                case "screen":
                    Screen(parts.Length > 1 ? parts[1] : null);
                    break;
                default:
                    Console.WriteLine("unknown command: " + parts[0]);
                    break;
            }
        }
        catch (Exception e)
        {
            if (e is TargetInvocationException && e.InnerException != null)
            {
                e = e.InnerException;
            }
            Console.WriteLine("error: " + e.GetType().Name + ": " + e.Message);
        }
    }

    // As a UI button or an animation event: the first component on the active object at PATH with a
    // public method of that name taking no argument (or one, parsed to its type).
    static void Call(string path, string method, string arg)
    {
        GameObject go = GameObject.Find(path);
        if (go == null)
        {
            Console.WriteLine("no active object " + path);
            return;
        }
        foreach (Component c in go.transform.GetComponentsInChildren<Component>().Where(x => x.gameObject == go))
        {
            foreach (MethodInfo m in c.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance))
            {
                ParameterInfo[] ps = m.GetParameters();
                object value = null;
                if (m.Name != method || ps.Length != (arg == null ? 0 : 1) || (arg != null && !TryParse(arg, ps[0].ParameterType, out value)))
                {
                    continue;
                }
                m.Invoke(c, arg == null ? null : new[] { value });
                return;
            }
        }
        Console.WriteLine("no method " + method + (arg == null ? "()" : "(" + arg + ")") + " on " + path);
    }

    static bool TryParse(string s, Type type, out object value)
    {
        value = null;
        CultureInfo inv = CultureInfo.InvariantCulture;
        int i;
        float f;
        double d;
        bool b;
        if (type == typeof(string))
        {
            value = s;
        }
        else if (type == typeof(int) && int.TryParse(s, NumberStyles.Integer, inv, out i))
        {
            value = i;
        }
        else if (type == typeof(float) && float.TryParse(s, NumberStyles.Float, inv, out f))
        {
            value = f;
        }
        else if (type == typeof(double) && double.TryParse(s, NumberStyles.Float, inv, out d))
        {
            value = d;
        }
        else if (type == typeof(bool) && bool.TryParse(s, out b))
        {
            value = b;
        }
        return value != null;
    }

    // A tap on the Button at PATH: its onClick listeners run when it is enabled and interactable.
    static void Click(string path)
    {
        GameObject go = GameObject.Find(path);
        Button button = go == null ? null : go.GetComponent<Button>();
        if (button == null)
        {
            Console.WriteLine("no active button " + path);
        }
        else if (!button.enabled || !button.interactable)
        {
            Console.WriteLine("button " + path + " does not respond");
        }
        else
        {
            button.onClick.Invoke();
        }
    }

    // Active texts, partly filled images, the Canvas panels on show, the player and the world's objects;
    // "screen PATH" shows only the texts and images under PATH, "screen world" all but the texts and images.
    static void Screen(string under)
    {
        CultureInfo inv = CultureInfo.InvariantCulture;
        bool full = under == null || under == "world";
        if (full)
        {
            Console.WriteLine("time " + Time.time.ToString("0.00", inv) + " s, timeScale " + Time.timeScale.ToString(inv));
        }
        foreach (Text t in EngineHost.FindAll<Text>())
        {
            string path = EngineHost.PathOf(t.transform);
            if (t.enabled && under != "world" && (under == null || path.StartsWith(under)))
            {
                Console.WriteLine(path + ": " + (t.text ?? "").Replace("\n", "\\n"));
            }
        }
        foreach (Image i in EngineHost.FindAll<Image>())
        {
            string path = EngineHost.PathOf(i.transform);
            if (i.enabled && i.fillAmount < 1 && under != "world" && (under == null || path.StartsWith(under)))
            {
                Console.WriteLine(path + ": fill " + i.fillAmount.ToString("0.00", inv));
            }
        }
        if (!full)
        {
            return;
        }
        GameObject canvas = GameObject.Find("Canvas");
        if (canvas != null)
        {
            Console.WriteLine("panels: " + string.Join(", ", Children(canvas.transform)));
        }
        GameObject player = GameObject.Find("Player");
        if (player != null)
        {
            GameObject set = GameObject.Find("Player/Skills/SkillSet");
            List<string> skills = set == null ? new List<string>() : Children(set.transform);
            GameObject mother = GameObject.Find("Player/MotherMaggot");
            if (mother != null)
            {
                skills.Add("MotherMaggot");
            }
            List<string> state = Children(player.transform).FindAll(n => n == "Puff" || n == "BoosterEffect" || n == "Dead");
            Console.WriteLine("player: y " + player.transform.position.y.ToString("0.00", inv)
                + (state.Count > 0 ? ", " + string.Join(", ", state) : "")
                + (skills.Count > 0 ? ", skills " + string.Join(", ", skills) : ""));
        }
        // Pooled items are counted; anything else is listed with its position.
        List<string> pooled = new List<string>();
        List<string> world = new List<string>();
        foreach (GameObject go in EngineHost.Roots())
        {
            string name = go.name.Replace("(Clone)", "");
            if (!go.activeSelf || name == "Player" || (SceneBuilder.SceneRoots.Contains(name) && !IsPet(name)))
            {
                continue;
            }
            Vector3 p = go.transform.position;
            if (go.tag == "ObjectPoolEdible" || go.tag == "EnemyProjectile")
            {
                pooled.Add(name);
            }
            else
            {
                world.Add(name + " (" + p.x.ToString("0.0", inv) + ", " + p.y.ToString("0.0", inv) + ")");
            }
        }
        world.AddRange(pooled.GroupBy(n => n).OrderBy(g => g.Key, StringComparer.Ordinal)
            .Select(g => g.Count() > 1 ? g.Key + " x" + g.Count() : g.Key));
        Console.WriteLine("world: " + string.Join(", ", world));
    }

    static bool IsPet(string name)
    {
        return name == "Overseer" || name == "Infestor" || name == "Magnet";
    }

    static List<string> Children(Transform t)
    {
        List<string> names = new List<string>();
        foreach (Transform child in t)
        {
            if (child.gameObject.activeSelf)
            {
                names.Add(child.gameObject.name);
            }
        }
        return names;
    }
}
