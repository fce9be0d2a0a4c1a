// The host's part of the engine: loads scene 0, turns typed commands into frames, taps and button
// clicks, and tells what the screen shows.
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Host
{
    public static void Load()
    {
        // Set first: the frame below finds the load pending and calls Builder to build scene 0.
        Engine.Builder = Scene0.Build;
        SceneManager.LoadSceneAsync(0);
        Engine.Frame(false);
    }

    // hold N: press, N frames held, release. wait N: N frames. click METHOD [INT]: a button's OnClick, then a frame.
    public static string Run(string line)
    {
        string[] words = line.Split(' ', System.StringSplitOptions.RemoveEmptyEntries);
        int n;
        // hold N runs N held frames and then one released frame, so hold 3 takes four frames, with
        // the press seen on the first and the release on the last; a negative or non-numeric N
        // gets the unknown-command reply.
        if (words.Length == 2 && (words[0] == "hold" || words[0] == "wait") && int.TryParse(words[1], out n) && n >= 0)
        {
            for (int i = 0; i < n; i++)
            {
                Engine.Frame(words[0] == "hold");
            }
            if (words[0] == "hold")
            {
                Engine.Frame(false);
            }
        }
        else if (words.Length >= 2 && words.Length <= 3 && words[0] == "click")
        {
            // Only public instance methods declared on MainScript itself match, so inherited ones
            // such as StartCoroutine cannot be clicked.
            MethodInfo method = typeof(MainScript).GetMethod(words[1], BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
            object[] args = new object[words.Length - 2];
            // The slot stays null unless the third word parses as an int, and the check below
            // rejects that null, as in click setCharacter x.
            if (args.Length == 1 && int.TryParse(words[2], out n))
            {
                args[0] = n;
            }
            if (method == null || method.GetParameters().Length != args.Length || (args.Length == 1 && args[0] == null))
            {
                return "unknown method or argument: " + line;
            }
            // The frame after the call lets the click's effects run once, including a scene load
            // it requested.
            method.Invoke(Scene0.Main, args);
            Engine.Frame(false);
        }
        else
        {
            return "unknown command: " + line;
        }
        return Screen();
    }

    public static object Field(string name)
    {
        // An unknown name makes GetField return null, so GetValue throws.
        return typeof(MainScript).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Scene0.Main);
    }

    public static string Screen()
    {
        MainScript g = Scene0.Main;
        List<string> shown = new List<string>();
        // The menu is listed only while both UI and mainScreen are active, and a popup is listed
        // by index only while popUpCanvas is active too.
        if (g.UI.activeSelf && g.mainScreen.activeSelf)
        {
            shown.Add("menu");
        }
        if (g.selection.activeSelf)
        {
            shown.Add("select");
        }
        if (g.help.activeSelf)
        {
            shown.Add("help");
        }
        if (g.playCanvas.activeSelf)
        {
            shown.Add("play");
        }
        for (int k = 0; k < g.popUp.Length; k++)
        {
            if (g.popUpCanvas.activeSelf && g.popUp[k].activeSelf)
            {
                shown.Add("popup " + k);
            }
        }
        if (g.GameOver.activeSelf)
        {
            shown.Add("game over");
        }
        string timer = !g.timer.activeSelf ? "-" : g.timerText1.enabled ? g.timerText1.text : g.timerText2.text;
        List<GameObject> trees = (List<GameObject>)Field("treeList");
        // With fewer than two trees, a default Bounds prints 0 for the next tree's centre and
        // half-width.
        Bounds next = trees.Count > 1 ? trees[1].GetComponent<SpriteRenderer>().bounds : new Bounds();
        SpriteRenderer pole = g.poleSprite.GetComponent<SpriteRenderer>();
        GoogleMobileAdBanner banner = (GoogleMobileAdBanner)Field("bannerView");
        Vector3 monkey = g.monkeys.transform.position;
        // Invariant culture keeps a dot as the decimal point; pole length is sprite height times y
        // scale, so the 8-high pole at y scale 0.5 prints 4.00.
        return string.Format(CultureInfo.InvariantCulture,
            "[{0}] score '{1}' bananas '{2}' best '{3}' '{4}' timer {5}\n" +
            "monkey {6} at ({7:0.00}, {8:0.00}) | pole {9:0.00} | next tree x {10:0.00} half {11:0.00} | camera x {12:0.00} | banner {13}",
            string.Join(", ", shown), g.playScore.text, g.playeBanana.text, g.bestScore.text, g.bestBanana.text, timer,
            g.monkeys.activeSelf ? g.monkeys.transform.GetChild(0).GetComponent<Animator>().state : "hidden", monkey.x, monkey.y,
            pole.sprite.height * g.poleSprite.transform.localScale.y, next.center.x, next.extents.x,
            g.cam.transform.position.x, banner != null && banner.IsOnScreen ? "on" : "off");
    }
}
