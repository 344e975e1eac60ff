// The host's player side: runs the frames, passes the player's typed commands to the game as Unity would pass input
// (a tap, a key, a button press, typing into a field, the app going to the background) and prints what the screen
// shows: each panel or dialog as it opens and closes, a panel's texts on "show", the player's state on "state".
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace Host
{
    public static class Play
    {
        public const string Help = "commands: tap [x y] | wait SECONDS | click COMPONENT [WHICH] METHOD [INT] | key NAME | "
            + "type COMPONENT [WHICH] FIELD TEXT | show COMPONENT [WHICH] | state | pause on|off | quit";

        static readonly Dictionary<GameObject, string> s_shown = new Dictionary<GameObject, string>();   // open panels, named
        static DDScene s_scene;   // the scene last seen: a new one (a load or a reload) starts the printing afresh

        // Loads LoadingScene and runs frames until MainScene has started (or 5 seconds pass: an update dialog).
        public static void Launch()
        {
            s_shown.Clear();
            s_scene = null;
            EngineHost.LoadScene("LoadingScene");
            for (int i = 0; i < 5 / EngineHost.FrameDelta && Application.loadedLevelName != "MainScene"; i++) Frame();
            Frame();
            Frame();
        }

        public static void Frame()
        {
            EngineHost.RunFrame();
            Watch();
        }

        // Runs one command; false when the player quits.
        public static bool Run(string line)
        {
            string[] a = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (a.Length == 0) return true;
            try
            {
                switch (a[0])
                {
                    case "tap":
                        var point = a.Length > 2 ? new Vector3(float.Parse(a[1]), float.Parse(a[2]), 0) : new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
                        EngineHost.SetMouseButton(0, true, point);
                        Frame();
                        EngineHost.SetMouseButton(0, false, point);
                        break;
                    case "wait":
                        for (int i = (int)Math.Ceiling(float.Parse(a[1]) / EngineHost.FrameDelta - 1e-4); i > 1; i--) Frame();
                        break;
                    case "click": Click(a); break;
                    case "key": EngineHost.PressKey(Enum.Parse<KeyCode>(a[1], true)); break;
                    case "type": TypeInto(a); break;
                    case "show":
                        Component c = Find(a[1], a.Length > 2 ? int.Parse(a[2]) : 0);
                        if (c == null) Console.WriteLine($"no {a[1]} in the scene");
                        else Show(c.gameObject, "");
                        return true;
                    case "state": State(); return true;
                    case "pause": EngineHost.SendApplicationPause(a[1] == "on"); break;
                    case "quit":
                        Application.Quit();
                        return false;
                    default:
                        Console.WriteLine(Help);
                        return true;
                }
            }
            catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
            {
                Console.WriteLine($"{e.Message} {Help}");
                return true;
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e is TargetInvocationException t ? t.InnerException : e);
            }
            Frame();
            return true;
        }

        // The component of that type (a class name) on the WHICH-th scene object that has one, hidden ones too.
        static Component Find(string type, int which)
        {
            Type t = typeof(DDScene).Assembly.GetType(type) ?? typeof(Text).Assembly.GetType("UnityEngine." + type) ?? typeof(Text).Assembly.GetType("UnityEngine.UI." + type);
            if (t == null || !typeof(Component).IsAssignableFrom(t)) return null;
            MethodInfo get = typeof(GameObject).GetMethod("GetComponent", Type.EmptyTypes).MakeGenericMethod(t);
            return EngineHost.SceneObjects.Select(go => get.Invoke(go, null) as Component).Where(c => c != null).ElementAtOrDefault(which);
        }

        static bool Is(Object o, string type)
        {
            for (Type t = o?.GetType(); t != null; t = t.BaseType) if (t.Name == type) return true;
            return false;
        }

        // click COMPONENT [WHICH] METHOD [INT]: presses the button wired to that handler of the WHICH-th such component.
        static void Click(string[] a)
        {
            int k = 2, which = 0;
            if (int.TryParse(a[k], out int w)) { which = w; k++; }
            string method = a[k];
            int? arg = a.Length > k + 1 ? int.Parse(a[k + 1]) : (int?)null;
            var targets = new List<Object>();
            Button found = null;
            foreach (GameObject go in EngineHost.SceneObjects)
                if (go.GetComponent<Button>() is Button b && b != null)
                    foreach (var (target, m, x) in EngineHost.Listeners(b.onClick).Select(Wiring.Resolve))
                    {
                        if (!Is(target, a[1]) || m != method || (arg != null && x != arg)) continue;
                        if (!targets.Contains(target)) targets.Add(target);
                        if (targets.IndexOf(target) == which && found == null) found = b;
                    }
            if (found == null) Console.WriteLine($"no button is wired to {a[1]}.{method}" + (which > 0 ? $" #{which}" : ""));
            else if (!found.gameObject.activeInHierarchy) Console.WriteLine($"{found.name} is not on the screen");
            else if (!found.interactable) Console.WriteLine($"{found.name} is off");
            else Handle(found.onClick.Invoke);
        }

        // A handler's exception is logged and play goes on, as Unity does with UI events.
        static void Handle(Action handler)
        {
            try { handler(); }
            catch (Exception e) { Console.Error.WriteLine(e is TargetInvocationException t ? t.InnerException : e); }
        }

        // type COMPONENT [WHICH] FIELD TEXT: the text goes into the input field, then its value-changed handlers run.
        static void TypeInto(string[] a)
        {
            int k = 2, which = 0;
            if (int.TryParse(a[k], out int w)) { which = w; k++; }
            Component c = Find(a[1], which);
            string field = a[k].StartsWith("m_") ? a[k] : "m_" + a[k];
            if (!(c != null && Wiring.Get(c, field) is InputField input)) { Console.WriteLine($"no input field {field} on {a[1]}"); return; }
            input.text = string.Join(" ", a.Skip(k + 1));
            if (input.GetComponent<HostCall>() is HostCall changed && changed != null) Handle(changed.Press);
        }

        // Prints a panel when it opens or closes (dialogs, popups, the lock and the shutter, the delivery offer).
        static void Watch()
        {
            if (!ReferenceEquals(DDScene.CurrentScene, s_scene))
            {
                s_scene = DDScene.CurrentScene;
                s_shown.Clear();
                Console.WriteLine($"== {Application.loadedLevelName} ==");
                return; // the new scene's panels show from its first frame, once they have started
            }
            var live = new HashSet<GameObject>();
            foreach (GameObject go in EngineHost.SceneObjects)
            {
                DDPanel panel = go.GetComponent<DDPanel>();
                if (panel == null && go.name != "DeliveryDialog" || !go.activeInHierarchy) continue;
                live.Add(go);
                if (s_shown.ContainsKey(go)) continue;
                s_shown[go] = panel != null ? panel.GetType().Name : go.name;
                Console.WriteLine($"-- {s_shown[go]} opened");
                Show(go, "   ");
            }
            foreach (GameObject gone in s_shown.Keys.Where(g => !live.Contains(g)).ToList())
            {
                Console.WriteLine($"-- {s_shown[gone]} closed");
                s_shown.Remove(gone);
            }
        }

        // The texts, sprites, buttons and fields under an object, one line an object; a part with its own game
        // component (a scroll row, an attendance day, a gauge) on one line, numbered for "click COMPONENT WHICH".
        public static void Show(GameObject go, string indent, bool top = true)
        {
            if (!go.activeSelf)
            {
                Console.WriteLine($"{indent}{go.name} (hidden)");
                return;
            }
            MonoBehaviour part = top ? null : go.GetComponent<MonoBehaviour>();
            if (part != null && part.GetType().Assembly == typeof(DDScene).Assembly)
            {
                int n = go.transform.parent.Cast<Transform>().TakeWhile(t => t != go.transform).Count(t => t.GetComponent<MonoBehaviour>()?.GetType() == part.GetType());
                Console.WriteLine($"{indent}{part.GetType().Name} #{n}: {string.Join(" | ", Flatten(go))}");
                return;
            }
            List<string> parts = Describe(go, false);
            if (parts.Count > 0 || go.transform.childCount == 0 && !top) Console.WriteLine($"{indent}{go.name}{(parts.Count > 0 ? ": " : "")}{string.Join(" ", parts)}");
            string inner = parts.Count > 0 ? indent + "  " : indent;
            var buttons = new List<string>();   // plain buttons side by side go on one line
            foreach (Transform child in go.transform)
            {
                List<string> only = child.childCount == 0 && child.gameObject.activeSelf ? Describe(child.gameObject, false) : null;
                if (only != null && only.Count == 1 && only[0].StartsWith("<button")) { buttons.Add(child.name + " " + only[0]); continue; }
                if (buttons.Count > 0) Console.WriteLine(inner + string.Join(" | ", buttons));
                buttons.Clear();
                Show(child.gameObject, inner, false);
            }
            if (buttons.Count > 0) Console.WriteLine(inner + string.Join(" | ", buttons));
        }

        static IEnumerable<string> Flatten(GameObject go) =>
            !go.activeSelf ? Enumerable.Empty<string>()
                : Describe(go, true).Concat(go.transform.Cast<Transform>().SelectMany(child => Flatten(child.gameObject)));

        static List<string> Describe(GameObject go, bool flat)
        {
            var parts = new List<string>();
            if (go.GetComponent<Text>() is Text t && t != null && (!flat || t.enabled && t.text.Length > 0)) parts.Add(t.enabled ? $"\"{t.text}\"" : "(text off)");
            if (go.GetComponent<TextMesh>() is TextMesh m && m != null) parts.Add($"\"{m.text}\"");
            if (go.GetComponent<InputField>() is InputField i && i != null) parts.Add($"<input \"{i.text}\">");
            if (go.GetComponent<Image>() is Image img && img != null && (img.sprite != null || !img.enabled) && !flat)
                parts.Add(img.enabled ? $"[{img.sprite.name}]" : "(image off)");
            if (go.GetComponent<Toggle>() is Toggle tg && tg != null) parts.Add(tg.isOn ? "<toggle on>" : "<toggle off>");
            if (go.GetComponent<Button>() is Button b && b != null) parts.Add($"<{(flat ? go.name : "button")}{(b.interactable ? "" : " off")}>");
            return parts;
        }

        static void State()
        {
            Console.WriteLine($"money {DDUtil.GetKoreanAmountString(DDPlayerData.TotalMoney)} ({DDPlayerData.TotalMoney}), gems {DDPlayerData.Gem}, super gems {DDPlayerData.SuperGem}");
            Console.WriteLine($"hero \"{DDPlayerData.Nickname}\" level {DDPlayerData.CurrentHeroLevel} grade {DDPlayerData.HeroGrade}, gear {DDPlayerData.CurrentGearLevel}, "
                + $"costume {DDPlayerData.CurrentCostume} (up to {DDPlayerData.CurrentCostumeLevel}), pet {DDPlayerData.CurrentPetLevel}, "
                + $"media {DDPlayerData.CurrentMediaLevel}, cyber cafe {DDPlayerData.CurrentCyberCafeLevel}");
            Console.WriteLine("supporter levels " + string.Join(" ", Enumerable.Range(0, 7).Select(i => DDPlayerData.GetSupporterLevel((SupporterTypes)i)))
                + ", companies " + DDPlayerData.CompanyBoughtList.Count(x => x));
            if (DDMainScene.Instance == null) return;
            Console.WriteLine($"earning per tap {DDMainScene.Instance.EarningPerTap}, per second {DDMainScene.Instance.EarningPerSec}, "
                + "boosters " + string.Join(" ", DDMainScene.Instance.RemainBoosterTimeList.Select(s => Math.Ceiling(s))));
            Camera cam = Camera.main;
            float k = 2f * cam.orthographicSize / Screen.height;
            foreach (DDThing item in DDItemPool.Instance.ThingList.Where(i => i.gameObject.activeSelf))
            {
                Vector3 p = item.transform.position - cam.transform.position;
                Console.WriteLine($"item {((DDItem)item).ItemCode} at tap {Math.Round(Screen.width / 2f + p.x / k)} {Math.Round(Screen.height / 2f + p.y / k)}");
            }
        }
    }
}
