// The start: plays Unity's part. It registers the scenes, loads the sign-in scene, starts the
// LogonNetworkManager's server side as the dedicated server would, then runs frames at a fixed step
// and reads typed commands from standard input, one a line.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Cinemachine;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Program
{
    /// <summary>
    /// Frame length for Run: 60 frames per simulated second, so Run(0.5f) steps Host 30 times and
    /// Run(0.1f) steps it 6 times.
    /// </summary>
    const float Step = 1f / 60f;
    /// <summary>
    /// The trigger object the avatar was last sent into by an enter command. Trigger reads it to
    /// send the matching exit first, and a leave clears it.
    /// </summary>
    static GameObject inside;

    public static void Main(string[] args)
    {
        Start();
        string line;
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit") Command(line);
        // The quit command runs after the loop whether input ended or a quit line arrived. The
        // loop condition consumes a quit line, even one with spaces around it, without passing it
        // to Command.
        Command("quit");
    }

    // Registers the scenes, loads the sign-in scene and starts the server side.
    public static void Start()
    {
        // Order matters here. The scenes must be registered before Host.Start loads the sign-in
        // scene, and that scene must be built before FindObjectOfType can return its
        // LogonNetworkManager.
        Scenes.Register();
        Host.Start(Scenes.Logon);
        Object.FindObjectOfType<LogonNetworkManager>().StartServer();
        Run(0.5f);
    }

    // One typed command, then half a second of frames.
    public static void Command(string line)
    {
        // Splitting drops empty entries, so repeated spaces count as one. A blank line returns
        // before any frames run.
        string[] a = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (a.Length == 0) return;
        // An exception from a command, such as a missing argument, a bad number or no object with
        // that name, is printed after "! ". The half second of frames still runs.
        try { Do(a); }
        catch (Exception e) { Console.WriteLine("! " + e.Message); }
        Run(0.5f);
    }

    public static void Run(float seconds)
    {
        // The step count is seconds times 60, rounded to a whole number. For example, walk 1 0
        // 0.25 runs 15 frames, and zero or negative seconds run none.
        for (int i = 0; i < (int)Math.Round(seconds / Step); i++) Host.Step(Step);
    }

    static void Do(string[] a)
    {
        float F(int i) => float.Parse(a[i], CultureInfo.InvariantCulture);
        switch (a[0])
        {
            case "click":
                Button b = Find(Object.FindObjectsOfType<Button>(), a[1]);
                // A button that is not interactable is reported instead of clicked, matching the
                // (off) mark that look prints.
                if (b.interactable) b.OnPointerClick(null);
                else Console.WriteLine(a[1] + " is not interactable");
                break;
            case "key":
                // The key name is matched against KeyCode ignoring case. Six frames follow right
                // away, before Command's own 30.
                Input.Press(Enum.Parse<KeyCode>(a[1], true));
                Run(0.1f);
                break;
            case "walk":
                Input.SetAxis("Horizontal", F(1));
                Input.SetAxis("Vertical", F(2));
                Run(F(3));
                // Zeroing both axes keeps them from staying set during later frames, including the
                // 30 that Command runs next.
                Input.SetAxis("Horizontal", 0);
                Input.SetAxis("Vertical", 0);
                break;
            case "enter":
            case "leave":
                Trigger(a[0] == "enter", Find(Triggers(), a[1]).gameObject);
                break;
            case "type":
                InputField field = Find(Object.FindObjectsOfType<InputField>(), a[1]);
                // Words after the name are rejoined with single spaces. onEndEdit is invoked by
                // hand so its listeners, such as the hostname input's, receive the text.
                field.text = string.Join(" ", a.Skip(2));
                field.onEndEdit.Invoke(field.text);
                break;
            case "choose":
                Find(Object.FindObjectsOfType<Dropdown>(), a[1]).value = int.Parse(a[2]);
                break;
            case "wait":
                Run(F(1));
                break;
            case "look":
                Look();
                break;
            case "quit":
                Application.Quit();
                break;
            default:
                Console.WriteLine("commands: click NAME, key KEY, walk H V SECONDS, enter NAME, leave NAME, type NAME TEXT, choose NAME INDEX, wait SECONDS, look, quit");
                break;
        }
    }

    /// <summary>
    /// Instantiated copies carry (Clone) in their names. Stripping it lets a copy be named like its
    /// prefab in commands and in look.
    /// </summary>
    static string Name(Component c) => c.gameObject.name.Replace("(Clone)", "");

    // An active object's name, made unique among its kind by its parent's name, else by a number.
    static string Label<T>(T c, T[] all) where T : Component
    {
        string Path(Component o) => (o.transform.parent != null ? Name(o.transform.parent) + "/" : "") + Name(o);
        T[] same = all.Where(o => Name(o) == Name(c)).ToArray();
        if (same.Length < 2) return Name(c);
        // For example, take three Text objects named X, two under A and one under B. The one under
        // B gets B/X. The two under A share the path A/X, so they get X#n, where n counts among
        // all three in array order; they could be X#1 and X#3.
        return same.Count(o => Path(o) == Path(c)) < 2 ? Path(c) : Name(c) + "#" + (Array.IndexOf(same, c) + 1);
    }

    /// <summary>
    /// Tries the labels that look prints first, then falls back to a bare name. The bare name picks
    /// the first of several same-named objects.
    /// </summary>
    static T Find<T>(T[] all, string name) where T : Component =>
        all.FirstOrDefault(c => Label(c, all) == name) ?? all.FirstOrDefault(c => Name(c) == name)
        ?? throw new Exception("no active " + typeof(T).Name + " named " + name);

    // Scripts that react to the avatar walking into their trigger, one per object.
    static MonoBehaviour[] Triggers() => Object.FindObjectsOfType<MonoBehaviour>()
        .Where(b => b.GetType().GetMethod("OnTriggerEnter", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) != null)
        .GroupBy(b => b.gameObject).Select(g => g.First()).ToArray();

    // The avatar walks into (out of the one it was in first) or out of the target's trigger.
    static void Trigger(bool enter, GameObject target)
    {
        GameObject avatar = GameObject.FindWithTag("Player") ?? throw new Exception("no avatar yet");
        // Entering a new target while still in another active one first sends exit to the old one.
        // A leave sends exit without moving the avatar.
        if (enter && inside != null && inside != target && inside.activeInHierarchy) Send(false, inside, avatar);
        inside = enter ? target : null;
        if (enter) avatar.transform.position = target.transform.position;
        Send(enter, target, avatar);
    }

    static void Send(bool enter, GameObject target, GameObject avatar)
    {
        Collider collider = avatar.GetComponent<Collider>();
        // GetComponentsInChildren includes the target itself, so the message reaches scripts on
        // the target and on every child. Each one gets the avatar's collider as its argument.
        foreach (Transform t in target.GetComponentsInChildren<Transform>())
            t.gameObject.SendMessage(enter ? "OnTriggerEnter" : "OnTriggerExit", collider);
    }

    /// <summary>
    /// Prints up to two decimals with a '.' and drops trailing zeros, as in (1.5, 0, -2.25).
    /// </summary>
    static string At(Vector3 p) => string.Format(CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##}, {2:0.##})", p.x, p.y, p.z);

    static readonly string[] Bools = { "IsPlayerMoving", "IsPlayerWalking" };
    static readonly string[] AnimTriggers = { "PlayerPickup", "PlayerWave", "PlayerType", "PlayerGreet", "DoorOpen", "DoorClose" };

    static void Look()
    {
        Console.WriteLine("scene: " + SceneManager.GetActiveScene().name);
        GameObject avatar = GameObject.FindWithTag("Player");
        if (avatar != null) Console.WriteLine("avatar at " + At(avatar.transform.position));
        // The animators' states, and the triggers set since the last look.
        foreach (Animator an in Object.FindObjectsOfType<Animator>())
        {
            string[] on = Bools.Concat(AnimTriggers).Where(an.GetBool).ToArray();
            if (on.Length > 0) Console.WriteLine("  animator " + Name(an) + ": " + string.Join(", ", on));
            foreach (string t in AnimTriggers) an.ResetTrigger(t);
        }
        Text[] texts = Object.FindObjectsOfType<Text>();
        // Empty texts are skipped, and line breaks become " | " so each text stays on one output
        // line.
        foreach (Text t in texts.Where(t => !string.IsNullOrEmpty(t.text))) Console.WriteLine("  " + Label(t, texts) + ": " + t.text.Replace("\n", " | "));
        Image[] images = Object.FindObjectsOfType<Image>();
        foreach (Image i in images) Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "  image {0}: fill {1:0.##}, alpha {2:0.##}", Label(i, images), i.fillAmount, i.color.a));
        InputField[] inputs = Object.FindObjectsOfType<InputField>();
        foreach (InputField f in inputs) Console.WriteLine("  input " + Label(f, inputs) + ": " + f.text);
        Dropdown[] drops = Object.FindObjectsOfType<Dropdown>();
        foreach (Dropdown d in drops) Console.WriteLine("  choice " + Label(d, drops) + ": " + string.Join(", ", d.options.Select((o, i) => (i == d.value ? "*" : "") + i + " " + o.text)));
        // The object tagged PlayerCamera is appended. The null filter drops it when no object has
        // that tag.
        GameObject[] cams = Object.FindObjectsOfType<CinemachineVirtualCamera>().Select(c => c.gameObject)
            .Append(GameObject.FindWithTag("PlayerCamera")).Where(g => g != null).ToArray();
        if (cams.Length > 0) Console.WriteLine("cameras: " + string.Join(", ", cams.Select(g => g.name)));
        Button[] buttons = Object.FindObjectsOfType<Button>();
        if (buttons.Length > 0) Console.WriteLine("buttons: " + string.Join(", ", buttons.Select(b => Label(b, buttons) + (b.interactable ? "" : " (off)"))));
        MonoBehaviour[] triggers = Triggers();
        // The labels listed under places are the names that enter and leave accept.
        if (triggers.Length > 0) Console.WriteLine("places: " + string.Join(", ", triggers.Select(b => Label(b, triggers) + " " + At(b.transform.position))));
    }
}
