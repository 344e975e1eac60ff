// The host's scenes: Unity's part for this game. Setup registers the prefab assets (dialogs, scroll rows, effects,
// items, text signs, actors, warheads, item porters, the kit's parts) and the builders of the two scenes the code
// loads, LoadingScene and MainScene, which create the objects with the game's components and wire their fields as the
// scene files would.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using static Host.Wiring;

namespace Host
{
    /// <summary>
    /// Setup must run before anything loads a scene: it makes every prefab the pools, dialogs and
    /// kit need, then registers the scene builders by name, so a later load of LoadingScene or
    /// MainScene finds all of them ready.
    /// </summary>
    public static class GameHost
    {
        /// <summary>
        /// Kept without a trailing slash, so the builder's ServerUrl + "/save" has a single slash
        /// whether or not the given url ended in one.
        /// </summary>
        public static string ServerUrl;
        /// <summary>
        /// One effect prefab per code. It is filled before the items, warheads and kit parts are
        /// built, because Item, Warhead and the scene builders look effects up here; a code with no
        /// entry throws KeyNotFoundException.
        /// </summary>
        static readonly Dictionary<EffectCodes, DDEffect> s_effects = new Dictionary<EffectCodes, DDEffect>();
        /// <summary>
        /// The two dialog prefabs that SceneUI hands to DDDialogManager in both scenes.
        /// </summary>
        static GameObject s_dialog, s_valueDialog;
        /// <summary>
        /// One row prefab per scroll item type, so Row&lt;T&gt; makes each row prefab once however
        /// many panels ask for it.
        /// </summary>
        static readonly Dictionary<Type, GameObject> s_rows = new Dictionary<Type, GameObject>();

        // Registers everything with the engine stand-in; the game's server is at serverUrl.
        public static void Setup(string serverUrl)
        {
            // A url ending in '/' loses it here.
            ServerUrl = serverUrl.TrimEnd('/');
            // A fresh clip library is built on each Setup.
            Clips = BuildClips();
            // Both caches are emptied so a second Setup builds new prefabs instead of handing out
            // ones from the earlier registration.
            s_effects.Clear();
            s_rows.Clear();
            // Every code but None gets a prefab at Prefabs/Effects/<code>, and its animation name
            // is the code's name, the same name BuildClips gives the code's clip.
            foreach (EffectCodes code in Enum.GetValues<EffectCodes>().Where(c => c != EffectCodes.None))
                s_effects[code] = Prefab<DDSpriteEffect>("Prefabs/Effects/" + code, e => { Set(e, "m_effectCode", code); e.m_animationName = code.ToString(); });

            // Items the code spawns; the ones that credit themselves on landing take no touch.
            Prefab<DDLootBox>("Prefabs/Items/LootBox", i => Item(i, ItemCodes.LootBox, EffectCodes.ItemGetBlue).gameObject.AddComponent<Rigidbody2D>());
            // Gem uses the red pickup effect; Money and LootBox use the blue one.
            Prefab<DDFadeItem>("Prefabs/Items/Gem", i => Item(i, ItemCodes.Gem, EffectCodes.ItemGetRed));
            Prefab<DDItemMoney>("Prefabs/Items/Money", i => Item(i, ItemCodes.Money, EffectCodes.ItemGetBlue));
            // The balloon bursts with its own yellow effect and has m_moveSpeed 1.
            Prefab<DDBalloon>("Prefabs/Items/BalloonYellow", i => Set(Item(i, ItemCodes.BalloonYellow, EffectCodes.BalloonBurstYellow), "m_moveSpeed", 1f));
            // Only these two sign types get prefabs. Each TextMesh is added in setup, after the
            // sign's fields are set and before Fill and Wire run on it.
            foreach (TextSignTypes sign in new[] { TextSignTypes.EarningText, TextSignTypes.BalloonFailedText })
                Prefab<DDTextSign>("Prefabs/TextSigns/" + sign, s => Set(Set(Set(Set(Set(s, "m_textSignType", sign), "m_moveByVect", new Vector2(0, 0.5f)), "m_moveTime", 1f),
                    "m_scaleTime", 0.2f), "m_fadeTime", 1f).gameObject.AddComponent<TextMesh>());
            // Actors and warheads touch through their (trigger) colliders; the damage text rises above an enemy's head.
            foreach (ActorCodes actor in new[] { ActorCodes.Ninja, ActorCodes.Puppet })
                Prefab<DDEnemy>("Prefabs/Actors/" + actor, a => Points(Set(a, "m_actorCode", actor).gameObject.AddComponent<Collider>().GetComponent<DDEnemy>(),
                    ("m_minDamageTextPointTransform", -0.3f, 1f), ("m_maxDamageTextPointTransform", 0.3f, 1.4f)));
            // One warhead prefab per costume, named after the costume, the same name as the
            // costume's clip in BuildClips.
            foreach (CostumeTypes costume in Enum.GetValues<CostumeTypes>().Where(c => c != CostumeTypes.Count))
                Prefab<DDWarhead>("Prefabs/Warheads/" + costume, w => Warhead(w, costume, EffectCodes.HitSpark));
            // Every porter code but None gets a prefab with a Rigidbody and a Collider.
            foreach (ItemPorterCodes porter in Enum.GetValues<ItemPorterCodes>().Where(c => c != ItemPorterCodes.None))
                Prefab<DDItemPorter>("Prefabs/ItemPorters/" + porter, p => Set(p, "m_porterCode", porter).gameObject.AddComponent<Rigidbody>().gameObject.AddComponent<Collider>());

            // The kit comes after the effects because its bomb and homing warhead read s_effects
            // through Warhead.
            Kit();

            // Dialogs are made per call and destroyed when closed; no back key on them.
            s_dialog = Prefab<DDDialogPanel>(null, d => PopUps(Set(Set(d, "m_doDestroyWhenClose", true), "m_isEscapable", false))).gameObject;
            // Built like the plain dialog: destroyed on close, not escapable, with the popup
            // tweens.
            s_valueDialog = Prefab<DDValueDialogPanel>(null, d => PopUps(Set(Set(d, "m_doDestroyWhenClose", true), "m_isEscapable", false))).gameObject;

            // The builders are registered last, since they read s_dialog, s_valueDialog, s_effects
            // and the row prefabs made above.
            EngineHost.RegisterScene("LoadingScene", BuildLoadingScene);
            EngineHost.RegisterScene("MainScene", BuildMainScene);
        }

        // One library of blank clips, named as the code plays them: the hero's costumes (idle loops, a short typing
        // clip), the tap booster, supporters, enemies, warheads (named after costumes) and the sprite effects.
        static tk2dSpriteAnimation BuildClips()
        {
            // Every clip shares 30 fps and 6 frames, so each lasts a fifth of a second.
            var clips = new List<tk2dSpriteAnimationClip>();
            // A once clip stops on its last frame; every other clip loops.
            void Clip(string name, bool once) => clips.Add(new tk2dSpriteAnimationClip { name = name, fps = 30f, frameCount = 6, wrapMode = once ? tk2dSpriteAnimationClip.WrapMode.Once : tk2dSpriteAnimationClip.WrapMode.Loop });
            foreach (CostumeTypes c in Enum.GetValues<CostumeTypes>().Where(c => c != CostumeTypes.Count))
            {
                // Each costume gets three clips. With the code prefix "Hero" and suffix "Idle", a
                // costume named X has HeroXIdle (loop), HeroXPlay (once) and X (loop, the
                // warhead's).
                Clip("Hero" + c + "Idle", false);
                Clip("Hero" + c + "Play", true);
                Clip(c.ToString(), false);
            }
            // The tap booster, the first supporter and the two enemies' idle loops.
            foreach (string name in new[] { "Booster", "Supporter00Idle", "NinjaIdle", "PuppetIdle" }) Clip(name, false);
            // One once clip per effect code, matching the animation name given to each effect
            // prefab in Setup.
            foreach (EffectCodes code in Enum.GetValues<EffectCodes>().Where(c => c != EffectCodes.None)) Clip(code.ToString(), true);
            // The library is named "Clips".
            return new tk2dSpriteAnimation { name = "Clips", clips = clips.ToArray() };
        }

        // Stage points at their world positions.
        static void Points(Component c, params (string field, float x, float y)[] points)
        {
            // Each point is a child named after the field without its "m_" prefix:
            // "m_minBalloonPointTransform" gives a child "minBalloonPointTransform".
            foreach (var (field, x, y) in points)
            {
                Transform point = Child(c, field.Substring(2)).transform;
                // World position, not local, so the point lands at (x, y) wherever its parent
                // sits.
                point.position = new Vector3(x, y, 0);
                Set(c, field, point);
            }
        }

        /// <summary>
        /// Generic so DDBomb and DDHomingWarhead come back as their own types for further setup.
        /// </summary>
        static T Warhead<T>(T warhead, CostumeTypes code, EffectCodes effect) where T : DDWarhead
        {
            warhead.gameObject.AddComponent<Collider>();
            // Set returns its target, so the calls chain: code, m_moveSpeed 5, and a one-effect
            // list for a hit.
            return Set(Set(Set(warhead, "m_warheadCode", code), "m_moveSpeed", 5f), "m_attackSuccessEffectList", new[] { s_effects[effect] });
        }

        // The kit's parts that no scene of the game holds (a stage, a gacha machine, a minimap, the stage's UI): the
        // host's "place PART" puts one in the scene as a scene file would.
        static void Kit()
        {
            // Every kit part lives under Prefabs/Kit/ by its plain name, the path Play's "place"
            // loads from.
            T Part<T>(string name, Action<T> setup = null) where T : Component => Prefab("Prefabs/Kit/" + name, setup);
            // The bomb is a warhead with the Default costume whose hit effect is the explosion.
            Part<DDBomb>("Bomb", b => Warhead(b, CostumeTypes.Default, EffectCodes.BombExplosion));
            Part<DDHomingWarhead>("HomingWarhead", h =>
            {
                // The body animator sits on its own child under the warhead.
                Component body = Make(typeof(tk2dSpriteAnimator), h.transform, "bodySprite");
                Warhead(Set(h, "m_bodySprite", body), CostumeTypes.Default, EffectCodes.HitSpark);
                // DDRotate goes on the body's object, not the warhead's, so the sprite turns while
                // the warhead's own rotation stays as placed.
                Add<DDRotate>(body.gameObject);   // its sprite spins
            });
            Part<DDTrap>("Trap", t => Set(t, "m_trapCode", TrapCodes.Trap));
            Part<DDRail>("Rail", r =>
            {
                // The rail's body renderer is given bounds of 1 by 1 by 10 around the origin, read
                // through m_rendererForLength.
                var body = (Renderer)Make(typeof(MeshRenderer), r.transform, "body");
                body.bounds = new Bounds(Vector3.zero, new Vector3(1, 1, 10));
                Set(Set(r, "m_rendererForLength", body), "m_speed", 2f);
            });
            // The obstacle has a collider, so "trigger" can touch it.
            Part<DDObstacle>("Obstacle", o => o.gameObject.AddComponent<Collider>());
            // A bare Collider prefab. Play's Part finds it by the scene object's name "Floor" when
            // no type of that name exists.
            Part<Collider>("Floor");
            Part<DDGachaMachineHooker>("GachaMachine", h =>
            {
                // The claw hangs from the machine's top and swings through the lower half, from 200 to 340 degrees.
                Transform hookerBase = Child(h, "HookerBase").transform, hook = Child(hookerBase, "Hook").transform;
                // 270 is the middle of the swing range: (200 + 340) / 2 = 270.
                hookerBase.localRotation = Quaternion.Euler(0, 0, 270);
                // The hook's BoxCollider2D sits on its own child under the hook.
                Set(Set(Set(h, "m_hookerBaseTransform", hookerBase), "m_hookTransform", hook), "m_hookCollider", Make(typeof(BoxCollider2D), hook, "hookCollider"));
                // The swing, shot and return speeds are 90, 10 and 10.
                Set(Set(Set(Set(Set(h, "m_minHookSwingAngle", 200f), "m_maxHookSwingAngle", 340f), "m_hookSwingSpeed", 90f), "m_hookShotSpeed", 10f), "m_hookReturnSpeed", 10f);
            });
            Part<DDGachaItem>("GachaItem");
            // The gacha hero gets an Animator.
            Part<DDGachaHero>("GachaHero", g => g.gameObject.AddComponent<Animator>());
            Part<DDMiniMap>("MiniMap", m =>
            {
                // 200 units for the stage's width; the enemies' chessmen are clones of a chessman prefab.
                Points(m, ("m_miniMapLimitMinPointTransform", -100, 0), ("m_miniMapLimitMaxPointTransform", 100, 20));
                // The enemy chessman prefab has a null path, so Prefab names it after its type,
                // "DDChessman".
                Set(Set(m, "m_playerHeroChessman", Add<DDChessman>(Child(m, "PlayerHeroChessman"))), "m_enemyChessmanPrefab", Prefab<DDChessman>(null).gameObject);
            });
            // Five signs, Sign0 to Sign4, in order.
            Part<DDChainAttackSignBoard>("ChainAttackBoard", b => Set(b, "m_allSignList", Enumerable.Range(0, 5).Select(i => Add<DDChainAttackSign>(Child(b, "Sign" + i))).ToArray()));
            Part<DDWeakPointSign>("WeakPointSign");
            Part<DDMissSign>("MissSign");
            Part<DDDeliverySign>("DeliverySign", d => d.gameObject.AddComponent<Text>());
            // The prefab's root holds the CanvasScaler; the scroll snap is on its "Pages" child,
            // which is the object Play's "drag" moves.
            Part<CanvasScaler>("ScrollSnap", canvas => Add<DDHorizontalScrollSnap>(Child(canvas, "Pages"), s =>
            {
                // Three pages, the next and previous buttons, a toggle a page.
                var content = (RectTransform)Child(s, "Content").transform;
                // Each page is a Text reading "page 0", "page 1" and "page 2".
                for (int i = 0; i < 3; i++) ((Text)Make(typeof(Text), content, "Page" + i)).text = "page " + i;
                // The ScrollRect's content is set so a drag moves these pages.
                s.GetComponent<ScrollRect>().content = content;
                // Named so Play's "click" can match them by button name, as in the NextButton
                // example there.
                s.NextButton = Make(typeof(Button), s.transform, "NextButton").gameObject;
                s.PrevButton = Make(typeof(Button), s.transform, "PrevButton").gameObject;
                s.Pagination = Child(s, "Pagination");
                // One toggle per page, Bullet0 to Bullet2, under the pagination object.
                for (int i = 0; i < 3; i++) Make(typeof(Toggle), s.Pagination.transform, "Bullet" + i);
            }));
            // Starts disabled on awake, as the popups do.
            Part<DDFadePanel>("FadePanel", f => Set(f, "m_disableOnAwake", true));
            Part<DDBubbleShutterPanel>("BubbleShutter", b => Set(Set(Set(b, "m_disableOnAwake", true), "m_shutterOpenTime", 0.5f), "m_shutterCloseTime", 0.5f));
            // The counting text starts at "0", can be skipped and uses commas.
            Part<DDCountingText>("CountingText", t => Set(Set(t, "m_isSkippable", true), "m_useComma", true).gameObject.AddComponent<Text>().text = "0");
            Part<DDAutoGauge>("AutoGauge", g => Set(g, "m_releaseWhenRemainZero", true));
            // Bullet time runs at half speed.
            Part<DDBulletTimeManager>("BulletTime", b => Set(b, "m_bulletTimeScale", 0.5f));
        }

        /// <summary>
        /// Sets the item's code and the effect it shows when picked up.
        /// </summary>
        static T Item<T>(T item, ItemCodes code, EffectCodes effect) where T : DDItem =>
            Set(Set(item, "m_itemCode", code), "m_getEffect", s_effects[effect]);

        // A prefab asset: one object with the component, its fields set, filled and wired.
        static T Prefab<T>(string path, Action<T> setup = null) where T : Component
        {
            // made is captured from inside the factory, which both 613 and the return read.
            T made = null;
            // The object is named after the path's last segment ("Prefabs/Items/Gem" gives "Gem"),
            // or after the type when the path is null. It is created with a RectTransform.
            EngineHost.CreatePrefab(path, () => (made = Add(new GameObject(path?.Split('/').Last() ?? typeof(T).Name, typeof(RectTransform)), setup)).gameObject);
            // A fade item, such as Gem, gets the body collider that setup or Fill gave it turned
            // off, so it takes no touch.
            if (made is DDFadeItem) ((Behaviour)Get(made, "m_bodyCollider")).enabled = false;
            return made;
        }

        static GameObject Row<T>() where T : DDScrollItem
        {
            // Made on the first request for a type and reused after that.
            if (!s_rows.TryGetValue(typeof(T), out GameObject row))
                s_rows[typeof(T)] = row = Prefab<T>(null, r => { if (r is DDAchievementItem) Set(r, "m_gauge", Add<DDGauge>(Child(r, "Gauge"))); }).gameObject;
            return row;
        }

        // Adds a component, lets setup set its fields, then gives the rest placeholders and wires its buttons.
        static T Add<T>(GameObject go, Action<T> setup = null, bool close = false) where T : Component
        {
            // setup runs before Fill, so the values it sets are in place before the placeholders
            // fill what it left.
            T c = go.AddComponent<T>();
            setup?.Invoke(c);
            // close is passed to Wire; Panel sets it from escapable, so only escapable panels ask
            // for a close button.
            return Wire(Fill(c), close);
        }

        // A UI panel on the canvas; popups start hidden (as the scene's "disable on awake") with a close button.
        static T Panel<T>(Transform canvas, Action<T> setup = null, bool hidden = true, bool escapable = true) where T : DDPanel =>
            Add<T>(Child(canvas, typeof(T).Name), p =>
            {
                // hidden defaults to true, so only panels built with hidden: false show from the
                // start.
                Set(p, "m_disableOnAwake", hidden);
                // Popups get the grow and shrink tweens and their back-key setting.
                if (p is DDPopUpPanel popup) PopUps(Set(popup, "m_isEscapable", escapable));
                // The caller's setup runs last and can override the defaults above.
                setup?.Invoke(p);
            }, close: escapable);

        // A popup's tweens, on its own object: its body grows in on open and shrinks on close, in a fifth of a second.
        static T PopUps<T>(T popup) where T : DDPopUpPanel
        {
            // Both tweens are DDPopUp components on the popup's own object, each with m_scaleTime
            // and m_fadeTime 0.2.
            DDPopUp Tween(float from, float to) => Set(Set(Set(Set(popup.gameObject.AddComponent<DDPopUp>(),
                "m_startScale", Vector3.one * from), "m_endScale", Vector3.one * to), "m_scaleTime", 0.2f), "m_fadeTime", 0.2f);
            // Open grows from 0.8 to 1; close shrinks from 1 to 0.8.
            return Set(Set(popup, "m_popUpOpen", Tween(0.8f, 1f)), "m_popUpClose", Tween(1f, 0.8f));
        }

        /// <summary>
        /// With no object given, the manager gets its own root object named after its type.
        /// </summary>
        static T Manager<T>(GameObject go, Action<T> setup = null) where T : Component => Add(go ?? new GameObject(typeof(T).Name), setup);

        // What both scenes have: the popup stack, the input lock, the shutter, the dialog maker, on a canvas.
        static Transform SceneUI()
        {
            // A null parent makes "Canvas" a root object.
            Transform canvas = Child((Transform)null, "Canvas").transform;
            Manager<DDPopUpPanelManager>(null);
            Panel<DDLoadingLockPanel>(canvas);
            // The shutter panel is hidden at first and can be closed with the back key, as Panel's
            // defaults give.
            Panel<DDSlideShutterPanel>(canvas, s =>
            {
                var shutters = new[] { Child(s, "TopShutter"), Child(s, "BottomShutter") };
                // The two halves start 1280 above and 1280 below the panel's centre.
                shutters[0].transform.localPosition = new Vector3(0, 1280, 0);
                shutters[1].transform.localPosition = new Vector3(0, -1280, 0);
                Set(Set(Set(s, "m_shutterList", shutters), "m_shutterOpenTime", 0.5f), "m_shutterCloseTime", 0.5f);
            });
            // Dialogs are made under the canvas from the prefabs built in Setup.
            Manager<DDDialogManager>(null, d => Set(Set(Set(d, "m_baseTransform", canvas), "m_dialogObject", s_dialog), "m_valueDialogObject", s_valueDialog));
            // The builders add their own panels to this canvas.
            return canvas;
        }

        static void BuildLoadingScene()
        {
            // The managers live on one object kept across scenes; DDGameManager wakes first, the ad managers read it.
            var managers = new GameObject("Managers");
            // Keeps the managers alive when MainScene replaces LoadingScene.
            managers.AddComponent<DDDontDestroyOnLoad>();
            Manager<DDGameManager>(managers, gm =>
            {
                Set(gm, "m_appExecuteVersion", 1);
                Set(gm, "m_showingMarketVersion", "1.0.0");
                Set(gm, "m_marketType", MarketTypes.GooglePlay);
                Set(gm, "m_salesCountryType", SalesCountryTypes.Global);
                foreach (string field in new[] { "m_googlePlayAppInfoFileUrl", "m_appStoreAppInfoFileUrl" }) Set(gm, field, ServerUrl + "/app_info.json");
                Set(gm, "m_serverTimeUrl", ServerUrl + "/server_time");
                Set(gm, "m_couponCheckUrl", ServerUrl + "/coupon_check");
                Set(gm, "m_couponSaveUrl", ServerUrl + "/coupon_save");
                Set(gm, "m_serverApiSaveUrl", ServerUrl + "/save");
                Set(gm, "m_serverApiLoadUrl", ServerUrl + "/load");
                Set(gm, "m_contactEmailAddress", "support@example.com");
                Set(gm, "m_cafeAddress", "https://cafe.example.com/progamer");
                // The three chances add up to 100.
                Set(gm, "m_gachaPercentageList", new[] { 70, 25, 5 });
                // Read case-insensitively; an unset or unrecognised value falls back to EN.
                Set(gm, "m_defaultLanguage", Enum.TryParse(Environment.GetEnvironmentVariable("GAME_LANGUAGE"), true, out LanguageTypes language) ? language : LanguageTypes.EN);
                Set(gm, "m_heroMaxLevel", 999); // balloons rise from hero level 599
                Set(gm, "m_bodySpriteShakeDistanceWhenHit", 0.1f);   // a hit enemy's body shakes this far
                gm.m_skipIntroSceneForTest = true; // IntroScene has no code in this project
            });
            Manager<DDPlayerManager>(managers);
            Manager<DDSocialManager>(managers);
            // The music source plays its clip from the start, as a scene's Play On Awake source does (no code starts it).
            var music = (AudioSource)Get(Manager<DDSoundManager>(managers), "m_bgmAudioSource");
            // The clip is set before Play so the source has something to play.
            music.clip = new AudioClip { name = "bgm" };
            music.Play();
            Manager<DDNetworkManager>(managers);
            Manager<DDAdMobManager>(managers, a =>
            {
                a.m_androidAppId = "ca-app-pub-0000000000000000~0000000000";
                a.m_androidBannerId = "ca-app-pub-0000000000000000/0000000001";
                a.m_androidRewardVideoAdId = "ca-app-pub-0000000000000000/0000000002";
            });
            Manager<DDUnityAdsManager>(managers, u => Set(u, "m_androidUnityAdsId", "1000000"));
            // Four products; a money pack's amount is base plus extra, so the second gives 18000 +
            // 1800 = 19800.
            Manager<DDIAPManager>(managers, iap => iap.m_iapItemInfoList = new[]
            {
                Iap("money_pack_01", 3600, 0), Iap("money_pack_02", 18000, 1800), Iap("money_pack_03", 36000, 7200), Iap("remove_ads", 0, 0),
            });
            // Added in order on the same managers object.
            Manager<DDComeBackManager>(managers);
            Manager<DDGAManager>(managers);
            Manager<DDOtherAppsManager>(managers, o => Set(o, "m_otherAppInfoList", new[] { "app01", "app02" }
                .Select(id => Set(Set(new OtherAppInfo(), "m_id", id), "m_iconSprite", new Sprite { name = id })).ToArray()));
            Manager<DDIconManager>(managers);
            Manager<DDGoodsManager>(managers);

            // Its own object, outside Managers, so it goes away on the next scene load.
            new GameObject("LoadingScene").AddComponent<DDLoadingScene>();   // its update button is the dialog's OK
            // The shared UI is built after the managers, on a new canvas.
            SceneUI();
        }

        static DDIAPItemInfo Iap(string id, int baseAmount, int extraAmount)
        {
            var info = new DDIAPItemInfo();
            // One id serves the generic and both store fields.
            foreach (string field in new[] { "m_iapItemId", "m_googlePlayIAPItemId", "m_appstoreIAPItemId" }) Set(info, field, id);
            // Only an id containing "remove" (here remove_ads) is non-consumable; the money packs
            // can be bought again.
            ProductType type = id.Contains("remove") ? ProductType.NonConsumable : ProductType.Consumable;
            Set(Set(info, "m_googlePlayIAPProductType", type), "m_appStoreIAPProductType", type);
            // The icon is a sprite named after the id.
            return Set(Set(Set(info, "m_iapItemBaseAmount", baseAmount), "m_iapItemExtraAmount", extraAmount), "m_iapItemIcon", new Sprite { name = id });
        }

        static void BuildMainScene()
        {
            // Play's State reads this camera's orthographic size to turn world positions into tap
            // coordinates.
            var camera = new GameObject("Main Camera").AddComponent<Camera>();
            // Placed at z -10, behind the stage at z 0.
            camera.transform.position = new Vector3(0, 0, -10);

            // The stage: gear rooms, the hero, the supporters, the loot box point, the balloon lane.
            var stage = new GameObject("Stage").transform;
            Manager<DDGearManager>(Child(stage, "GearManager"), g =>
            {
                // GearSetCount rooms, each with GearCountPerSet default and new gear sprites.
                var rooms = new GameObject[DDGameManager.GearSetCount];
                for (int r = 0; r < rooms.Length; r++)
                {
                    // Fields are named by a two-digit room number: room 3's new gears go to
                    // m_room03NewGearList.
                    rooms[r] = Child(g, "Room" + r);
                    foreach (string kind in new[] { "Default", "New" })
                        Set(g, $"m_room{r:00}{kind}GearList", Enumerable.Range(0, DDGameManager.GearCountPerSet).Select(i => Make(typeof(SpriteRenderer), rooms[r].transform, kind + "Gear" + i).gameObject).ToArray());
                }
                Set(g, "m_roomList", rooms);
            });
            // The tap boost animator is a child of the hero; the typing effect is the pooled
            // TypingSparkle prefab.
            Manager<DDHero>(Child(stage, "Hero"), h => Set(Set(h, "m_tapBoostEffect", Make(typeof(tk2dSpriteAnimator), h.transform, "tapBoostEffect").gameObject),
                "m_typingEffect", s_effects[EffectCodes.TypingSparkle]));
            // One supporter per SupporterTypes value.
            var supporters = new DDSupporter[(int)SupporterTypes.Count];
            for (int i = 0; i < supporters.Length; i++)
            {
                supporters[i] = Manager<DDSupporter>(Child(stage, "Supporter" + i));
                // Spaced 0.8 apart from x = -2.4 at height 2.5: supporter 3 stands at -2.4 + 2.4 =
                // 0.
                supporters[i].transform.position = new Vector3(-2.4f + 0.8f * i, 2.5f, 0);
            }
            var lootBoxPoint = Child(stage, "LootBoxSpawnPoint").transform;
            // Where the loot box appears, below and right of the centre.
            lootBoxPoint.position = new Vector3(1.5f, -2f, 0);
            // The lane spans x -2 to 2 and y -6 to 6; balloons wait at (2, -2).
            Manager<DDBalloonManager>(Child(stage, "BalloonManager"), b =>
                Points(b, ("m_minBalloonPointTransform", -2, -6), ("m_maxBalloonPointTransform", 2, 6), ("m_balloonWaitPointTransform", 2, -2)));
            // The stage and the hook share the same limits: x from -3 to 3, y from -6 to 6.
            Manager<DDStageArea>(Child(stage, "StageArea"), a => Points(a, ("m_stageLimitMinPointTransform", -3, -6), ("m_stageLimitMaxPointTransform", 3, 6),
                ("m_hookLimitMinPointTransform", -3, -6), ("m_hookLimitMaxPointTransform", 3, 6)));
            Manager<DDStageManager>(Child(stage, "StageManager"));
            // The main scene object is given the supporters built above and the loot box point.
            var scene = Manager<DDMainScene>(new GameObject("MainScene"), s => Set(Set(s, "m_supporterList", supporters), "m_lootBoxSpawnPoint", lootBoxPoint));

            // Each pool's folder is the one Setup registered its prefabs under; a mismatch would
            // leave the pool with nothing to load.
            var pools = new GameObject("Pools");
            Manager<DDEffectPool>(Child(pools.transform, "EffectPool"), p => Set(p, "m_prefabFolderPath", "Prefabs/Effects"));
            Manager<DDItemPool>(Child(pools.transform, "ItemPool"), p => Set(p, "m_prefabFolderPath", "Prefabs/Items"));
            Manager<DDTextSignPool>(Child(pools.transform, "TextSignPool"), p => Set(p, "m_prefabFolderPath", "Prefabs/TextSigns"));
            Manager<DDActorPool>(Child(pools.transform, "ActorPool"), p => Set(p, "m_prefabFolderPath", "Prefabs/Actors"));
            Manager<DDWarheadPool>(Child(pools.transform, "WarheadPool"), p => Set(p, "m_prefabFolderPath", "Prefabs/Warheads"));
            Manager<DDItemPorterPool>(Child(pools.transform, "ItemPorterPool"), p => Set(p, "m_prefabFolderPath", "Prefabs/ItemPorters"));

            // The canvas comes from SceneUI, like LoadingScene's, with its lock, shutter and
            // dialog maker.
            Transform canvas = SceneUI();
            Manager<DDAttendanceManager>(null);
            // Ten tips that move from x 400 to -400.
            Manager<DDTipManager>(Child(canvas, "TipManager"), t => { t.m_tipCount = 10; t.m_tipStartX = 400; t.m_tipEndX = -400; });
            Manager<DDRatingManager>(null);
            Manager<DDAutoSaveManager>(Child(canvas, "AutoSaveManager"));
            // At 30 frames a second no more than 30 taps fit in a second (the code's limit is 85): the limit is
            // DDGameManager's m_maxTapCountInOneSec.
            Manager<DDAutoMouseDetector>(null, d => Set(d, "m_limitTapCountPerSec", 25));
            Manager<DDComboManager>(null);
            Manager<DDComboSign>(Child(canvas, "ComboSign"));
            Manager<DDDeliveryManager>(Child(canvas, "DeliveryManager"), d =>
            {
                // The delivery texts, frame and dialog are children of the manager's object.
                Set(d, "m_deliveryTimeText", Make(typeof(Text), d.transform, "deliveryTimeText"));
                Set(d, "m_deliveryFrame", Child(d, "deliveryFrame"));
                GameObject dialog = Child(d, "DeliveryDialog");
                Set(d, "m_deliveryDialog", dialog);
                // The dialog's own fields are filled and wired under its object. It is named
                // DeliveryDialog, the one object Play's watcher reports by name rather than by a
                // DDPanel.
                Wire(Fill(d, dialog.transform), under: dialog.transform);
            });

            // Popups (hidden at first), then the always-shown panels with the buttons that open them.
            var popups = new List<DDPopUpPanel>
            {
                Panel<DDSupporterPanel>(canvas, p => Set(p, "m_scrollItemPrefab", Row<DDSupporterScrollItem>())),
                Panel<DDCostumePanel>(canvas, p => Set(p, "m_scrollItemPrefab", Row<DDCostumeScrollItem>())),
                Panel<DDMediaPanel>(canvas, p => Set(p, "m_scrollItemPrefab", Row<DDMediaScrollItem>())),
                Panel<DDPetPanel>(canvas, p => Set(p, "m_scrollItemPrefab", Row<DDPetScrollItem>())),
                Panel<DDCompanyPanel>(canvas, p => Set(p, "m_scrollItemPrefab", Row<DDCompanyScrollItem>())),
                Panel<DDCyberCafePanel>(canvas, p => Set(p, "m_scrollItemPrefab", Row<DDMyCollectionScrollItem>())),
                Panel<DDAchievementPanel>(canvas, p => p.m_scrollItemPrefab = Row<DDAchievementItem>()),
                Panel<DDShopPanel>(canvas, p => Set(Set(p, "m_iapRemoveAdsItemPrefab", Row<DDShopItemRemoveAds>()), "m_iapMoneyItemPrefab", Row<DDShopItem>())),
                Panel<DDSettingPanel>(canvas),
                Panel<DDPausePanel>(canvas),
                Panel<DDTitlePanel>(canvas),
                Panel<DDBonusPanel>(canvas),
            };
            // Seven day items, each showing the red pickup effect when attended; the panel has no
            // back key.
            var attendance = Panel<DDAttendancePanel>(canvas, p => Set(p, "m_itemList", Enumerable.Range(0, 7)
                .Select(i => Manager<DDAttendanceItem>(Child(p, "AttendanceItem" + i), a => Set(a, "m_attendEffect", s_effects[EffectCodes.ItemGetRed]))).ToArray()), escapable: false);
            Panel<DDCyberCafeGetPanel>(canvas, escapable: false);
            // Fill runs first so the input field exists; its object then calls the panel's
            // OnValueChanged, the handler that Play's "type" runs after it changes the text.
            Panel<DDCouponPanel>(canvas, p => Call(((Component)Get(Fill(p), "m_couponInputField")).gameObject, p, "OnValueChanged"));
            // The notice moves between y -500 and 500.
            Panel<DDScreenSaverPanel>(canvas, p => Points(p, ("m_noticeMinPointTransform", 0, -500), ("m_noticeMaxPointTransform", 0, 500)));
            Panel<DDAutoMouseQuestionPanel>(canvas);
            Panel<DDMainPanel>(canvas, p =>
            {
                // One booster button per BoosterTypes value; each passes its index to
                // OnBoosterButtonClicked and holds a text.
                var texts = new Text[(int)BoosterTypes.Count];
                for (int i = 0; i < texts.Length; i++)
                {
                    GameObject button = Child(p, "BoosterButton" + i);
                    Press(button, p, "OnBoosterButtonClicked", i);
                    texts[i] = (Text)Make(typeof(Text), button.transform, "boosterText");
                }
                Set(p, "m_boosterTextList", texts);
                GameObject attendanceButton = Child(p, "attendanceButton");
                Press(attendanceButton, attendance, "Open");
                Set(p, "m_attendanceButton", attendanceButton);
                // Each popup's opening button is named from its type: DDSupporterPanel drops "DD"
                // and becomes SupporterButton.
                foreach (DDPopUpPanel popup in popups) Press(Child(p, popup.GetType().Name.Substring(2).Replace("Panel", "Button")), popup, "Open");
            }, hidden: false, escapable: false);
            Panel<DDHeroPanel>(canvas, hidden: false, escapable: false);
            // Nicknames are limited to 12 characters; the panel has no back key.
            Panel<DDNicknameInputPanel>(canvas, p => Set(p, "m_maxNicknameLength", 12), escapable: false);
            var quit = Panel<DDQuitPanel>(canvas, p =>
            {
                // Two buttons passing index 0 and 1, one for each of the two other apps registered
                // in LoadingScene.
                for (int i = 0; i < 2; i++) Press(Child(p, "OtherAppButton" + i), p, "OnOtherAppDownloadButtonClicked", i);
            });
            // The pause panel is found in the list by type, so that its restart and exit events
            // can be wired to the scene and to the quit panel.
            DDPopUpPanel pause = popups.First(p => p is DDPausePanel);
            ((UnityEngine.Events.UnityEvent)Get(pause, "OnRestart")).AddListener(scene.RestartScene);
            ((UnityEngine.Events.UnityEvent)Get(pause, "OnExit")).AddListener(quit.OnQuitButtonClicked);
        }
    }
}
