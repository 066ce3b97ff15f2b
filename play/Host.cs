// The host's commands: wait SECONDS, down KEY, up KEY, press KEY, mouse X Y, click NAME,
// set NAME VALUE and show.
using System;
using System.Collections.Generic;
using System.Globalization;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Host
{
    /// <summary>Registers the scenes, loads the first and runs one frame, so its Start methods have run.</summary>
    public static void Start(string scene)
    {
        Scenes.Register();
        Engine.LoadScene(scene);
        Engine.Step();
    }

    /// <summary>Runs one command; a mistyped one (unknown key, bad number, missing argument) is answered with a line.</summary>
    public static void Run(string line)
    {
        try { Command(line); }
        catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException)
        {
            Console.WriteLine("Bad command: " + line);
        }
    }

    static void Command(string line)
    {
        string[] parts = line.Trim().Split(' ', 2);
        string arg = parts.Length > 1 ? parts[1].Trim() : "";
        switch (parts[0])
        {
            case "wait":
                int frames = (int)Math.Round(float.Parse(arg, CultureInfo.InvariantCulture) / Engine.FrameTime);
                for (int i = 0; i < frames && !Engine.quitRequested; i++)
                    Engine.Step();
                break;
            case "down":
                Engine.SetKey(Key(arg), true);
                break;
            case "up":
                Engine.SetKey(Key(arg), false);
                break;
            case "press":
                Engine.SetKey(Key(arg), true);
                Engine.Step();
                Engine.SetKey(Key(arg), false);
                break;
            case "mouse":
                string[] xy = arg.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                Engine.SetMouse(float.Parse(xy[0], CultureInfo.InvariantCulture), float.Parse(xy[1], CultureInfo.InvariantCulture));
                break;
            case "click":
                Click(arg);
                break;
            case "set":
                int cut = arg.LastIndexOf(' ');
                SetValue(arg.Substring(0, cut), float.Parse(arg.Substring(cut + 1), CultureInfo.InvariantCulture));
                break;
            case "show":
                Console.WriteLine("Scene: " + SceneManager.GetActiveScene().name);
                foreach (var root in Engine.Roots())
                    Show(root, 0);
                break;
            case "":
                break;
            default:
                Console.WriteLine("Unknown command: " + line);
                break;
        }
    }

    static KeyCode Key(string name) => Enum.Parse<KeyCode>(name, true);

    /// <summary>Clicks the active, interactable button on the object of that name, then runs a frame.</summary>
    static void Click(string name)
    {
        var go = Array.Find(FindAll(name), o => o.GetComponent<Button>()?.interactable == true);
        if (go == null)
        {
            Console.WriteLine("No active button named " + name);
            return;
        }
        try { go.GetComponent<Button>().onClick.Invoke(); }
        catch (Exception e) { Debug.LogException(e); }
        Engine.Step();
    }

    static void SetValue(string name, float value)
    {
        foreach (var go in FindAll(name))
        {
            if (go.GetComponent<Slider>() is Slider slider)
            {
                slider.value = value;
                return;
            }
            if (go.GetComponent<TMP_Dropdown>() is TMP_Dropdown dropdown)
            {
                dropdown.value = (int)value;
                return;
            }
        }
        Console.WriteLine("No active slider or dropdown named " + name);
    }

    /// <summary>Every active object of that name, at any depth.</summary>
    public static GameObject[] FindAll(string name)
    {
        var found = new List<GameObject>();
        foreach (var root in Engine.Roots())
            Collect(root, name, found);
        return found.ToArray();
    }

    static void Collect(GameObject go, string name, List<GameObject> found)
    {
        if (!go.activeSelf)
            return;
        if (go.name == name)
            found.Add(go);
        for (int i = 0; i < go.transform.childCount; i++)
            Collect(go.transform.GetChild(i).gameObject, name, found);
    }

    static void Show(GameObject go, int depth)
    {
        if (!go.activeSelf)
            return;
        Vector3 p = go.transform.position;
        string line = new string(' ', depth * 2) + go.name + string.Format(CultureInfo.InvariantCulture, " ({0:0.##}, {1:0.##})", p.x, p.y);
        if (go.GetComponent<TMP_Text>() is TMP_Text text)
            line += " \"" + text.text.Replace("\n", "\\n") + "\"";
        if (go.GetComponent<Image>() is Image image)
        {
            if (image.sprite != null)
                line += " sprite=" + image.sprite.name;
            if (image.fillAmount != 1f)
                line += " fill=" + image.fillAmount.ToString("0.##", CultureInfo.InvariantCulture);
        }
        if (go.GetComponent<Slider>() is Slider slider)
            line += " value=" + slider.value.ToString("0.####", CultureInfo.InvariantCulture);
        if (go.GetComponent<TMP_Dropdown>() is TMP_Dropdown dropdown)
            line += " value=" + dropdown.value;
        if (go.GetComponent<Button>() is Button button)
            line += button.interactable ? " [button]" : " [button, not interactable]";
        Console.WriteLine(line);
        for (int i = 0; i < go.transform.childCount; i++)
            Show(go.transform.GetChild(i).gameObject, depth + 1);
    }
}
