/*
 * Turns one typed line into one player action against the running scene. Run splits the line and
 * dispatches on its first word. Most input commands then advance the host one frame, so the game
 * reacts before the next line. Objects are found by name among the components FindObjectsOfType
 * returns. Any exception thrown here reaches the caller, and Program's loop prints it.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>The host's typed commands: each line is one command, as a player's touch, key or wait.</summary>
public static class Commands
{
    /// <summary>
    /// Invariant culture makes "0.5" parse the same on every locale; bad text throws
    /// FormatException.
    /// </summary>
    static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

    public static void Run(string line)
    {
        // The line splits into at most three parts, so "type NameInput hello world" gives w[2] =
        // "hello world". For down and move, only the first word of w[2] is read.
        string[] w = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0 || w[0].StartsWith("#")) return;
        switch (w[0])
        {
            case "click": Click(w[1]); break;
            case "type": Named<Text>(w[1]).text = w.Length > 2 ? w[2] : string.Empty; break;
            case "down": Host.MouseDown(F(w[1]), F(w[2].Split(' ')[0])); Host.Frame(); break;
            case "move": Host.MouseMove(F(w[1]), F(w[2].Split(' ')[0])); Host.Frame(); break;
            case "up": Host.MouseUp(); Host.Frame(); break;
            case "key": Host.Key((KeyCode)Enum.Parse(typeof(KeyCode), w[1])); Host.Frame(); break;
            case "wait": Host.Wait(F(w[1])); break;
            case "hit": Hit(w[1]); break;
            // Keeps everything after "gui ", including any further spaces; a bare "gui" throws.
            case "gui": Host.PressGui(line.Trim().Substring(4)); Host.Frame(); break;
            case "show": Show(); break;
            default: Console.WriteLine("unknown command: " + line); break;
        }
    }

    static T Named<T>(string name) where T : Component
    {
        // When several components share the name, the first one returned wins.
        T found = UnityEngine.Object.FindObjectsOfType<T>().FirstOrDefault(c => c.name == name);
        if (found == null) throw new ArgumentException("no active " + typeof(T).Name + " named " + name);
        return found;
    }

    static void Click(string name)
    {
        Button b = Named<Button>(name);
        if (b.interactable && b.enabled) b.onClick.Invoke();
        else Console.WriteLine(name + " is not interactable");
        Host.Frame();
    }

    static void Hit(string name)
    {
        GameObject ball = GameObject.FindGameObjectWithTag("ball"), other = GameObject.Find(name);
        if (ball == null || other == null) { Console.WriteLine("nothing to hit: " + name); return; }
        if (!Host.Meet(ball, other)) Console.WriteLine(name + " meets nothing: its collider is off");
        Host.Frame();
    }

    public static void Show()
    {
        Console.WriteLine("scene " + SceneManager.GetActiveScene().name);
        foreach (Text t in UnityEngine.Object.FindObjectsOfType<Text>()) Console.WriteLine("  " + t.name + ": " + t.text.Replace(Environment.NewLine, " / "));
        foreach (Button b in UnityEngine.Object.FindObjectsOfType<Button>()) Console.WriteLine("  [" + b.name + "]" + (b.interactable && b.enabled ? string.Empty : " (not interactable)"));
        foreach (Graphic g in UnityEngine.Object.FindObjectsOfType<Graphic>())
        {
            Image i = g as Image;
            RawImage r = g as RawImage;
            if (i == null && r == null) continue;
            // The cast to Object gives both branches a common type, since Sprite and Texture share
            // none closer.
            UnityEngine.Object picture = i != null ? (UnityEngine.Object)i.sprite : r.texture;
            // The fill is printed to two decimals, so a fillAmount of 0.5 prints as "fill 0.50".
            Console.WriteLine("  <" + g.name + "> " + (picture == null ? "(none)" : picture.name) + (g.color.Equals(Color.white) ? string.Empty : " " + g.color)
                + (i != null && i.type == Image.Type.Filled ? " fill " + i.fillAmount.ToString("F2", CultureInfo.InvariantCulture) : string.Empty));
        }
    }
}
