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
        public const string Help = "commands: tap [x y [TIMES]] | wait SECONDS | click COMPONENT [WHICH] METHOD [INT] | key NAME | "
            + "type COMPONENT [WHICH] FIELD TEXT | show COMPONENT [WHICH] | state | pause on|off | quit | spawn POOL CODE [x y [ANGLE]] | "
            + "place PART [x y] | call COMPONENT [WHICH] MEMBER [ARGS] | trigger COMPONENT [WHICH] COMPONENT [WHICH] | drag COMPONENT [WHICH] DX SECONDS";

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
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) return true;
            try
            {
                switch (words[0])
                {
                    case "tap":
                        var point = words.Length > 2 ? new Vector3(float.Parse(words[1]), float.Parse(words[2]), 0) : new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
                        for (int i = words.Length > 3 ? int.Parse(words[3]) : 1; i > 1; i--)   // an auto-clicker's taps: one a frame
                        {
                            EngineHost.SetMouseButton(0, true, point);
                            EngineHost.SetMouseButton(0, false, point);
                            Frame();
                        }
                        EngineHost.SetMouseButton(0, true, point);
                        Frame();
                        EngineHost.SetMouseButton(0, false, point);
                        break;
                    case "wait":
                        for (int i = (int)Math.Ceiling(float.Parse(words[1]) / EngineHost.FrameDelta - 1e-4); i > 1; i--) Frame();
                        break;
                    case "click": Click(words); break;
                    case "key": EngineHost.PressKey(Enum.Parse<KeyCode>(words[1], true)); break;
                    case "type": TypeInto(words); break;
                    case "spawn": Spawn(words); break;
                    case "place": PlacePart(words); break;
                    case "call": CallPart(words); return true;
                    case "trigger": Trigger(words); break;
                    case "drag": Drag(words); break;
                    case "show":
                        Component c = Find(words[1], words.Length > 2 ? int.Parse(words[2]) : 0);
                        if (c == null) Console.WriteLine($"no {words[1]} in the scene");
                        else Show(c.gameObject, "");
                        return true;
                    case "state": State(); return true;
                    case "pause": EngineHost.SendApplicationPause(words[1] == "on"); break;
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

        // COMPONENT [WHICH] from words[k] (or a scene object's name, as "Floor"): that part; k moves past it.
        static Component Part(string[] words, ref int k, bool which = true)
        {
            string name = words[k++];
            int w = 0;
            if (which && k < words.Length && int.TryParse(words[k], out w)) k++;
            return Find(name, w) ?? EngineHost.SceneObjects.FirstOrDefault(go => go.name == name)?.transform ?? throw new ArgumentException($"no {name} in the scene");
        }

        // spawn POOL CODE [x y [ANGLE]]: what the stage code does with a pool (effect, item, actor, warhead, porter): the thing
        // of that code (an inactive one again, else a new clone of its prefab) placed at world (x, y) turned ANGLE degrees,
        // reset (a warhead to leave at the stage's edge) and taken off. An actor is of the enemy camp, a warhead the player's.
        static void Spawn(string[] words)
        {
            float At(int i) => words.Length > i ? float.Parse(words[i]) : 0f;
            DDThing thing = words[1] switch
            {
                "effect" => DDEffectPool.Instance.GetEffect(Enum.Parse<EffectCodes>(words[2])),
                "item" => DDItemPool.Instance.GetItem(Enum.Parse<ItemCodes>(words[2])),
                "actor" => DDActorPool.Instance.GetActor(Enum.Parse<ActorCodes>(words[2]), CampTypes.EnemyCamp),
                "warhead" => DDWarheadPool.Instance.GetWarhead(Enum.Parse<CostumeTypes>(words[2]), CampTypes.PlayerCamp),
                "porter" => DDItemPorterPool.Instance.GetPorter(Enum.Parse<ItemPorterCodes>(words[2])),
                _ => throw new ArgumentException($"no pool {words[1]}"),
            };
            thing.Place(new Vector3(At(3), At(4), 0), Quaternion.Euler(0, 0, At(5)));
            if (thing is DDWarhead warhead) warhead.Reset(true, 0, false); else thing.Reset();
            thing.TakeOff();
            Console.WriteLine($"{Named(thing)}: {Say(thing)}");
        }

        // place PART [x y]: puts a kit part that no scene of the game holds (a gacha machine, a minimap, a bomb, a floor...:
        // the prefabs under Prefabs/Kit) in the scene at world (x, y), named as a scene file names it.
        static void PlacePart(string[] words)
        {
            Object prefab = Resources.Load("Prefabs/Kit/" + words[1]) ?? throw new ArgumentException($"no kit part {words[1]}");
            var go = (GameObject)Object.Instantiate(prefab);
            go.name = words[1];
            go.transform.position = new Vector3(words.Length > 3 ? float.Parse(words[2]) : 0, words.Length > 3 ? float.Parse(words[3]) : 0, 0);
            Console.WriteLine($"{words[1]} placed");
        }

        // call COMPONENT [WHICH] MEMBER [ARGS]: what a part's caller does, between two frames: the public method of that name
        // taking as many arguments (numbers, true/false, enum names, a list of enum names, a point as x,y, a part as
        // TYPE#WHICH), a property set to the argument, or without one a field's or property's value. Prints what it gives back.
        static void CallPart(string[] words)
        {
            int k = 1;
            Component c = Part(words, ref k);
            string name = words[k];
            string[] args = words.Skip(k + 1).ToArray();
            Type t = c.GetType();
            foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public).Where(m => m.Name == name && !m.IsGenericMethodDefinition))
            {
                ParameterInfo[] ps = m.GetParameters();
                bool list = ps.Length > 0 && ps[^1].ParameterType.IsGenericType;
                if (args.Length < ps.Count(p => !p.IsOptional) || args.Length > ps.Length && !list) continue;
                object result = m.Invoke(c, ps.Select((p, i) => i >= args.Length ? p.DefaultValue : Arg(p.ParameterType, i == ps.Length - 1 ? args.Skip(i).ToArray() : new[] { args[i] })).ToArray());
                if (m.ReturnType != typeof(void)) Console.WriteLine(Say(result));
                return;
            }
            PropertyInfo prop = t.GetProperty(name);
            if (prop != null && prop.CanWrite && args.Length == 1) prop.SetValue(c, Arg(prop.PropertyType, args));
            else if (prop != null || Wiring.Get(c, name) != null) Console.WriteLine(Say(prop != null && prop.CanRead ? prop.GetValue(c) : Wiring.Get(c, name)));
            else throw new ArgumentException($"no {name} on {t.Name}");
        }

        static object Arg(Type type, string[] values)
        {
            if (type.IsGenericType)
            {
                var list = (System.Collections.IList)Activator.CreateInstance(type);
                foreach (string v in values) list.Add(Arg(type.GetGenericArguments()[0], new[] { v }));
                return list;
            }
            string value = values[0];
            if (type.IsEnum) return Enum.Parse(type, value);
            float[] xyz = type == typeof(Vector3) ? value.Split(',').Select(float.Parse).Append(0f).ToArray() : null;
            if (xyz != null) return new Vector3(xyz[0], xyz[1], xyz[2]);
            if (typeof(Component).IsAssignableFrom(type))
            {
                string[] n = (value + "#0").Split('#');
                return Find(n[0], int.Parse(n[1]));
            }
            return Convert.ChangeType(value, type);
        }

        // A part as "call" names it (TYPE#WHICH) with its place, or a value.
        static string Named(Component c)
        {
            int n = 0;
            while (Find(c.GetType().Name, n) is Component other && other != c) n++;
            return $"{c.GetType().Name}#{n}";
        }

        static string Say(object value)
        {
            GameObject go = (value as Component)?.gameObject ?? value as GameObject;
            if (go != null)
            {
                Vector3 p = go.transform.position;
                Color? tint = go.GetComponent<SpriteRenderer>()?.color;
                return $"{go.name} at ({p.x:0.##}, {p.y:0.##}{(p.z == 0 ? "" : $", {p.z:0.##}")}) angle {go.transform.rotation.eulerAngles.z:0.#}"
                    + (tint == null || tint.Value.Equals(Color.white) ? "" : $" tint {tint}")
                    + (go.transform.localScale.Equals(Vector3.one) ? "" : $" scale {go.transform.localScale.x:0.##}") + (go.activeInHierarchy ? "" : " (hidden)");
            }
            if (value is System.Collections.IEnumerable list && !(value is string)) return string.Join(", ", list.Cast<object>().Select(Say));
            return value is float f ? f.ToString("0.###") : value?.ToString() ?? "null";
        }

        // trigger A [WHICH] B [WHICH]: the physics engine's contact of their colliders: each gets OnTriggerEnter with the
        // other's collider.
        static void Trigger(string[] words)
        {
            int k = 1;
            Component x = Part(words, ref k), y = Part(words, ref k);
            Collider cx = x.GetComponentInChildren<Collider>(), cy = y.GetComponentInChildren<Collider>();
            if (cx == null || cy == null) throw new ArgumentException($"no collider on {(cx == null ? x : y).name}");
            x.gameObject.SendMessage("OnTriggerEnter", cy, SendMessageOptions.DontRequireReceiver);
            y.gameObject.SendMessage("OnTriggerEnter", cx, SendMessageOptions.DontRequireReceiver);
        }

        // drag COMPONENT [WHICH] DX SECONDS: a finger drags that scroll view DX canvas units across it over SECONDS: the event
        // system's begin-drag, a drag each frame as the scroll view moves its content, the end-drag.
        static void Drag(string[] words)
        {
            int k = 1;
            Component c = Part(words, ref k, words.Length > 4);
            float dx = float.Parse(words[k]);
            int frames = Math.Max(1, (int)Math.Round(float.Parse(words[k + 1]) / EngineHost.FrameDelta));
            var data = new UnityEngine.EventSystems.PointerEventData();
            RectTransform content = c.GetComponent<ScrollRect>().content;
            (c as UnityEngine.EventSystems.IBeginDragHandler)?.OnBeginDrag(data);
            for (int i = 0; i < frames; i++)
            {
                content.localPosition += new Vector3(dx / frames, 0, 0);
                (c as UnityEngine.EventSystems.IDragHandler)?.OnDrag(data);
                Frame();
            }
            (c as UnityEngine.EventSystems.IEndDragHandler)?.OnEndDrag(data);
        }

        static bool Is(Object o, string type)
        {
            for (Type t = o?.GetType(); t != null; t = t.BaseType) if (t.Name == type) return true;
            return false;
        }

        // click COMPONENT [WHICH] METHOD [INT]: presses the button wired to that handler of the WHICH-th such component (or
        // the button of that name that the component wired to itself, as the scroll snap's NextButton).
        static void Click(string[] words)
        {
            int k = 2, which = 0;
            if (int.TryParse(words[k], out int w)) { which = w; k++; }
            string method = words[k];
            int? arg = words.Length > k + 1 ? int.Parse(words[k + 1]) : (int?)null;
            var targets = new List<Object>();
            Button found = null;
            foreach (GameObject go in EngineHost.SceneObjects)
                if (go.GetComponent<Button>() is Button b && b != null)
                    foreach (var (target, m, listenerArg) in EngineHost.Listeners(b.onClick).Select(Wiring.Resolve))
                    {
                        if (!Is(target, words[1]) || m != method && b.name != method || (arg != null && listenerArg != arg)) continue;
                        if (!targets.Contains(target)) targets.Add(target);
                        if (targets.IndexOf(target) == which && found == null) found = b;
                    }
            if (found == null) Console.WriteLine($"no button is wired to {words[1]}.{method}" + (which > 0 ? $" #{which}" : ""));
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
        static void TypeInto(string[] words)
        {
            int k = 2, which = 0;
            if (int.TryParse(words[k], out int w)) { which = w; k++; }
            Component c = Find(words[1], which);
            string field = words[k].StartsWith("m_") ? words[k] : "m_" + words[k];
            if (!(c != null && Wiring.Get(c, field) is InputField input)) { Console.WriteLine($"no input field {field} on {words[1]}"); return; }
            input.text = string.Join(" ", words.Skip(k + 1));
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
            Console.WriteLine("supporter levels " + string.Join(" ", Enumerable.Range(0, (int)SupporterTypes.Count).Select(i => DDPlayerData.GetSupporterLevel((SupporterTypes)i)))
                + ", companies " + DDPlayerData.CompanyBoughtList.Count(x => x));
            AudioSource music = (AudioSource)Wiring.Get(DDSoundManager.Instance, "m_bgmAudioSource"), fx = (AudioSource)Wiring.Get(DDSoundManager.Instance, "m_fxAudioSource");
            Console.WriteLine($"music {(music.isPlaying ? "playing" : "paused")} volume {music.volume}, effects volume {fx.volume}, time scale {Time.timeScale}");
            if (DDMainScene.Instance == null) return;
            Console.WriteLine($"earning per tap {DDMainScene.Instance.EarningPerTap}, per second {DDMainScene.Instance.EarningPerSec}, "
                + "boosters " + string.Join(" ", DDMainScene.Instance.RemainBoosterTimeList.Select(s => Math.Ceiling(s))));
            Console.WriteLine("hero clip " + ((tk2dSpriteAnimator)Wiring.Get(DDHero.Instance, "m_bodySprite")).CurrentClip?.name);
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
