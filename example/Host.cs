/*
 * Runs the game from console text. Start resets Engine, maps the layer names the scenes use to
 * numbers, registers the six scenes in build order and loads the first. Execute then reads one
 * command and acts on it: touching a button found by its message name, moving the mouse, advancing
 * time, or printing what is visible. Each command except show, and the help line printed for an
 * unknown one, advances time; a touch or mouse move is followed by one 0.02 s frame, so its effect
 * appears in the next show. All output goes to the writer given to the constructor, which Engine
 * also writes to.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>The Unity player's part: the layer table, the scenes in build order, the frame loop, touches from the console and the screen as text.</summary>
public class Host
{
    public const float FrameTime = 0.02f;
    readonly TextWriter output;

    public Host(TextWriter output)
    {
        this.output = output;
    }

    /// <summary>Sets everything up and loads the title scene.</summary>
    public void Start()
    {
        // With the invariant culture, float.Parse and the formatted numbers use a dot as the
        // decimal point on any machine.
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Engine.Reset();
        Engine.Out = output;
        // Every layer name that Build.Box is given needs an entry here.
        Engine.Layers["Zombie"] = 8;
        Engine.Layers["ZombieHome"] = 9;
        Engine.Layers["Human"] = 10;
        Engine.Layers["HumanHome"] = 11;
        Engine.Layers["LuZhang"] = 12;
        // Registration order gives the build indices: Title 0, SelectRole 1, MainMenu 2,
        // Game_Knights 3, Game_Orcs 4, Loading 5.
        Engine.AddScene("Title", MenuScenes.Title);
        Engine.AddScene("SelectRole", MenuScenes.SelectRole);
        Engine.AddScene("MainMenu", MenuScenes.MainMenu);
        Engine.AddScene("Game_Knights", GameScene.Knights);
        Engine.AddScene("Game_Orcs", GameScene.Orcs);
        Engine.AddScene("Loading", MenuScenes.Loading);
        Engine.Assets["housead"] = Build.Prefab(new GameObject("housead"));
        Engine.LoadScene(0);
    }

    /// <summary>Runs one console command.</summary>
    public void Execute(string line)
    {
        // A mouse or wait command missing its numbers throws IndexOutOfRangeException, and a
        // non-number throws FormatException.
        string[] words = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        switch (words[0])
        {
            case "click": Touch(words, item => item.SendMessageOnClickMethodName); break;
            case "down": Touch(words, item => item.SendMessageOnDownMethodName); break;
            case "up": Touch(words, item => item.SendMessageOnReleaseMethodName); break;
            case "mouse":
                Input.mousePosition = new Vector3(float.Parse(words[1]), float.Parse(words[2]), 0);
                Wait(FrameTime);
                break;
            case "wait": Wait(float.Parse(words[1])); break;
            case "show":
                if (words.Length > 1) Show(words[1]); else Show();
                break;
            default: output.WriteLine("commands: click NAME, down NAME, up NAME, mouse X Y, wait SECONDS, show, show NAME"); break;
        }
    }

    void Touch(string[] words, Func<tk2dUIItem, string> message)
    {
        string name = words.Length > 1 ? words[1] : "";
        // This takes the first scene object whose button carries the matching message and can be
        // touched. With no name given it matches an empty message, such as the default press and
        // release messages.
        tk2dUIItem button = Engine.SceneObjects.Select(go => go.GetComponent<tk2dUIItem>())
            .FirstOrDefault(item => item != null && message(item) == name && item.CanTouch);
        if (button == null) output.WriteLine("no button " + name + " can be touched");
        else button.Touch(name);
        // A frame runs even when no button matched.
        Wait(FrameTime);
    }

    /// <summary>Runs the game for that many seconds of real time, a frame every 0.02 s.</summary>
    public void Wait(float seconds)
    {
        // For example, wait 1 gives 50 frames, and wait 0.01 gives 0.5, which rounds to 0 and is
        // raised to 1.
        int frames = Math.Max(1, (int)Math.Round(seconds / FrameTime));
        for (int i = 0; i < frames; i++) Engine.Frame(FrameTime);
    }

    static bool Hidden(Transform t)
    {
        // A zero x or y scale on the object or any ancestor hides it, which is how the shop, lose
        // and pause panels stay out of Show.
        for (; t != null; t = t.parent)
            if (t.localScale.x == 0 || t.localScale.y == 0) return true;
        return false;
    }

    /// <summary>The screen as text: texts, bars, animated objects and tinted sprites that can be seen.</summary>
    public void Show()
    {
        output.WriteLine("scene " + Engine.SceneName);
        foreach (GameObject go in Engine.SceneObjects)
        {
            if (!go.activeInHierarchy || Hidden(go.transform)) continue;
            tk2dTextMesh text = go.GetComponent<tk2dTextMesh>();
            if (text != null && text.enabled)
                output.WriteLine("  text " + go.name + ": " + text.text + (text.color == Color.white ? "" : " (" + text.color + ")"));
            tk2dUIProgressBar bar = go.GetComponent<tk2dUIProgressBar>();
            if (bar != null)
                output.WriteLine(string.Format("  bar {0}: {1:0.000}", go.name, bar.Value));
            tk2dSpriteAnimator animator = go.GetComponent<tk2dSpriteAnimator>();
            if (animator != null && animator.Playing)
                output.WriteLine(string.Format("  unit {0} at {1:0.00}, {2:0.00}: {3}", go.name, go.transform.position.x, go.transform.position.y, animator.CurrentClip.name));
            tk2dBaseSprite sprite = go.GetComponent<tk2dBaseSprite>();
            // Only grey or red sprites are listed, such as cooldown masks. A ButtonGraphic is
            // reported under its button's name.
            if (sprite != null && (sprite.color == Color.gray || sprite.color == Color.red))
                output.WriteLine("  " + sprite.color + " " + (go.name == "ButtonGraphic" ? go.transform.parent.name : go.name));
        }
    }

    /// <summary>Where each active object of that name stands: position, rotation z, scale, and its sprite's colour and name.</summary>
    public void Show(string name)
    {
        foreach (GameObject go in Engine.SceneObjects)
        {
            // Unlike Show(), this does not check scale, so a hidden panel's objects are still
            // listed with scale 0.00.
            if (go.name != name || !go.activeInHierarchy) continue;
            Transform t = go.transform;
            string line = string.Format("  {0} at {1:0.00}, {2:0.00} rotation {3:0.0} scale {4:0.00}, {5:0.00}",
                name, t.position.x, t.position.y, t.rotation.eulerAngles.z, t.localScale.x, t.localScale.y);
            tk2dBaseSprite sprite = go.GetComponent<tk2dBaseSprite>();
            SpriteRenderer renderer = go.GetComponent<SpriteRenderer>();
            if (sprite != null) line += " " + sprite.color + " " + sprite.spriteName;
            else if (renderer != null) line += " " + renderer.color + " " + (renderer.sprite == null ? "" : renderer.sprite.name);
            output.WriteLine(line);
        }
    }
}
