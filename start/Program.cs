/*
 * Runs the game as a console program: StartGame builds and loads the scene and runs its first
 * frame, then each line of standard input goes to Commands.Run until input ends. Run splits a line
 * into a verb and up to two arguments, Execute acts through Engine as pointer and UI input would,
 * and one frame follows when the action took effect. _pressed ties a release to its press and
 * _held turns mouse moves into stepped drags; failures print a line and the loop goes on.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// Does Unity's part: builds the scene, runs the frame loop and takes the user's input as lines on
/// standard input.
/// </summary>
public static class Program
{
    public static void Main()
    {
        StartGame();
        Console.WriteLine("Scene " + Scene.Name + " loaded. Commands: frames N, mouse X Y, down, up, press NAME, " +
                          "release NAME, click NAME, slider NAME V, type NAME TEXT, menu NAME ITEM, show [NAME]");
        string line;
        while ((line = Console.ReadLine()) != null)
            Commands.Run(line);
    }

    public static void StartGame()
    {
        // Scene.Build is registered under the same name LoadScene is then given.
        Engine.RegisterScene(Scene.Name, Scene.Build);
        Engine.LoadScene(Scene.Name);
        // The first frame runs before any input can come, as on a device.
        Engine.Frame();
    }
}

/// <summary>
/// The user's input as a person at the screen gives it: each input command is followed by one
/// frame, and a held pointer glides to its new point, a frame per step.
/// </summary>
public static class Commands
{
    /// <summary>
    /// While held, a mouse move is cut into steps no longer than this: a 25-unit drag takes
    /// ceil(2.5) = 3 frames.
    /// </summary>
    const float DragStep = 10;
    /// <summary>
    /// The object the last press went down on; only it can be released, and only by its exact name.
    /// </summary>
    static GameObject _pressed;
    static bool _held;

    public static void Run(string line)
    {
        // At most three parts: the third keeps the rest of the line with its spaces, so "type
        // Field hello world" gives the text "hello world".
        var words = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
            return;
        // A missing argument is null; a parse of it then throws ArgumentNullException, caught
        // below as a refusal.
        var name = words.Length > 1 ? words[1] : null;
        var rest = words.Length > 2 ? words[2] : null;
        try
        {
            // Execute answers false where it ran its own frames or refused, so no frame is added
            // then.
            if (Execute(words[0], name, rest))
                Engine.Frame();
        }
        catch (Exception e) when (e is FormatException || e is ArgumentNullException)
        {
            Console.WriteLine("refused: " + line + " (a number is missing or malformed)");
        }
        catch (Exception e)
        {
            Console.WriteLine(e);
        }
    }

    // Answers whether a frame follows.
    static bool Execute(string command, string name, string rest)
    {
        switch (command)
        {
            case "frames":
                // Zero or a negative count runs no frame.
                for (int i = int.Parse(name); i > 0; i--)
                    Engine.Frame();
                return false;
            case "mouse":
                Mouse(float.Parse(name, CultureInfo.InvariantCulture), float.Parse(rest, CultureInfo.InvariantCulture));
                return false;
            case "down":
                _held = true;
                // Unlike press, no object is named, so no OnPointerDown is sent and _pressed keeps
                // any earlier value.
                Engine.MouseDown(false);
                return true;
            case "up":
                _held = false;
                Engine.MouseUp();
                return true;
            case "press":
                return Press(name);
            case "release":
                return Release(name);
            case "click":
                // The release comes one frame after the press, so scripts see down and up in
                // different frames; the release's answer decides the closing frame.
                if (Press(name))
                    Engine.Frame();
                return Release(name);
            case "slider":
                var slider = Find<Slider>(name);
                if (slider == null)
                    return false;
                // rest is parsed with the invariant culture, so decimals take a dot, as in "slider
                // Zoom 0.5".
                slider.value = float.Parse(rest, CultureInfo.InvariantCulture);
                slider.onValueChanged.Invoke(slider.value);
                return true;
            case "type":
                var field = Find<InputField>(name);
                if (field == null)
                    return false;
                field.text = rest ?? "";
                field.onValueChanged.Invoke(field.text);
                return true;
            case "menu":
                return Menu(name, rest);
            case "show":
                // Without a name every shown object is listed; with one, copies named NAME(Clone)
                // match as well.
                foreach (var t in Object.FindObjectsOfType<Transform>())
                    if (name == null || Named(t, name))
                        Console.WriteLine(Describe(t));
                return false;
            default:
                Console.WriteLine("unknown command: " + command);
                return false;
        }
    }

    static void Mouse(float x, float y)
    {
        var from = Input.mousePosition;
        var to = new Vector3(x, y, 0);
        // Not held, the pointer jumps in one frame. Held, a move from (0,0) to (30,40) is 50 long
        // and takes 5 steps; a zero move still takes one.
        int steps = _held ? Math.Max(1, (int)Math.Ceiling(Vector3.Distance(from, to) / DragStep)) : 1;
        for (int i = 1; i <= steps; i++)
        {
            // i/steps reaches 1 on the last step, so the pointer ends exactly on the target.
            var point = from + (to - from) * ((float)i / steps);
            Engine.MoveMouse(point.x, point.y);
            Engine.Frame();
        }
    }

    static bool Press(string name)
    {
        var target = Find<Transform>(name)?.gameObject;
        if (target == null)
            return false;
        _pressed = target;
        _held = true;
        Engine.MouseDown(true);
        // Only scripts on the object itself get OnPointerDown, each with a new empty event.
        foreach (var script in Scripts(target))
            Engine.Send(script, "OnPointerDown", new UnityEngine.EventSystems.PointerEventData());
        return true;
    }

    // The pointer comes up on the object it went down on; a Button or Toggle still shown is clicked.
    static bool Release(string name)
    {
        if (_pressed == null || _pressed.name != name)
        {
            Console.WriteLine("refused: " + name + " is not pressed");
            return false;
        }
        var target = _pressed;
        _pressed = null;
        _held = false;
        Engine.MouseUp();
        foreach (var script in Scripts(target))
            Engine.Send(script, "OnPointerUp", new UnityEngine.EventSystems.PointerEventData());
        // If the pointer-up handlers hid the object, no click follows.
        if (!target.activeInHierarchy)
            return true;
        target.GetComponent<Button>()?.onClick.Invoke();
        var toggle = target.GetComponent<Toggle>();
        if (toggle != null)
        {
            toggle.isOn = !toggle.isOn;
            toggle.onValueChanged.Invoke(toggle.isOn);
        }
        return true;
    }

    static bool Menu(string name, string item)
    {
        var target = Find<Transform>(name);
        if (target == null)
            return false;
        // Each script on the object is searched, public and non-public instance methods, for a
        // ContextMenu whose item text equals item exactly; the first match is run through
        // Engine.Send by method name.
        foreach (var script in Scripts(target.gameObject))
            foreach (var method in script.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                if (method.GetCustomAttribute<ContextMenu>()?.menuItem == item)
                {
                    Engine.Send(script, method.Name);
                    return true;
                }
        Console.WriteLine("refused: " + name + " has no menu item " + item);
        return false;
    }

    /// <summary>
    /// Children's scripts are filtered out, leaving those on the object itself.
    /// </summary>
    static MonoBehaviour[] Scripts(GameObject target) =>
        target.GetComponentsInChildren<MonoBehaviour>().Where(s => s.gameObject == target).ToArray();

    // A copy answers to its original's name too.
    static bool Named(Transform t, string name) => t.gameObject.name == name || t.gameObject.name == name + "(Clone)";

    // The first object of that name that is shown.
    static T Find<T>(string name) where T : Component
    {
        // The first match in FindObjectsOfType's order that carries a T wins; same-named objects
        // without one are passed over.
        var found = Object.FindObjectsOfType<Transform>().Where(t => Named(t, name)).Select(t => t.GetComponent<T>()).FirstOrDefault(c => c != null);
        if (found == null)
            Console.WriteLine("refused: no " + typeof(T).Name + " shown under the name " + name);
        return found;
    }

    static string Describe(Transform t)
    {
        var path = t.gameObject.name;
        // Parents are prepended up to the root, e.g. Canvas/InGameMenu/Progression.
        for (var p = t.parent; p != null; p = p.parent)
            path = p.gameObject.name + "/" + path;
        var text = path + " at " + t.position;
        if (t.rotation.eulerAngles != Vector3.zero)
            text += " rot " + t.rotation.eulerAngles;
        if (t.localScale != Vector3.one)
            text += " scale " + t.localScale;
        var go = t.gameObject;
        if (go.GetComponent<Text>() is Text label)
            text += " text \"" + label.text + "\" " + label.color;
        if (go.GetComponent<InputField>() is InputField field)
            text += " field \"" + field.text + "\"";
        if (go.GetComponent<Toggle>() is Toggle toggle)
            text += toggle.isOn ? " on" : " off";
        if (go.GetComponent<Slider>() is Slider slider)
            text += " value " + slider.value.ToString(CultureInfo.InvariantCulture);
        if (go.GetComponent<Image>() is Image image)
            text += " fill " + image.fillAmount.ToString("0.###", CultureInfo.InvariantCulture) + " " + image.color;
        // A disabled renderer prints hidden; otherwise a sprite shows its own colour and other
        // renderers their material's.
        if (go.GetComponent<Renderer>() is Renderer renderer)
            text += !renderer.enabled ? " hidden" : " " + (renderer is SpriteRenderer sprite ? sprite.color : renderer.material.color);
        if (go.GetComponent<LineRenderer>() is LineRenderer line)
            text += " line of " + line.positionCount + " points";
        return text;
    }
}
