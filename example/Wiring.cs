// The host's scene-file stand-in: sets serialized fields as a scene or prefab file would. Fill gives every field
// the game reads a blank placeholder (a child object with its Text, Image, Button..., a Sprite, an AudioClip, a tk2d
// animator with the clip library), Unity's empty defaults ("" strings, empty arrays, new serializable objects) and
// arrays as long as the code indexes them; Wire presses the right handler with each button, as the Inspector does.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Object = UnityEngine.Object;

#pragma warning disable SYSLIB0050 // Unity's serialization rules read the [Serializable]/[NonSerialized] flags

namespace Host
{
    // A persistent call with an argument, as the Inspector stores one on a button (an int, or the toggle's new value),
    // or on an input field's value-changed event (the host's "type" command runs those on the field's object).
    public class HostCall : MonoBehaviour
    {
        public Component target;
        public string method;
        public int arg;
        public bool hasArg;
        public Toggle toggle;

        public void Press()
        {
            if (toggle != null) toggle.isOn = !toggle.isOn;
            target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public)
                .Invoke(target, hasArg ? new object[] { arg } : null);
        }
    }

    public static class Wiring
    {
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        // The lengths the code indexes, by "DeclaringType.field".
        public static readonly Dictionary<string, int> Lengths = new Dictionary<string, int>
        {
            ["DDIconManager.IconGradeList"] = 6, ["DDIconManager.IconSupporterList"] = (int)SupporterTypes.Count,
            ["DDIconManager.IconGearList"] = (int)GearTypes.Count,
            ["DDIconManager.IconCostumeList"] = (int)CostumeTypes.Count,
            ["DDIconManager.IconPetList"] = (int)PetTypes.Count,
            ["DDIconManager.IconMediaList"] = (int)MediaTypes.Count,
            ["DDIconManager.IconCyberCafeList"] = (int)CyberCafeTypes.Count,
            ["DDIconManager.IconLeagueList"] = (int)LeagueTypes.Count,
            ["DDIconManager.IconCompanyList"] = (int)CompanyTypes.Count,
            ["DDIconManager.IconBoosterList"] = (int)BoosterTypes.Count,
            ["DDIconManager.IconGoodsList"] = (int)GoodsTypes.Count,
            ["DDGoodsManager.m_goodsSpriteList"] = (int)GoodsTypes.Count,
            ["DDValueDialogPanel.m_currencySpriteList"] = 3, ["DDValueDialogPanel.m_rewardParticleList"] = 1,
            ["DDAttendanceItem.m_rewardIconSpriteList"] = 3, ["DDCyberCafeGetPanel.m_trophyList"] = (int)CyberCafeTypes.Count,
            ["DDAchievementItem.m_medalIconList"] = 5, ["DDSimpleRewardScrollItem.m_medalIconList"] = 2,
            ["DDQuitPanel.m_otherAppScreenshotList"] = 2, ["DDQuitPanel.m_otherAppNameTextList"] = 2,
            ["DDSlideShutterPanel.m_shutterList"] = 2, ["DDStageArea.m_enemySpawnPointList"] = 3,
            ["DDGachaItem.m_itemImageList"] = (int)GachaItemTypes.Count, ["DDFadePanel.m_fadeImageList"] = 1, ["DDBubbleShutterPanel.m_bubbleList"] = 3,
        };

        // Buttons whose handler does not follow the m_xButton / OnXButtonClicked naming.
        static readonly Dictionary<string, string> ButtonOf = new Dictionary<string, string>
        {
            ["DDCouponPanel.OnRequestButtonClicked"] = "m_okButton",
            ["DDDeliveryManager.OnRewardGemAfterAdsButtonClicked"] = "m_specialGemReceiveButton",
            ["DDDeliveryManager.OnRewardSuperGemAfterAdsButtonClicked"] = "m_specialSuperGemReceiveButton",
        };

        public static tk2dSpriteAnimation Clips;   // the shared library of blank clips

        static IEnumerable<FieldInfo> Serialized(Type type)
        {
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(Fields))
                    if (!f.IsInitOnly && (f.Attributes & FieldAttributes.NotSerialized) == 0 && (f.IsPublic || f.IsDefined(typeof(SerializeField))))
                        yield return f;
        }

        static FieldInfo Find(Type type, string name) => Serialized(type).Concat(AllFields(type)).FirstOrDefault(f => f.Name == name);

        static IEnumerable<FieldInfo> AllFields(Type type)
        {
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(Fields)) yield return f;
        }

        public static object Get(object target, string field) => Find(target.GetType(), field)?.GetValue(target);

        public static T Set<T>(T target, string field, object value)
        {
            FieldInfo f = Find(target.GetType(), field) ?? throw new MissingFieldException(target.GetType().Name, field);
            f.SetValue(target, value);
            return target;
        }

        public static GameObject Child(Component parent, string name) => Child(parent.transform, name);

        public static GameObject Child(Transform parent, string name)
        {
            var go = new GameObject(name, typeof(RectTransform));
            if (parent != null) go.transform.SetParent(parent, false);
            return go;
        }

        // An object with a component of the given engine or plug-in type.
        public static Component Make(Type type, Transform parent, string name)
        {
            GameObject go = Child(parent, name);
            if (type == typeof(Transform) || type == typeof(RectTransform)) return go.transform;
            Type concrete = type == typeof(Collider2D) ? typeof(BoxCollider2D) : type;
            if (concrete == typeof(tk2dSpriteAnimator)) go.AddComponent<tk2dSprite>();
            var c = (Component)typeof(GameObject).GetMethod("AddComponent", Type.EmptyTypes).MakeGenericMethod(concrete).Invoke(go, null);
            if (c is tk2dSpriteAnimator animator) animator.Library = Clips;
            return c;
        }

        static object Placeholder(Type type, string name, Transform parent)
        {
            if (type == typeof(Sprite)) return new Sprite { name = name };
            if (type == typeof(AudioClip)) return new AudioClip { name = name };
            if (type == typeof(GameObject)) return Child(parent, name);
            if (typeof(Component).IsAssignableFrom(type) && !type.IsAbstract && type.Assembly != typeof(DDScene).Assembly)
                return Make(type, parent, name);
            return null;
        }

        // Every serialized field still unset gets its placeholder or Unity's empty default; children go under `under`.
        public static T Fill<T>(T c, Transform under = null) where T : Component
        {
            under = under ?? c.transform;
            foreach (FieldInfo f in Serialized(c.GetType()))
            {
                object value = f.GetValue(c);
                string name = f.Name.StartsWith("m_") ? f.Name.Substring(2) : f.Name;
                Type t = f.FieldType;
                if (t == typeof(string) && value == null) f.SetValue(c, "");
                else if (t.IsArray && (value == null || ((Array)value).Length == 0))
                {
                    Lengths.TryGetValue(f.DeclaringType.Name + "." + f.Name, out int n);
                    var array = Array.CreateInstance(t.GetElementType(), n);
                    for (int i = 0; i < n; i++) array.SetValue(Placeholder(t.GetElementType(), name + i, under), i);
                    f.SetValue(c, array);
                }
                else if (value is Object o ? o == null : value == null)
                {
                    if (typeof(Object).IsAssignableFrom(t)) f.SetValue(c, Placeholder(t, name, under));
                    else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) || t.IsClass && (t.Attributes & TypeAttributes.Serializable) != 0
                        && !typeof(Delegate).IsAssignableFrom(t) && !(t.Namespace ?? "").StartsWith("System")) f.SetValue(c, Activator.CreateInstance(t, true));
                }
            }
            return c;
        }

        // Each OnXButtonClicked handler gets a press: on the m_xButton field's object (a Button, or a Toggle that flips
        // first, or an Image or object that gets a Button), else on a new XButton child. `close` adds the popup's close.
        public static T Wire<T>(T c, bool close = true, Transform under = null) where T : Component
        {
            foreach (MethodInfo m in c.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public))
            {
                if (!m.Name.StartsWith("On") || !m.Name.EndsWith("ButtonClicked") || m.GetParameters().Length > 0) continue;
                string button = m.Name.Substring(2, m.Name.Length - 9);
                if (!ButtonOf.TryGetValue(c.GetType().Name + "." + m.Name, out string field))
                    field = "m_" + char.ToLower(button[0]) + button.Substring(1);
                FieldInfo f = Find(c.GetType(), field);
                if (f == null && m.Name == "OnCloseButtonClicked" && !close) continue;
                GameObject go = (f?.GetValue(c) as Component)?.gameObject ?? f?.GetValue(c) as GameObject
                    ?? FindChild(c.transform, button) ?? Child(under ?? c.transform, button);
                Press(go, c, m.Name, null, go.GetComponent<Toggle>());
            }
            return c;
        }

        // Makes go a button that calls target.method (with an int argument when arg is given).
        public static Button Press(GameObject go, Component target, string method, int? arg = null, Toggle toggle = null)
        {
            Button b = go.GetComponent<Button>() ?? go.AddComponent<Button>();
            if (EngineHost.Listeners(b.onClick).Select(Resolve).Any(l => l.target == target && l.method == method && l.arg == arg)) return b;
            if (arg == null && toggle == null)
                b.onClick.AddListener((UnityAction)Delegate.CreateDelegate(typeof(UnityAction), target, method));
            else
                b.onClick.AddListener(Call(go, target, method, arg, toggle).Press);
            return b;
        }

        static GameObject FindChild(Transform parent, string name)
        {
            foreach (Transform child in parent)
                if ((child.name == name ? child.gameObject : FindChild(child, name)) is GameObject found) return found;
            return null;
        }

        public static HostCall Call(GameObject go, Component target, string method, int? arg = null, Toggle toggle = null)
        {
            HostCall call = go.AddComponent<HostCall>();
            call.target = target; call.method = method; call.arg = arg ?? 0; call.hasArg = arg != null; call.toggle = toggle;
            return call;
        }

        // The (component, handler, argument) a button listener stands for.
        public static (Object target, string method, int? arg) Resolve(Delegate d) =>
            d.Target is HostCall h ? (h.target, h.method, h.hasArg ? h.arg : (int?)null) : (d.Target as Object, d.Method.Name, null);
    }
}
