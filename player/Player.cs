// Stand-in for the Unity player: it sets the player settings, registers the scenes and prefabs that
// the Unity project's scene and prefab files hold, loads scene 0 (or the build index given as its
// argument), then runs one frame after each command read from standard input.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Player
{
    public static void Main(string[] args)
    {
        Setup();
        // Setup must run first, since LoadScene looks the index up among the registered scenes; an
        // unregistered index or a non-number argument throws before the loop.
        SceneManager.LoadScene(args.Length > 0 ? int.Parse(args[0]) : 0);
        // Lets the first scene's active scripts Start and Update once before any input.
        Engine.Frame();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            try
            {
                Command(line);
            }
            catch (Exception e)
            {
                // A failing command prints its line and message and the loop goes on; what script
                // handlers throw, Engine already logs.
                Console.WriteLine(line + ": " + e.Message);
            }
            // Every line, even a failed or empty one, advances one 0.02 s frame.
            Engine.Frame();
        }
    }

    /// <summary>
    /// The player settings, the scenes by build index and the prefabs under Resources.
    /// </summary>
    public static void Setup()
    {
        Application.identifier = "com.portal.fightgame";
        // Engine builds each scene with Awake held back until the builder returns, so the fields
        // assigned below are set before any script wakes.
        Engine.scenes[0] = () =>
        {
            UI_Loading loading = Add<UI_Loading>("UI_Loading");
            loading.label = Add<Text>("Label", loading);
        };
        Engine.scenes[1] = () =>
        {
            Add<WebManager>("WebManager");
            Add<SDKManager>("SDKManager");
            Add<SDKArgsEventHandle>("SDKArgsEventHandle");
            Add<GameOver>("GameOver");
            FakeViewManager fake = Add<FakeViewManager>("FakeViewManager");
            fake.fakeShow = Add<Image>("FakeShow", fake);
            fake.fakeMid = Add<Image>("FakeMid", fake).gameObject;
            Add<ShareManager>("ShareManager");
            TurnCardManager turnCard = Add<TurnCardManager>("TurnCardManager");
            turnCard.subValue = Add<Text>("SubValue", turnCard);
            turnCard.subType = Add<Text>("SubType", turnCard);
            Text spaced = Add<Text>("TextSpacing");
            spaced.text = "Fight\nGame";
            spaced.gameObject.AddComponent<TextSpacing>();
        };
        Engine.scenes[2] = () =>
        {
            StartDemo demo = Add<StartDemo>("StartDemo");
            demo.btn1 = Add<Button>("Btn1", demo);
            demo.btn2 = Add<Button>("Btn2", demo);
            demo.btn3 = Add<Button>("Btn3", demo);
            demo.btn4 = Add<Button>("Btn4", demo);
            demo.btn5 = Add<Button>("Btn5", demo);
            demo.showLabel = Add<Text>("ShowLabel", demo);
            demo.input = Add<InputField>("Input", demo);
        };
        Engine.scenes[3] = () =>
        {
            Test test = Add<Test>("Test");
            test.button = Add<Image>("Button", test).gameObject;
            test.button1 = Add<Image>("Button1", test).gameObject;
        };
        // Registered under the path Resources.LoadAsync looks up; it is kept out of the scene
        // roots, so Show never lists it.
        Engine.Prefab("UI/UI_NoInter", () =>
        {
            UI_NoInter panel = Add<UI_NoInter>("UI_NoInter");
            panel.retryBtn = Add<Image>("RetryBtn", panel).gameObject;
            panel.quitBtn = Add<Image>("QuitBtn", panel).gameObject;
            panel.showWebBg = Add<Image>("ShowWebBg", panel);
            return panel.gameObject;
        });
        Engine.Prefab("UI/UI_NoInterShow", () => Add<UI_NoInterShow>("UI_NoInterShow").gameObject);
    }

    /// <summary>
    /// Returns the T that the constructor attached; only parent's transform is used.
    /// </summary>
    static T Add<T>(string name, Component parent = null) where T : Component
    {
        var obj = new GameObject(name, typeof(T));
        if (parent != null)
        {
            obj.transform.parent = parent.transform;
        }
        return obj.GetComponent<T>();
    }

    /// <summary>
    /// click, down, up NAME; type NAME TEXT; send NAME METHOD [ARG]; wait SECONDS; net on|off;
    /// open PANEL; show.
    /// </summary>
    public static void Command(string line)
    {
        // At most four words, the fourth keeping the rest of the line: "send Input SetText hello
        // world" gives ARG "hello world"; an empty line gives none.
        string[] words = line.Split(' ', 4, StringSplitOptions.RemoveEmptyEntries);
        GameObject target = words.Length > 1 ? GameObject.Find(words[1]) : null;
        // Only these five use target; for them a missing name or object is reported without
        // throwing.
        if (target == null && new[] { "click", "down", "up", "type", "send" }.Contains(words.FirstOrDefault()))
        {
            Console.WriteLine("no active object named " + words.ElementAtOrDefault(1));
            return;
        }
        switch (words.FirstOrDefault())
        {
            case "click":
                // Send walks up from the target to the first object with a handler, so clicking a
                // label reaches the button above it.
                Engine.Send<IPointerClickHandler>(target, handler => handler.OnPointerClick(new PointerEventData()));
                break;
            case "down":
                Engine.Send<IPointerDownHandler>(target, handler => handler.OnPointerDown(new PointerEventData()));
                break;
            case "up":
                Engine.Send<IPointerUpHandler>(target, handler => handler.OnPointerUp(new PointerEventData()));
                break;
            case "type":
                // A three-way split keeps the text's inner spaces: "type Input a  b" sets "a  b",
                // and a bare "type Input" sets "".
                target.GetComponent<InputField>().text = line.Split(' ', 3).ElementAtOrDefault(2) ?? "";
                break;
            case "send":
                // A missing method name throws; a missing ARG sends null.
                target.SendMessage(words[2], words.ElementAtOrDefault(3));
                break;
            case "wait":
                // Fifty frames a second: "wait 1" runs 50 frames, "wait 0.03" two (0 and 1 are
                // below 1.5), and Main adds one more after.
                for (int frame = 0; frame < float.Parse(words[1]) * 50; frame++)
                {
                    Engine.Frame();
                }
                break;
            case "net":
                // Any word but "on" cuts the network.
                Application.internetReachability = words[1] == "on" ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
                break;
            case "open":
                // Needs the full type name, namespace included; an unknown name throws.
                Type panel = Type.GetType(words[1] + ", Assembly-CSharp", true);
                // Reflection wraps what Open throws in a TargetInvocationException, so Main prints
                // the wrapper's message, not Open's.
                typeof(ViewBase<>).MakeGenericType(panel).GetMethod("Open").Invoke(null, new object[] { null, new object[0] });
                break;
            case "show":
                Show();
                break;
            case null:
                break;
            default:
                Console.WriteLine("unknown command: " + line);
                break;
        }
    }

    /// <summary>
    /// Prints each active object with its text, the web view and the glyphs of a Text whose mesh
    /// an effect changes.
    /// </summary>
    static void Show()
    {
        Console.WriteLine("-- screen");
        // Parents come before children, so the indentation draws the tree; inactive objects and
        // their subtrees are skipped.
        foreach (GameObject obj in Engine.objects.Where(o => o.activeInHierarchy))
        {
            string line = obj.name;
            for (Transform parent = obj.transform.parent; parent != null; parent = parent.parent)
            {
                line = "  " + line;
            }
            Text text = obj.GetComponent<Text>();
            InputField input = obj.GetComponent<InputField>();
            UniWebView webView = obj.GetComponent<UniWebView>();
            if (text != null)
            {
                // Escaping keeps one object a line.
                line += " \"" + text.text.Replace("\n", "\\n") + "\"";
            }
            if (input != null)
            {
                line += " [" + input.text + "]";
            }
            if (text != null && obj.GetComponent<BaseMeshEffect>() != null)
            {
                // Vertices 0, 4, 8 and on: one corner a glyph when each glyph is a quad.
                line += " glyphs" + string.Concat(text.BuildMesh().Where((vertex, i) => i % 4 == 0).Select(v => " (" + v.position.x + "," + v.position.y + ")"));
            }
            if (webView != null)
            {
                // The last page begun, else the url field.
                line += webView.shown ? " web view showing " + webView.GetCurViewUrl(webView.url) : " web view hidden";
            }
            Console.WriteLine(line);
        }
    }
}
