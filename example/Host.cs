// The host's part, which Unity does for the game: it builds each level's objects with the engine's stand-in
// (blank art: only the components the scripts use), runs the frames and turns a player's typed commands into input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

public static class Host
{
    /// <summary>
    /// Next button's x: Build resets it to 0 and Button adds 400 before use, so buttons stand at x
    /// 400, 800, 1200 and so on. That is too far apart for even a 300-wide collider to overlap its
    /// neighbour.
    /// </summary>
    static float button_x;
    /// <summary>
    /// Only grows, so no finger id is used twice in a run.
    /// </summary>
    static int next_finger;
    /// <summary>
    /// Maps the names of dragged objects to their finger ids. An entry lasts from the first drag on
    /// a name until up with that name, which then ends the touch instead of releasing the mouse.
    /// </summary>
    static Dictionary<string, int> held_touches = new Dictionary<string, int>();

    public static void Main()
    {
        Start();
        for (string line; (line = Console.ReadLine()) != null; )
            Console.Write(Run(line));
    }

    public static void Start()
    {
        // Set first: Engine.Frame calls it to build each level asked for with LoadLevel.
        Engine.levelBuilder = Build;
        // Marked as an asset, Sparks stays out of the scene's lookups and frames, while copies
        // made from it by Instantiate start without the flag.
        GameObject sparks = new GameObject("Sparks");
        sparks.AddComponent<ParticleEmitter>();
        sparks.asset = true;
        Resources.assets["Sparks"] = sparks;
        // The first level is built directly, not through LoadLevel, so its name is set by hand;
        // one frame then starts its scripts.
        Application.loadedLevelName = "Garage";
        Build("Garage");
        Frame();
    }

    /// <summary>
    /// Any name but Garage, Levels and Game gets the track.
    /// </summary>
    static void Build(string level)
    {
        button_x = 0;
        Transform ui = Obj("UICamera", null, Vector3.zero, typeof(Camera));
        if (level == "Garage") BuildGarage(ui);
        else if (level == "Levels") BuildLevels(ui);
        else if (level == "Game") Obj("LOADLvl", null, Vector3.zero, typeof(LOADLvl));
        else BuildTrack(ui);
    }

    static void BuildGarage(Transform ui)
    {
        Garage garage = Obj("Garage", null, Vector3.zero, typeof(Garage)).GetComponent<Garage>();
        string[] colors = { "yellow", "blue", "orange", "violet" };
        Transform[][] models = new Transform[4][];
        // ToArray runs the Select within each pass, while m still holds that pass's value. This
        // gives 16 prefabs, car1_yellow to car4_violet.
        for (int m = 0; m < 4; m++)
            models[m] = colors.Select(c => Prefab(BuildCar("car" + (m + 1) + "_" + c, Vector3.zero))).ToArray();
        garage.car1_colors = models[0];
        garage.car2_colors = models[1];
        garage.car3_colors = models[2];
        garage.car4_colors = models[3];
        // The copy comes out named car1_yellow(Clone), so it is renamed.
        Transform car = (Transform)Object.Instantiate(models[0][0]);
        car.name = "car";
        car.parent = garage.transform;
        Obj("garage", garage.transform, Vector3.zero);
        garage.play_btn = Button("PlayBtn", ui);
        garage.bay_btn = Button("BayBtn", ui);
        foreach (string name in new[] { "Up1Btn", "Dwn1Btn", "Up2Btn", "Dwn2Btn" }) Button(name, ui);
        Label("CarPrise", typeof(ShowLabel));
        Label("NeedMoney", typeof(ShowLabel));
        Transform ctrl = Button("CtrlBtn", ui);
        foreach (string name in new[] { "CtrlArrBtn", "CtrlRulBtn" })
            Obj("icon", Obj(name, ctrl, Vector3.zero), Vector3.zero, typeof(SpriteRenderer));
        Obj("ControlSetting", null, Vector3.zero, typeof(ControlSetting));
        Transform music = Obj("MyMusic", null, Vector3.zero, typeof(MyMusic));
        // One AudioSource per clip, in this order, which GetComponents keeps; each clip is an
        // empty AudioClip with only a name.
        foreach (string clip in new[] { "Track_menu", "Level_1", "Level_2", "Level_3", "Track 5" })
            music.gameObject.AddComponent<AudioSource>().clip = new AudioClip { name = clip };
        Obj("Music", music, Vector3.zero, typeof(AudioSource), typeof(MMusic));
        Obj("Fps", null, Vector3.zero, typeof(GUIText), typeof(Fps));
    }

    static void BuildLevels(Transform ui)
    {
        Obj("LevelSettings", null, Vector3.zero, typeof(LevelSettings));
        for (int i = 1; i < 4; i++)
            Obj("mark", Button("Lvl" + i + "Btn", ui), Vector3.zero, typeof(SpriteRenderer));
        foreach (string name in new[] { "PlayBtn", "Up1Btn", "Dwn1Btn", "Up2Btn", "Dwn2Btn" }) Button(name, ui);
        Label("PlayersText", typeof(LabelUpUi)).text = "2";
        Label("LapsText", typeof(LabelUpUi)).text = "3";
    }

    // One builder for Level_1..Level_3: a square loop of checkpoints, Start facing Mark1.
    static void BuildTrack(Transform ui)
    {
        Obj("InitCars", null, Vector3.zero, typeof(InitCars));
        Transform car = BuildCar("car", new Vector3(0, 0, -5));
        string[] names = { "Start", "Mark1", "Mark2", "Mark3" };
        // Corners of a 200-unit square, in next_mark order.
        Vector3[] points = { Vector3.zero, new Vector3(0, 0, 200), new Vector3(200, 0, 200), new Vector3(200, 0, 0) };
        Track[] marks = new Track[4];
        for (int i = 0; i < 4; i++)
        {
            marks[i] = Obj(names[i], null, points[i], typeof(Collider), typeof(Track)).GetComponent<Track>();
            // Each mark faces the next: Start at 0 degrees faces +z toward Mark1, Mark1 at 90
            // faces +x, Mark2 at 180 faces -z, and Mark3 at 270 faces -x back to Start.
            marks[i].transform.rotation = Quaternion.Euler(0, 90 * i, 0);
        }
        for (int i = 0; i < 4; i++) marks[i].next_mark = marks[(i + 1) % 4].transform;
        Obj("Camera", null, new Vector3(0, 4, -13), typeof(Camera), typeof(CameraFollowCar)).GetComponent<CameraFollowCar>().target = car.rigidbody;
        foreach (string name in new[] { "CenterText", "CurrentLap", "CurrentPlace", "CurrentSpeed" }) Label(name);
        // MoveWheel gets MButtonWheel and a 300-unit square instead of MButton and 100; MoveBack
        // sits outside the panel.
        Transform panel = Obj("Control", ui, Vector3.zero, typeof(InitControl));
        Button("MoveWheel", panel, typeof(MButtonWheel), 300);
        Button("MoveLeft", panel);
        Button("MoveRight", panel);
        Button("MoveBack", ui);
        Transform azot = Button("AzotOxiderBtn", ui);
        azot.gameObject.AddComponent<AudioSource>();
        azot.gameObject.AddComponent<AzotOxiderBtn>();
        Label("Game", typeof(ShowLabel), typeof(Game));
        // As an asset the FireBall stays out of the scene; RespFB only holds it.
        Transform fire_ball = Prefab(Obj("FireBall", null, Vector3.zero, typeof(Rigidbody), typeof(FireBall)));
        Obj("RespFB", null, new Vector3(100, 20, 100), typeof(RespFB)).GetComponent<RespFB>().fire_ball = fire_ball;
        Obj("Train", null, new Vector3(-50, 0, 0), typeof(TrainAlgoritm));
        Obj("Light", null, new Vector3(100, 50, 100), typeof(Light), typeof(LightMercanie));
        Obj("StartLine", null, Vector3.zero, typeof(StartLine));
    }

    /// <summary>
    /// PlayerControl and CarBotAI start disabled, so Engine.Frame gives them no Start or updates
    /// until something enables them.
    /// </summary>
    public static Transform BuildCar(string name, Vector3 position)
    {
        Transform car = Obj(name, null, position, typeof(Rigidbody), typeof(AudioSource), typeof(Collider),
            typeof(MoveCar), typeof(PlayerControl), typeof(CarBotAI));
        car.GetComponent<PlayerControl>().enabled = false;
        car.GetComponent<CarBotAI>().enabled = false;
        foreach (string wheel in new[] { "wheelFR", "wheelFL", "wheelBR", "wheelBL" })
        {
            // Characters 5 and 6 pick the corner: F or B gives z 1.5 or -1.5, and R or L gives x 1
            // or -1, so wheelFL sits at (-1, 0, 1.5).
            Transform w = Obj(wheel, car, new Vector3(wheel[6] == 'R' ? 1 : -1, 0, wheel[5] == 'F' ? 1.5f : -1.5f), typeof(WheelCollider));
            Obj("wheel", w, Vector3.zero, typeof(WheelTrial), typeof(ParticleEmitter));
            // MoveCar needs a public instance field with each wheel's name; for a missing one
            // GetField gives null and SetValue throws.
            typeof(MoveCar).GetField(wheel).SetValue(car.GetComponent<MoveCar>(), w.GetComponent<WheelCollider>());
        }
        return car;
    }

    /// <summary>
    /// Engine.Scene leaves an asset root and all its children out; Instantiate's copies lack the
    /// flag and so join the scene.
    /// </summary>
    static Transform Prefab(Transform t)
    {
        t.gameObject.asset = true;
        return t;
    }

    /// <summary>
    /// The script, MButton by default, must be an MUIComponent, or setting width and height fails
    /// on null.
    /// </summary>
    public static Transform Button(string name, Transform parent, Type type = null, float size = 100)
    {
        Transform b = Obj(name, parent, new Vector3(button_x += 400, 300, 0), typeof(SpriteRenderer), typeof(BoxCollider2D), type ?? typeof(MButton));
        b.GetComponent<BoxCollider2D>().size = new Vector2(size, size);
        b.GetComponent<MUIComponent>().width = b.GetComponent<MUIComponent>().height = size;
        return b;
    }

    static tk2dTextMesh Label(string name, params Type[] scripts)
    {
        return Obj(name, null, Vector3.zero, new[] { typeof(tk2dTextMesh) }.Concat(scripts).ToArray()).GetComponent<tk2dTextMesh>();
    }

    static Transform Obj(string name, Transform parent, Vector3 position, params Type[] components)
    {
        Transform t = new GameObject(name).transform;
        t.parent = parent;
        t.localPosition = position;
        foreach (Type c in components) t.gameObject.AddComponent(c);
        return t;
    }

    // Car 0 is the player's, then the bots in the order InitCars made them.
    public static MoveCar Car(string number)
    {
        // Only scene objects count, in the order they were made, so prefabs get no number.
        MoveCar[] cars = Object.FindObjectsOfType<MoveCar>();
        int n = int.Parse(number);
        if (n < 0 || n >= cars.Length) throw new ArgumentException("no car " + number);
        return cars[n];
    }

    static GameObject Named(string name)
    {
        // Find sees only live, active scene objects, so an inactive button can't be pressed.
        GameObject g = GameObject.Find(name);
        if (!g) throw new ArgumentException("no active object named " + name);
        return g;
    }

    static void Frame()
    {
        // 0.02 s equals Time.fixedDeltaTime, so at timeScale 1 each frame runs one FixedUpdate.
        Engine.Frame(0.02f);
    }

    // One command a line; what a player would see comes back, and a line saying so for what it doesn't know.
    public static string Run(string line)
    {
        // Splits into at most three parts, the third keeping its spaces; a blank line answers
        // nothing.
        string[] a = line.Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
        if (a.Length == 0) return "";
        try
        {
            // A missing or unparsable argument throws, and the message comes back as the answer
            // instead of stopping the host.
            return Command(a);
        }
        catch (Exception e)
        {
            return e.Message + "\n";
        }
    }

    static string Command(string[] a)
    {
        // down, up and drag end in one frame below; set, pass, hit and show run none, and wait
        // runs its own.
        switch (a[0])
        {
            case "click":
                // Two frames: the press shows in the first and the release in the second, as
                // Input.EndFrame clears each after one frame.
                Command(new[] { "down", a[1] });
                return Command(new[] { "up", a[1] });
            case "down":
                Input.mousePosition = Named(a[1]).transform.position;
                Input.mouse_down = Input.mouse_held = true;
                break;
            case "up":
                // A dragged name ends its touch: Ended shows for one frame, then Input.EndFrame
                // drops it.
                if (held_touches.ContainsKey(a[1]))
                {
                    int id = held_touches[a[1]];
                    held_touches.Remove(a[1]);
                    Input.touches = Input.touches.Select(t => t.fingerId == id ? new Touch { fingerId = id, position = t.position, phase = TouchPhase.Ended } : t).ToArray();
                }
                else
                {
                    Input.mouse_held = false;
                    Input.mouse_up = true;
                }
                break;
            case "drag":
                float dx = float.Parse(a[2]);
                int finger;
                // The first drag on a name puts a finger down at the object and runs a frame so
                // Began shows alone. After that, two drags of 30 from x 400 give Moved at 430,
                // then 460, each with deltaPosition 30.
                if (!held_touches.TryGetValue(a[1], out finger))
                {
                    finger = held_touches[a[1]] = next_finger++;
                    Input.touches = Input.touches.Concat(new[] { new Touch { fingerId = finger, position = Named(a[1]).transform.position, phase = TouchPhase.Began } }).ToArray();
                    Frame();
                }
                Input.touches = Input.touches.Select(t => t.fingerId == finger ? new Touch { fingerId = finger, position = t.position + new Vector2(dx, 0), deltaPosition = new Vector2(dx, 0), phase = TouchPhase.Moved } : t).ToArray();
                break;
            case "set":
                return Set(a[1], a[2]);
            case "wait":
                // Time is rounded to 0.02 s frames: wait 1 runs 50, wait 0.5 runs 25, and zero or
                // less runs none.
                for (int i = (int)Math.Round(double.Parse(a[1]) / 0.02); i > 0; i--) Frame();
                return "";
            case "pass":
                MoveCar car = Car(a[1]);
                // The car is put on the checkpoint, facing its way, and the trigger is called at
                // once, without a frame.
                GameObject mark = Named(a[2]);
                if (!mark.GetComponent<Track>()) return a[2] + " is no checkpoint\n";
                car.transform.position = mark.transform.position;
                car.transform.rotation = mark.transform.rotation;
                mark.SendMessage("OnTriggerEnter", car.GetComponent<Collider>());
                return "";
            case "hit":
                MoveCar hit = Car(a[1]);
                // One contact at the car's own position; no frame runs.
                hit.gameObject.SendMessage("OnCollisionEnter", new Collision { contacts = new[] { new ContactPoint { point = hit.transform.position } } });
                return "";
            case "show":
                return a.Length == 1 ? Show() : Show(a[1]);
            default:
                return "unknown command " + a[0] + "\n";
        }
        Frame();
        return "";
    }

    static string Set(string what, string value)
    {
        // Inputs stay until set again, as Input.EndFrame clears none of them; space 1 holds the
        // key, and any other value releases it.
        if (what == "Vertical" || what == "Horizontal") Input.axes[what] = float.Parse(value);
        else if (what == "tilt") Input.acceleration = new Vector3(float.Parse(value), 0, 0);
        else if (what == "space" && value == "1") Input.keys.Add(KeyCode.Space);
        else if (what == "space") Input.keys.Remove(KeyCode.Space);
        else if (what == "platform") Application.platform = (RuntimePlatform)Enum.Parse(typeof(RuntimePlatform), value);
        else return "unknown input " + what + "\n";
        return "";
    }

    static string Show()
    {
        string s = "level " + Application.loadedLevelName + "\n";
        foreach (tk2dTextMesh label in Object.FindObjectsOfType<tk2dTextMesh>()) s += "  " + label.name + ": " + label.text + "\n";
        foreach (GUIText label in Object.FindObjectsOfType<GUIText>()) s += "  " + label.name + ": " + label.text + "\n";
        return s;
    }

    static string Show(string name)
    {
        int n;
        // A number picks a car and throws when out of range; otherwise an active scene object is
        // looked up by name.
        GameObject g = int.TryParse(name, out n) ? Car(name).gameObject : GameObject.Find(name);
        if (g)
        {
            string s = g.name + " at " + g.transform.position + "\n";
            // Only MonoBehaviours are listed, with their public instance fields; Rigidbody and
            // other engine parts are not.
            foreach (MonoBehaviour b in g.transform.GetComponents<MonoBehaviour>())
                s += "  " + b.GetType().Name + ": " + Fields(b.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance), b) + "\n";
            return s;
        }
        // Failing an object, the name is tried as a namespace-qualified type of Track's assembly,
        // listing its public static fields.
        Type type = typeof(Track).Assembly.GetType(name);
        if (type == null) return "no object or class named " + name + "\n";
        return name + ": " + Fields(type.GetFields(BindingFlags.Public | BindingFlags.Static), null) + "\n";
    }

    static string Fields(FieldInfo[] fields, object owner)
    {
        return string.Join(", ", fields.Select(f => f.Name + "=" + Format(f.GetValue(owner))));
    }

    static string Format(object v)
    {
        // Strings stay whole though IEnumerable; other collections list their items in brackets,
        // each through this method.
        if (v is IEnumerable && !(v is string)) return "[" + string.Join(", ", ((IEnumerable)v).Cast<object>().Select(Format)) + "]";
        // A destroyed object counts as false and shows as null.
        if (v is Object) return (Object)v ? ((Object)v).name : "null";
        return v + "";
    }
}

// The physics' part: the cars standing on the start line enter the "Start" checkpoint on the first physics step.
public class StartLine : MonoBehaviour
{
    /// <summary>
    /// Runs in the level's first frame, after every Start, and switches itself off so the cars
    /// enter Start once.
    /// </summary>
    void FixedUpdate()
    {
        foreach (MoveCar car in FindObjectsOfType<MoveCar>())
            GameObject.Find("Start").SendMessage("OnTriggerEnter", car.GetComponent<Collider>());
        enabled = false;
    }
}
