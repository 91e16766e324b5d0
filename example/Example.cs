// The example: plays the engine's part for the game's scripts. It builds the scene in code, runs the
// frame loop, takes typed commands as the player's keys, button clicks and collisions, and prints
// what the screen shows after each one.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class Example
{
    /// <summary>
    /// Seconds per frame, so 20 frames a second; "wait 1" runs 1 / 0.05 = 20 frames.
    /// </summary>
    public const float frameTime = 0.05f;

    public static void Main()
    {
        var example = new Example();
        // ReadLine gives null at the end of input, which ends the loop; each command's output goes
        // out before the next line is read.
        for (string line; (line = Console.ReadLine()) != null;) Console.Write(example.Run(line));
    }

    // Builds the scene as the game's scene holds it, with the fields the inspector would fill.
    public Example()
    {
        // Every new GameObject adds itself to the static Engine.objects, so without this reset a
        // second Example would add a second scene and Find would keep returning the first one's
        // objects.
        Engine.Reset();
        // Created first so it leads Engine.objects, and its line is always the first line of
        // Screen.
        var darkener = Script<Darkener>(Obj("Darkener", null));
        darkener.image = darkener.gameObject.AddComponent<Image>();

        var music = Script<GameMusicController>(Obj("Music", null));
        music.audioSource = music.gameObject.AddComponent<AudioSource>();

        var gameController = Script<GameController>(Obj("GameController", null));
        // Menu and Game are both children of GameController, so setting either inactive hides its
        // whole subtree from the frame loop and from Screen.
        var menu = Script<MenuBehaviour>(gameController.menu = Obj("Menu", gameController.gameObject));
        menu.audioSource = menu.gameObject.AddComponent<AudioSource>();
        menu.gameController = gameController;
        menu.darkener = darkener;
        // The four pages are Text children of Menu, so they show only while Menu is active.
        menu.mainMenu = Txt("MainMenu", menu.gameObject, "MAIN MENU").gameObject;
        menu.story = Txt("Story", menu.gameObject, "STORY").gameObject;
        menu.instructions = Txt("Instructions", menu.gameObject, "INSTRUCTIONS").gameObject;
        menu.credits = Txt("Credits", menu.gameObject, "CREDITS").gameObject;

        var game = gameController.game = Obj("Game", gameController.gameObject);
        var player = Script<PlayerController>(Obj("Player", game));
        player.gameObject.AddComponent<AudioSource>();
        player.collider = player.gameObject.AddComponent<Collider>();
        // Idle, Walk and PushButton hang under SpriteHolder, so hiding SpriteHolder hides all
        // three poses at once, while Defeated hangs on Player itself and is not hidden with them.
        player.spriteHolder = Obj("SpriteHolder", player.gameObject);
        player.idle = Img("Idle", player.spriteHolder, "idle").gameObject;
        player.walk = Img("Walk", player.spriteHolder, "walk").gameObject;
        player.pushButton = Img("PushButton", player.spriteHolder, "pushButton").gameObject;
        player.defeatedSprite = Img("Defeated", player.gameObject, "defeatedSprite").gameObject;
        player.blastPrefab = Script<BlastBehaviour>(Obj("Blast", null)).gameObject;
        // Taken out of the scene so it never runs Update or shows; Instantiate copies it, and the
        // copy joins the scene as "Blast(Clone)".
        Engine.objects.Remove(player.blastPrefab);

        var ui = Script<UIController>(Obj("UI", game));
        ui.ingameUI = Obj("InGameUI", ui.gameObject);
        ui.betweenGamesUI = Obj("BetweenLevelsUI", ui.gameObject);
        var lives = Script<LifeShower>(Obj("Lives", ui.ingameUI));
        // A null sprite prints as "blank" until LifeShower assigns one.
        lives.images = Many(10, i => Img("Life" + i, lives.gameObject, null));
        var elements = Script<ElementShower>(Obj("Elements", ui.ingameUI));
        elements.gameObject.AddComponent<AudioSource>();
        // i runs 0 to 3, so the objects are Element1 to Element4 with sprites element1 to
        // element4.
        elements.elementImages = Many(4, i => Img("Element" + (i + 1), elements.gameObject, "element" + (i + 1)));
        elements.elementSphereImages = Many(4, i => Img("Sphere" + (i + 1), elements.gameObject, "sphere" + (i + 1)));
        var scores = Script<ScoreShowers>(Obj("Scores", ui.ingameUI));
        scores.scoreText = Txt("ScoreText", scores.gameObject, "");
        scores.starText = Txt("StarText", scores.gameObject, "");
        var develop = Script<DevelopController>(Obj("Develop", ui.betweenGamesUI));
        develop.gameObject.AddComponent<AudioSource>();
        develop.hearts = Many(10, i => Img("Heart" + i, develop.gameObject, "heart").gameObject);
        develop.bows = Many(10, i => Img("Bow" + i, develop.gameObject, "bow").gameObject);
        develop.text = Txt("Points", develop.gameObject, "");

        var gameOver = Script<GameOverShower>(Obj("GameOver", game));
        gameOver.gameOverText = Txt("GameOverText", gameOver.gameObject, "GAME OVER").gameObject;
        gameOver.victoryText = Txt("VictoryText", gameOver.gameObject, "VICTORY").gameObject;
    }

    /// <summary>
    /// Gives the first match in creation order, or null; the prefab was removed, so "Blast" finds
    /// nothing.
    /// </summary>
    public GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name);

    // Runs one command and returns the screen, or a line saying what is wrong with it.
    public string Run(string line)
    {
        // Runs of spaces give no empty words; a blank line runs no frame and prints nothing.
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return "";
        try {
            switch (words[0]) {
                case "wait":
                    // "wait 0.01" rounds to zero frames but still prints the screen.
                    Frames(Number(words, 1));
                    break;
                case "hold":
                    // Every word between the command and the last one is a key, and the last is
                    // the seconds: "hold D UpArrow 0.5" holds two keys for 10 frames. The keys are
                    // parsed first, so an unknown key is reported before a bad number.
                    var keys = words.Skip(1).SkipLast(1).Select(Key).ToList();
                    Hold(keys, Number(words, words.Length - 1));
                    break;
                case "press":
                    // One frame down and one frame up, two frames in all.
                    Hold(new List<KeyCode> { Key(Word(words, 1, "key")) }, frameTime);
                    break;
                case "click":
                    var button = Find(Word(words, 1, "object"));
                    // Words[1] exists here because Word above succeeded; hidden objects count as
                    // absent, as a player can't click them.
                    if (button == null || !button.activeInHierarchy) throw new FormatException("no object " + words[1] + " shows");
                    // A fourth word is parsed as a float and cast to int, so "2" and "2.7" both
                    // pass 2; with no fourth word the method is called with no argument, and
                    // SendMessage picks the overload with the matching parameter count.
                    button.SendMessage(Word(words, 2, "method"), words.Length > 3 ? (object)(int)Number(words, 3) : null);
                    Frames(frameTime);
                    break;
                case "hit":
                    // The new object joins the scene, so it prints with its tag until a script
                    // destroys it.
                    var other = new GameObject(Word(words, 1, "tag")) { tag = words[1] };
                    var player = Find("Player");
                    // Without an active player with an enabled collider, the hit is dropped and
                    // only the frame runs.
                    if (player.activeInHierarchy && player.GetComponent<Collider>().enabled) {
                        player.SendMessage("OnCollisionEnter", new Collision(other));
                    }
                    Frames(frameTime);
                    break;
                case "set":
                    // The name must match a public static field of Global exactly, case included.
                    var field = typeof(Global).GetField(Word(words, 1, "field"));
                    if (field == null) throw new FormatException("unknown field: " + words[1]);
                    // The text is converted to the field's own type in the invariant culture:
                    // "True" for a bool, "0.5" for a float; text that doesn't convert throws
                    // FormatException.
                    field.SetValue(null, Convert.ChangeType(Word(words, 2, "value"), field.FieldType, CultureInfo.InvariantCulture));
                    Frames(frameTime);
                    break;
                default:
                    throw new FormatException("unknown command: " + words[0]);
            }
        } catch (Exception e) when (e is FormatException || e is MissingMethodException) {
            return e.Message + "\n";
        }
        return Screen();
    }

    // A line for each object that shows something, then one line of Global's values. An alpha below
    // 0 shows as 0, as the renderer clamps it.
    public string Screen()
    {
        var lines = new List<string>();
        // Objects print in creation order, and only those active in the hierarchy, so a child of
        // an inactive object is left out.
        foreach (var o in Engine.objects.Where(o => o.activeInHierarchy)) {
            var parts = new List<string>();
            if (o.tag != "Untagged") parts.Add("tag " + o.tag);
            var text = o.GetComponent<Text>();
            if (text != null) parts.Add("\"" + text.text + "\"");
            var image = o.GetComponent<Image>();
            // A disabled image prints nothing; alpha prints only below 1, so a value of 1 or more
            // prints just the sprite name, and -0.2 prints "alpha 0".
            if (image != null && image.enabled) {
                parts.Add((image.sprite == null ? "blank" : image.sprite.name) + (image.color.a < 1 ? " alpha " + Show(Math.Max(image.color.a, 0f)) : ""));
            }
            var audio = o.GetComponent<AudioSource>();
            // The clip stays listed after it starts, as nothing clears playing.
            if (audio != null && audio.playing != null) parts.Add("plays " + audio.playing.name);
            var player = o.GetComponent<PlayerController>();
            // Position comes with two decimals, as Vector3 prints it.
            if (player != null) parts.Add("at " + o.transform.position + " facing " + Facing(player.shootDirection));
            var blast = o.GetComponent<BlastBehaviour>();
            if (blast != null) parts.Add("at " + o.transform.position + " flying " + blast.direction + " element " + blast.elementId);
            // Objects with nothing to show, such as Game or UI, get no line.
            if (parts.Count > 0) lines.Add(o.name + ": " + string.Join(", ", parts));
        }
        // Every public field of Global, in reflection order, with floats shortened by Show.
        lines.Add("Global: " + string.Join(" ", typeof(Global).GetFields().Select(f => f.Name + "=" + Show(f.GetValue(null)))));
        return string.Join("\n", lines) + "\n";
    }

    private static void Frames(float seconds)
    {
        // Seconds are rounded to whole frames: 2.5 gives 50 frames; zero or negative seconds give
        // none.
        for (int i = 0; i < Math.Round(seconds / frameTime); i++) Engine.Frame(frameTime);
    }

    // The keys stay down for the given seconds, then go up in one more frame.
    private static void Hold(List<KeyCode> keys, float seconds)
    {
        // The keys go down before the first frame, so every frame of the hold sees them held.
        keys.ForEach(k => Input.SetKey(k, true));
        Frames(seconds);
        keys.ForEach(k => Input.SetKey(k, false));
        // The extra frame is the one in which GetKeyUp is true, since SetKey(false) adds the keys
        // to the released set and the frame's end clears it.
        Frames(frameTime);
    }

    private static string Word(string[] words, int index, string what) =>
        index < words.Length ? words[index] : throw new FormatException("missing " + what);

    private static float Number(string[] words, int index)
    {
        // An index below 1 covers a bare "hold", where the last index is 0 and would be the
        // command itself; the invariant culture makes "2.5" parse the same on any locale.
        if (index < 1 || index >= words.Length || !float.TryParse(words[index], NumberStyles.Float, CultureInfo.InvariantCulture, out var number)) {
            throw new FormatException("missing number");
        }
        return number;
    }

    private static KeyCode Key(string name) =>
        Enum.GetNames(typeof(KeyCode)).Contains(name) ? Enum.Parse<KeyCode>(name) : throw new FormatException("unknown key: " + name);

    /// <summary>
    /// Z wins over x: (0, 0, 10) is right, (-1, 0, 0) is up, and a zero vector falls through to
    /// down.
    /// </summary>
    private static string Facing(Vector3 shot) => shot.z > 0 ? "right" : shot.z < 0 ? "left" : shot.x < 0 ? "up" : "down";

    /// <summary>
    /// Floats keep at most two decimals and drop trailing zeros: 0.75 prints "0.75", 3 prints "3";
    /// other values use ToString, so a bool prints "True".
    /// </summary>
    private static string Show(object value) => value is float f ? f.ToString("0.##", CultureInfo.InvariantCulture) : value.ToString();

    private static T[] Many<T>(int count, Func<int, T> make) => Enumerable.Range(0, count).Select(make).ToArray();

    private static GameObject Obj(string name, GameObject parent)
    {
        var obj = new GameObject(name);
        // Once parented, the object's position is measured from the parent's.
        if (parent != null) obj.transform.parent = parent.transform;
        return obj;
    }

    // Adds a script, with placeholder clips and sprites named after their fields.
    private static T Script<T>(GameObject obj) where T : MonoBehaviour, new()
    {
        var script = obj.AddComponent<T>();
        // Only public fields are filled; each AudioClip or Sprite field gets a blank named after
        // the field, so Plays("Menu") can return "clickButtonBehaviourAudioClip". Fields of other
        // types are left for the constructor to set.
        foreach (var field in typeof(T).GetFields()) {
            if (field.FieldType == typeof(AudioClip)) field.SetValue(script, new AudioClip(field.Name));
            if (field.FieldType == typeof(Sprite)) field.SetValue(script, new Sprite(field.Name));
        }
        return script;
    }

    private static Image Img(string name, GameObject parent, string sprite)
    {
        var image = Obj(name, parent).AddComponent<Image>();
        // A null name leaves the sprite null, which Screen prints as "blank".
        image.sprite = sprite == null ? null : new Sprite(sprite);
        return image;
    }

    private static Text Txt(string name, GameObject parent, string text)
    {
        var label = Obj(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }
}
