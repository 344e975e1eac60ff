// Through the host: the kit's pools, entities, warheads and traps, signs and boards, UI
// widgets, the gacha machine and the helpers, taken from their pools or placed as a scene would (the host's spawn and
// place) and driven with frames, keys and the engine's messages (triggers, drags, animator state callbacks).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Host;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

[Collection("Host")]
public class KitTests
{
    /// <summary>
    /// Reads a non-public field by name through Wiring, so the tests can check state that the kit's
    /// types keep to themselves.
    /// </summary>
    static object Field(object o, string name) => Wiring.Get(o, name);
    /// <summary>
    /// Takes the component T from the latest scene object that has one; Place depends on this to
    /// return what it just put in, and Last throws if no object has T.
    /// </summary>
    static T Last<T>() => EngineHost.SceneObjects.Select(go => go.GetComponent<T>()).Last(c => c != null);
    /// <summary>
    /// activeInHierarchy, so a thing counts as hidden when it or any parent is inactive.
    /// </summary>
    static bool Shown(Component c) => c.gameObject.activeInHierarchy;
    static Vector3 At(Component c) => c.transform.position;

    // "spawn POOL CODE ...": the thing the pool gave, as the host names it (TYPE#WHICH).
    static DDThing Spawn(HostFixture host, string what)
    {
        // The host's reply names the thing as TYPE#WHICH followed by a colon, for example
        // "DDEnemy#1:", and TYPE is looked up by name in the game's assembly.
        Match m = Regex.Match(host.Run("spawn " + what), @"(\w+)#(\d+):");
        Type type = typeof(DDThing).Assembly.GetType(m.Groups[1].Value);
        // WHICH counts, in scene order and from zero, the DDThing components of that type, so "#1"
        // means the second such thing in the scene.
        return EngineHost.SceneObjects.Select(go => go.GetComponent<DDThing>()).Where(t => t != null && type.IsInstanceOfType(t)).ElementAt(int.Parse(m.Groups[2].Value));
    }

    static T Place<T>(HostFixture host, string part)
    {
        // The part is placed first; then the newest component of the wanted type is taken as the
        // one placed.
        host.Run("place " + part);
        return Last<T>();
    }

    /// <summary>
    /// Single throws unless exactly one effect of that code is showing, so each use also checks
    /// that no stray copy is visible.
    /// </summary>
    static DDEffect ShownEffect(EffectCodes code) => DDEffectPool.Instance.ThingList.Cast<DDEffect>().Single(e => e.EffectCode == code && Shown(e));

    [Fact]
    public void PoolsHandOutClonesOfTheirPrefabsAndReuseThemOnceInactive()
    {
        using var host = new HostFixture();
        // Each entry spawns one kind of pooled thing and says how to make it inactive: waiting out
        // its clip, fade or flight, or calling the method that ends it.
        var frees = new (string what, Action<DDThing> free)[]
        {
            ("effect HitDust", t => host.Run("wait 0.3")),          // its clip ends
            ("item Money", t => host.Run("wait 2.1")),              // it fades out
            ("actor Ninja", t => ((DDEnemy)t).Die()),
            ("warhead Default 2.5 0", t => host.Run("wait 0.2")),   // it leaves the stage
            ("porter Coin", t => ((DDItemPorter)t).BeAttacked()),
        };
        foreach (var (what, free) in frees)
        {
            // Two takes while the first is still active must give two distinct clones.
            DDThing first = Spawn(host, what), second = Spawn(host, what);
            Assert.NotSame(first, second);
            free(first);
            Assert.False(first.gameObject.activeSelf);
            // Once the first is inactive, the pool hands that same object back instead of cloning
            // again.
            Assert.Same(first, Spawn(host, what));
        }
        // The actor pool holds just two Ninjas, since its third take reused the first.
        Assert.Equal(2, DDActorPool.Instance.ThingList.Count);

        // Text signs follow the same rule: shown with the given text, hidden after about a second,
        // then handed out again.
        DDTextSign sign = DDTextSignPool.Instance.GetTextSign(TextSignTypes.EarningText);
        sign.TakeOff("7");
        Assert.Equal("7", sign.GetComponent<TextMesh>().text);
        host.Run("wait 1.1");
        Assert.False(Shown(sign));
        Assert.Same(sign, DDTextSignPool.Instance.GetTextSign(TextSignTypes.EarningText));

        // A code with no prefab in the pool's map makes the spawn throw; the host catches the
        // exception and reports it in Errors.
        host.Run("spawn actor Hero");   // no prefab for the code: the pool throws
        Assert.Contains("KeyNotFoundException: The given key 'Hero'", host.Errors);
        // None and Count have no prefab either, so direct calls to the pools throw as well.
        Assert.Throws<KeyNotFoundException>(() => DDTextSignPool.Instance.GetTextSign(TextSignTypes.None));
        Assert.Throws<KeyNotFoundException>(() => DDWarheadPool.Instance.GetWarhead(CostumeTypes.Count, CampTypes.PlayerCamp));
    }

    [Fact]
    public void PoolsReuseOnlyTheSameCodeSetTheCampAgainAndCount()
    {
        using var host = new HostFixture();
        // The Ninja is hidden by dying, which leaves it free for reuse only by requests for the
        // same code.
        var ninja = (DDEnemy)Spawn(host, "actor Ninja");
        ninja.Die();
        DDActor puppet = DDActorPool.Instance.GetActor(ActorCodes.Puppet, CampTypes.EnemyCamp);
        Assert.NotSame(ninja, puppet);   // a hidden Ninja is no Puppet
        Assert.Equal(ActorCodes.Puppet, puppet.ActorCode);
        // Reused for another camp, the Ninja takes the new camp from the request.
        Assert.Same(ninja, DDActorPool.Instance.GetActor(ActorCodes.Ninja, CampTypes.PlayerCamp));
        Assert.Equal(CampTypes.PlayerCamp, ninja.CampType);
        // The one enemy counted alive is the Puppet.
        Assert.Equal(1, DDActorPool.Instance.GetAliveActorCount(CampTypes.EnemyCamp));   // the reused Ninja is dead until its Reset

        // A tap makes the hero type, which shows an effect that hides itself when its clip ends.
        host.Run("tap");   // the hero's typing effect, hidden when its clip ends but still "alive"
        host.Run("wait 0.3");
        // Hidden effects count as disabled, yet every effect still counts as alive, so the two
        // checks answer different questions.
        Assert.True(DDEffectPool.Instance.IsAllThingsDisabled());
        Assert.Equal(DDEffectPool.Instance.ThingList.Count, DDEffectPool.Instance.GetAliveThingCount());
        Assert.False(DDActorPool.Instance.IsAllThingsDisabled());
        // DeactiveAllThings hides every actor, after which no actor of any camp counts as alive.
        DDActorPool.Instance.DeactiveAllThings();
        Assert.True(DDActorPool.Instance.IsAllThingsDisabled());
        Assert.Equal(0, DDActorPool.Instance.GetAliveActorCount());
    }

    [Fact]
    public void AHitEnemyShowsDustAndDamageShakesLosesHpAndDiesWithAnExplosion()
    {
        using var host = new HostFixture();
        // The trailing numbers place the Ninja at x 1, y 0, where the hit dust and the explosion
        // later appear.
        var enemy = (DDEnemy)Spawn(host, "actor Ninja 1 0");
        int died = 0;
        enemy.OnDie += () => died++;
        float hp = enemy.RemainHp;
        // The hp is 1 or 2, and the hit loop below allows three hits at most and must end with one
        // hit per hp.
        Assert.InRange(hp, 1, 2);
        Transform body = ((Component)Field(enemy, "m_bodySprite")).transform;
        Wiring.Set(enemy, "m_isNoHurtEnemy", true);   // first as an enemy that takes no harm: the hit only shows
        ((DDWarhead)Spawn(host, "warhead Default 0.5 0")).Reset(true, 3f, false);
        // The host delivers the trigger message as if the first warhead's collider had touched the
        // first enemy's.
        host.Run("trigger DDWarhead 0 DDEnemy 0");   // the warhead's collider touches the enemy's
        Assert.Equal(hp, enemy.RemainHp);
        Assert.Equal(new Vector3(1, 0, 0), At(ShownEffect(EffectCodes.HitDust)));
        DDTextSign sign = DDTextSignPool.Instance.ThingList.Cast<DDTextSign>().Single(Shown);
        Assert.Equal("3", sign.GetComponent<TextMesh>().text);   // the warhead's attack power
        // The damage sign starts near the enemy, a little above it.
        Assert.InRange(At(sign).x, 0.7f, 1.3f);
        Assert.InRange(At(sign).y, 1f, 1.5f);
        // The body sprite moves, not the enemy's root, so the shake is read from the body's local
        // position, to three decimals.
        Assert.Equal(-0.1f, body.localPosition.x, 3);   // the shake's first step
        Assert.True(enemy.transform.localScale.y > 1f);   // the pop
        // After 0.4 seconds both the shake and the pop have ended and the body is back in place.
        host.Run("wait 0.4");
        Assert.Equal(Vector3.zero, body.localPosition);
        Assert.Equal(Vector3.one, enemy.transform.localScale);
        Wiring.Set(enemy, "m_isNoHurtEnemy", false);
        int hits = 0;
        // Each pass fires a new warhead; the count of hits is compared with the hp, so an hp of 2
        // must end on the second hit.
        for (; enemy.IsAlive && hits < 3; hits++)
        {
            Spawn(host, "warhead Default 0.5 0");
            host.Run("trigger DDWarhead 0 DDEnemy 0");
        }
        Assert.Equal(hp, hits);   // one hp a hit
        Assert.False(enemy.IsAlive || Shown(enemy));
        Assert.Equal(new Vector3(1, 0, 0), At(ShownEffect(EffectCodes.BombExplosion)));
        Assert.Equal(1, died);
        enemy.Die();
        // A second Die raises OnDie no more, so the handlers were dropped when the enemy first
        // died.
        Assert.Equal(1, died);   // the handlers were cleared
        Spawn(host, "warhead Default 0.5 0");
        // The host finds no active collider on the dead Ninja, so a warhead cannot reach it.
        Assert.Contains("no collider on Ninja(Clone)", host.Run("trigger DDWarhead 0 DDEnemy 0"));   // a dead enemy is off the field
        Assert.Equal("", host.Errors);
    }

    [Fact]
    public void InvincibilityAttackIdsFacingAndTheBodyColourWork()
    {
        using var host = new HostFixture();
        var enemy = (DDEnemy)Spawn(host, "actor Ninja");
        // SetInvincible keeps the longer of the time left and the time asked: after 2 then 0.5
        // seconds, 1 second later it still has 1 left.
        enemy.SetInvincible(2f);
        enemy.SetInvincible(0.5f);   // shorter: the clamp keeps the time left
        host.Run("wait 1");
        Assert.True(enemy.IsInvincible);
        // A longer time does extend it: 3 seconds from now, still invincible at 2.9 and no longer
        // at 3.1.
        enemy.SetInvincible(3f);
        host.Run("wait 2.9");
        Assert.True(enemy.IsInvincible);
        host.Run("wait 0.2");
        Assert.False(enemy.IsInvincible);

        // Six hits with ids 1 to 6 fill the queue of remembered ids, which keeps five of them.
        for (int id = 1; id <= 6; id++) enemy.Hitted(id, default, default, 1f, default, Vector2.zero, Vector2.zero, Vector2.zero);
        Assert.False(enemy.IsAleadyAttackedAttackId(1));   // the oldest of six fell out
        Assert.True(enemy.IsAleadyAttackedAttackId(2) && enemy.IsAleadyAttackedAttackId(6));
        // Tracing the queue: after the six hits it keeps 2 to 6; saving 6 again changes nothing;
        // saving 7 pushes out 2, leaving 3 to 7.
        enemy.SaveAttackedAttackId(6);   // already held: not queued again
        enemy.SaveAttackedAttackId(7);
        Assert.False(enemy.IsAleadyAttackedAttackId(2));
        // Within 0.5 seconds GetAttackId returns the same id; after that it gives a larger one
        // that no hit has recorded yet.
        int attack = enemy.GetAttackId(0.5f, false);
        Assert.True(attack > 0 && attack == enemy.GetAttackId(0.5f, false));   // one attack keeps its id
        host.Run("wait 0.6");
        Assert.True(enemy.GetAttackId(0.5f, false) > attack && !enemy.IsAleadyAttackedAttackId(enemy.AttackId));   // the next lands
        // SetUntouchable is not public, so it is reached by reflection.
        var untouchable = typeof(DDEntity).GetMethod("SetUntouchable", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
        untouchable.Invoke(enemy, new object[] { 1f });
        host.Run("wait 0.5");
        // Traced in time: the first call would end at 1.0 s, the second ends at 1.5 s, so the
        // collider is still off at 1.2 s and on again at 1.6 s.
        untouchable.Invoke(enemy, new object[] { 1f });   // again: the newer period decides
        host.Run("wait 0.7");
        Assert.False(enemy.BodyCollider.enabled);
        host.Run("wait 0.4");
        Assert.True(enemy.BodyCollider.enabled);

        enemy.LookLeft();
        Assert.Equal(HorizontalDirections.Left, enemy.FrontSide);
        enemy.LookRight();
        Assert.Equal(HorizontalDirections.Right, enemy.FrontSide);
        enemy.FrontSide = HorizontalDirections.Left;   // -90 around y reads as 270: left
        Assert.Equal(HorizontalDirections.Left, enemy.FrontSide);
        // A rotation of 180 around y given to Place is stored as facing left.
        enemy.Place(Vector3.zero, Quaternion.Euler(0, 180, 0));
        Assert.Equal(HorizontalDirections.Left, Field(enemy, "m_frontSide"));

        // An actor with a skinned body: the tint is a property block on it, taken off after the restore time or on Reset.
        GameObject prefab = EngineHost.CreatePrefab(null, () =>
        {
            var go = (GameObject)Object.Instantiate(Resources.Load("Prefabs/Actors/Puppet"));
            Wiring.Make(typeof(SkinnedMeshRenderer), go.transform, "Body");
            return go;
        });
        var puppet = ((GameObject)Object.Instantiate(prefab)).GetComponent<DDEnemy>();
        var skin = puppet.GetComponentInChildren<SkinnedMeshRenderer>();
        void Tint(float restore) => typeof(DDActor).GetMethod("ChangeBodyColor", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
            .Invoke(puppet, new object[] { Color.gray, restore });
        Tint(0.5f);
        // The block's colour table holds gray under the shader's _Color property id.
        Assert.Equal(Color.gray, ((Dictionary<int, Color>)Field(Field(skin, "m_block"), "m_colors"))[Shader.PropertyToID("_Color")]);
        host.Run("wait 0.6");
        // After 0.6 seconds, past the restore time of 0.5, the block is gone.
        Assert.Null(Field(skin, "m_block"));
        // With a restore time of zero, Reset is what takes the block off here.
        Tint(0f);
        puppet.Reset();
        Assert.Null(Field(skin, "m_block"));
    }

    [Fact]
    public void WarheadsFlyAlongTheirAngleHitWhatTheyTouchAndLeaveAtTheStageEdge()
    {
        using var host = new HostFixture();
        // A coin porter at x 0, y 2, moving along its forward axis.
        var porter = (DDItemPorter)Spawn(host, "porter Coin 0 2");
        // The last number is the flight angle: 90 sends the warhead straight up from the origin.
        var warhead = (DDWarhead)Spawn(host, "warhead Default 0 0 90");
        host.Run("wait 0.2");   // 5 a second upwards: the step in TakeOff, the spawn's frame and 6 more
        Assert.Equal(0f, At(warhead).x, 3);
        Assert.Equal(8 * 5f / 30, At(warhead).y, 3);
        Assert.Equal(8 / 30f, At(porter).z, 3);   // the porter moves along its forward axis, 1 a second
        // Both the porter and the warhead are hidden by the hit, and the spark shows where the
        // warhead was.
        host.Run("trigger DDWarhead 0 DDItemPorter 0");
        Assert.False(Shown(porter) || Shown(warhead));
        Assert.Equal(At(warhead), At(ShownEffect(EffectCodes.HitSpark)));

        // The hidden warhead is reused, now starting at x 2.5 with no angle given.
        Assert.Same(warhead, Spawn(host, "warhead Default 2.5 0"));
        host.Run("wait 0.1");
        // The stage ends at x 3, so 0.1 seconds of flight takes the warhead off it and hides it.
        Assert.False(warhead.IsAlive || Shown(warhead));   // out of the stage (x above 3)
        Assert.Equal("", host.Errors);
    }

    [Fact]
    public void BombsGoOffOnlyOnTheFloorAndHomingWarheadsFlyOnceAtTheirSpeed()
    {
        using var host = new HostFixture();
        // A bomb at x 0, y 2 and a floor below it; only a touch with the floor sets the bomb off.
        var bomb = Place<DDBomb>(host, "Bomb 0 2");
        Place<Collider>(host, "Floor 0 -1");
        Spawn(host, "porter Coin 1 1");
        host.Run("trigger DDBomb DDItemPorter");
        Assert.True(Shown(bomb));   // not the floor
        host.Run("trigger DDBomb Floor");
        Assert.False(Shown(bomb));
        // The explosion shows at the bomb's own position, not at the floor's.
        Assert.Equal(new Vector3(0, 2, 0), At(ShownEffect(EffectCodes.BombExplosion)));
        var lasting = Place<DDBomb>(host, "Bomb 1 2");
        // With m_isOneShot off, the second bomb explodes on the floor yet stays shown.
        Wiring.Set(lasting, "m_isOneShot", false);
        host.Run("trigger DDBomb 1 Floor");
        Assert.True(Shown(lasting));

        var homing = Place<DDHomingWarhead>(host, "HomingWarhead -2 0");
        var target = (DDEnemy)Spawn(host, "actor Ninja 2 0");
        // Reset first, then TakeOff with the target; the enemy is kept as the homing target.
        homing.Reset(true, 0, false);
        homing.TakeOff(target);
        host.Run("wait 0.5");   // one straight move at 5 a second: 16 steps
        // Over the wait the warhead moves straight along x at 5 units a second, 16 steps of 5/30
        // from x -2.
        Assert.Equal(-2 + 16 * 5f / 30, At(homing).x, 3);
        Assert.Same(target, Field(homing, "m_targetEnemy"));
    }

    [Fact]
    public void TrapsHitOnlyTheFrontColliderOfAnotherCampAndRailsAndObstaclesDoWhatTheySay()
    {
        using var host = new HostFixture();
        var trap = Place<DDTrap>(host, "Trap");
        var enemy = (DDEnemy)Spawn(host, "actor Ninja 1 0");
        float hp = enemy.RemainHp;
        // The attack carries 3 damage, a contact point, a sound and a spark effect, as an actor's
        // collider would report them.
        var attack = new DDAttackInfo { Damage = 3, ContactPoint = new Vector3(1, 1, 0), AttackSuccessFx = new AudioClip { name = "trapFx" } };
        attack.AttackSuccessEffectCodeList.Add(EffectCodes.HitSpark);
        DDCollisionInfo Touch()   // what the actor's collider reports to the trap
        {
            var info = new DDCollisionInfo(trap.gameObject, enemy.gameObject);
            info.SetAttackInfo(attack);
            return info;
        }
        // The actor's object is not named FrontCollider, so the trap ignores this touch.
        trap.OnReceiveNoticeTriggerEnter(Touch());   // not its front collider
        enemy.name = "FrontCollider";
        trap.CampType = CampTypes.EnemyCamp;
        // Now named FrontCollider, but in the trap's own camp, so it is ignored again: no hp lost,
        // trap still shown.
        trap.OnReceiveNoticeTriggerEnter(Touch());   // its own camp
        Assert.Equal(hp, enemy.RemainHp);
        Assert.True(Shown(trap));
        trap.CampType = CampTypes.PlayerCamp;
        // From the other camp the touch lands: the hp drops by one although the damage is 3, while
        // the sign shows 3.
        trap.OnReceiveNoticeTriggerEnter(Touch());
        host.Run("wait 0.03");   // the sound plays at the frame's end
        Assert.Equal(hp - 1, enemy.RemainHp);
        Assert.Equal(new Vector3(1, 1, 0), At(ShownEffect(EffectCodes.HitSpark)));
        Assert.Equal("trapFx", HostFixture.LastFx());
        Assert.False(Shown(trap));   // one shot
        Assert.Equal("3", DDTextSignPool.Instance.ThingList.Single(Shown).GetComponent<TextMesh>().text);

        var rail = Place<DDRail>(host, "Rail");
        // The rail's length is taken from its renderer's depth, 10 here.
        Assert.Equal(10f, rail.Length);   // the renderer's depth
        host.Run("wait 1");
        // The rail moves backwards along z at 2 units a second; after the wait it has made 31
        // steps of 2/30.
        Assert.Equal(-2 * 31 / 30f, At(rail).z, 3);
        var obstacle = Place<DDObstacle>(host, "Obstacle");
        // Being collided hides the obstacle.
        obstacle.BeCollided();
        Assert.False(Shown(obstacle));
        Assert.Equal("", host.Errors);
    }

    [Fact]
    public void CombosShowTheirCountOnTheSignWhichFadesAway()
    {
        using var host = new HostFixture();
        // Two porters, each hit by its own warhead, make a combo of two.
        Spawn(host, "porter Coin 0 0");
        Spawn(host, "porter Gem 1 0");
        for (int i = 0; i < 2; i++)
        {
            Spawn(host, $"warhead Default {i} 0");
            host.Run($"trigger DDWarhead 0 DDItemPorter {i}");
        }
        Assert.Contains("comboCountText: \"2\"", host.Run("show DDComboSign"));
        host.Run("wait 1.6");   // 0.5 s held, 1 s fading
        Assert.False(Shown(DDComboSign.Instance));
        Spawn(host, "porter Coin 0 0");
        Spawn(host, "warhead Default 0 0");
        // The combo after the sign has gone starts at one, and a count of one does not show the
        // sign.
        host.Run("trigger DDWarhead 0 DDItemPorter 0");   // past the wait time the combo starts again at one
        Assert.False(Shown(DDComboSign.Instance));
    }

    [Fact]
    public void FadeSignsHoldThenFadeAndTheWeakPointSignShowsItsSprite()
    {
        using var host = new HostFixture();
        var miss = Place<DDMissSign>(host, "MissSign");
        var delivery = Place<DDDeliverySign>(host, "DeliverySign");
        // Both signs start hidden until Show is called.
        Assert.False(Shown(miss) || Shown(delivery));   // hidden from the start
        miss.Show();
        delivery.Show("Gems!");
        Assert.Equal("Gems!", delivery.GetComponent<Text>().text);
        // A second later the miss sign is shown again, so its time runs from that moment while the
        // delivery sign's keeps running.
        host.Run("wait 1");
        miss.Show();   // shown again: the fade starts over
        host.Run("wait 1");
        Assert.True(Shown(miss));
        // The delivery sign, shown 2 seconds ago, has faded away; the miss sign, shown 1 second
        // ago, has not, and it is gone by 1.6 seconds.
        Assert.False(Shown(delivery));
        host.Run("wait 0.6");
        Assert.False(Shown(miss));

        var weak = Place<DDWeakPointSign>(host, "WeakPointSign 1 1");
        var sprite = (Component)Field(weak, "m_signSprite");
        // Hide hides only the sign's sprite; the sign object stays shown until it is released from
        // its target.
        weak.Hide();
        Assert.True(Shown(weak) && !Shown(sprite));
        weak.Show();
        Assert.True(Shown(sprite));
        weak.OnReleaseFromTarget();
        Assert.False(Shown(weak));
    }

    [Fact]
    public void TheChainBoardShowsOneSignADirectionAndTheMinimapsChessmenFollowTheirActors()
    {
        using var host = new HostFixture();
        var board = Place<DDChainAttackSignBoard>(host, "ChainAttackBoard");
        var signs = (DDChainAttackSign[])Field(board, "m_allSignList");
        // The five signs are stacked 10 units apart.
        Assert.Equal(new[] { 0f, 10, 20, 30, 40 }, signs.Select(s => s.transform.localPosition.y));
        // Seven directions for five signs: all five are shown and the other two are dropped.
        board.Reset(Enumerable.Repeat(HorizontalDirections.Right, 7).ToList());   // two more than the signs: dropped
        Assert.All(signs, s => Assert.True(Shown(s)));
        board.Reset(new List<HorizontalDirections> { HorizontalDirections.Left, HorizontalDirections.Right, HorizontalDirections.Left });
        // Each sign's sprite follows its direction; signs past the list's end are hidden.
        Assert.Equal(new[] { "leftSignSprite", "rightSignSprite", "leftSignSprite" }, signs.Take(3).Select(s => ((Image)Field(s, "m_signImage")).sprite.name));
        Assert.False(Shown(signs[3]) || Shown(signs[4]));
        // RemoveSign(0) hides the first still-active sign, so two calls hide the first two.
        board.RemoveSign(0);
        board.RemoveSign(0);   // the next active sign is now first
        Assert.Equal(new[] { false, false, true }, signs.Take(3).Select(Shown));
        board.StartScroll();
        host.Run("wait 2.5");
        // The board scrolls up 20 units a second: 50 after 2.5 seconds, and 5.5 seconds in it has
        // stopped at 100 instead of going on to 110.
        Assert.Equal(50f, board.transform.localPosition.y, 0);
        host.Run("wait 3");
        Assert.Equal(100f, board.transform.localPosition.y);

        var map = Place<DDMiniMap>(host, "MiniMap");
        var enemies = new[] { (DDEnemy)Spawn(host, "actor Ninja -3 0"), (DDEnemy)Spawn(host, "actor Ninja 1.5 0") };
        // Each enemy gets a chessman from the map, which then follows its TargetActor.
        var chessmen = enemies.Select(e => { DDChessman c = map.GetEnemyChessman(); c.TargetActor = e; return c; }).ToArray();
        host.Run("wait 0.1");   // the stage's 6 units map onto the minimap's 200
        // Stage x times 200/6: -3 gives -100 and 1.5 gives 50; moved to 3, the second gives 100.
        Assert.Equal(new[] { -100f, 50f }, chessmen.Select(c => c.transform.localPosition.x));
        enemies[1].Place(new Vector3(3, 0, 0));
        enemies[0].Die();
        host.Run("wait 0.1");
        Assert.Equal(100f, chessmen[1].transform.localPosition.x, 3);
        // The dead enemy's chessman is hidden and becomes the next one handed out.
        Assert.False(Shown(chessmen[0]));
        Assert.Same(chessmen[0], map.GetEnemyChessman());   // a hidden chessman is handed out again
        // The hero's chessman stays hidden until it has a target, and shows once it follows one.
        Assert.False(Shown(map.PlayerHeroChessman));   // no target yet
        map.PlayerHeroChessman.TargetActor = enemies[1];
        host.Run("wait 0.1");
        Assert.True(Shown(map.PlayerHeroChessman));
    }

    [Fact]
    public void TheScrollSnapTurnsPagesWithItsButtonsAndSwipes()
    {
        using var host = new HostFixture();
        var snap = Place<DDHorizontalScrollSnap>(host, "ScrollSnap");
        Toggle[] bullets = snap.Pagination.GetComponentsInChildren<Toggle>();
        // Each turn waits 2 seconds for the snap to settle, then checks the page and that the
        // matching bullet toggle is the one on.
        void Turn(string command, int page)
        {
            host.Run(command);
            host.Run("wait 2");
            Assert.Equal(page, snap.CurrentScreen());
            Assert.Equal(page, Array.FindIndex(bullets, b => b.isOn));
        }
        Turn("click DDHorizontalScrollSnap NextButton", 1);
        Turn("click DDHorizontalScrollSnap NextButton", 2);
        // Next on the last page and Prev on the first page leave the page as it is.
        Turn("click DDHorizontalScrollSnap NextButton", 2);   // the last page
        Turn("drag DDHorizontalScrollSnap 200 0.3", 1);      // a fast swipe to the right: the page before
        // The drag's numbers are the distance and the time taken; a slow drag settles on the page
        // nearest the content's position.
        Turn("drag DDHorizontalScrollSnap -90 2", 1);        // slow and short: back to the nearest page
        Turn("drag DDHorizontalScrollSnap -200 2", 2);       // slow and long: the nearest is the next
        Turn("click DDHorizontalScrollSnap PrevButton", 1);
        Turn("click DDHorizontalScrollSnap PrevButton", 0);
        Turn("click DDHorizontalScrollSnap PrevButton", 0);   // the first page

        // Two of the three pages are taken out of the content and the snap is cloned while
        // inactive, so the clone sets itself up with a single page when activated.
        Transform content = snap.GetComponent<ScrollRect>().content;
        content.GetChild(2).SetParent(null);
        content.GetChild(1).SetParent(null);   // the same with one page
        snap.gameObject.SetActive(false);
        var one = ((GameObject)Object.Instantiate(snap.gameObject, snap.transform.parent)).GetComponent<DDHorizontalScrollSnap>();
        one.gameObject.SetActive(true);
        host.Run("wait 0.1");
        Assert.Equal(0, one.CurrentScreen());
        // With one page, the first bullet is on and the content's x is still a number, not NaN.
        Assert.True(one.Pagination.GetComponentsInChildren<Toggle>()[0].isOn && !float.IsNaN(one.GetComponent<ScrollRect>().content.localPosition.x));
        Assert.Equal("", host.Errors);
    }

    [Fact]
    public void GaugesShowTheirValuesAndCountingTextCountsToItsTarget()
    {
        using var host = new HostFixture();
        var gauge = Place<DDAutoGauge>(host, "AutoGauge");
        Image bar = (Image)Field(gauge, "m_gaugeBarImage");
        Text value = (Text)Field(gauge, "m_gaugeValueText");
        // With a maximum of 10 and a value of 4, the bar fills to 0.4 and the text reads "4/10".
        gauge.RefreshGauge(10f, 4f);
        Assert.Equal((0.4f, "4/10"), (bar.fillAmount, value.text));
        // With a maximum of 0 only the amount is shown, cut to a whole number: 42.9 shows as "42".
        gauge.RefreshGauge(0f, 42.9f);
        Assert.Equal("42", value.text);   // no maximum: the amount alone
        // The double overload formats the same way, 1234.9 giving "1234".
        gauge.RefreshGauge(5000d, 1234.9d);
        Assert.Equal("1234/5000", value.text);
        var enemy = (DDEnemy)Spawn(host, "actor Ninja");
        // Each hp change reaches the gauge, which shows the hp alone and hides once it reaches
        // zero.
        enemy.OnHpChanged += gauge.OnTargetValueChanged;   // an enemy's hp gauge; enemies keep a maximum of 0
        while (enemy.IsAlive)
        {
            Assert.True(Shown(gauge));
            enemy.BeAttacked(1);
            if (enemy.IsAlive) Assert.Equal(enemy.RemainHp.ToString(), value.text);
        }
        Assert.False(Shown(gauge));   // released at zero

        var counting = Place<DDCountingText>(host, "CountingText");
        Text text = counting.GetComponent<Text>();
        // Counting up to 1500 over 1 second: halfway it reads 750, and at the end "1,500" with a
        // thousands separator.
        counting.SetValueTextWithCounting(1500, 1);
        host.Run("wait 0.5");
        Assert.Equal("750", text.text);
        host.Run("wait 0.6");
        Assert.Equal("1,500", text.text);
        // The next count starts from the number now in the text, so the comma has to be read back
        // in.
        counting.SetValueTextWithCounting(0, 5);   // down, read back from the text with its comma
        host.Run("wait 0.5");
        Assert.True(int.Parse(text.text.Replace(",", "")) is > 0 and < 1500);
        host.Run("tap");   // skippable: straight to the end
        Assert.Equal("0", text.text);
    }

    [Fact]
    public void FadePanelShuttersAndPopUpTweensRunTheirTimes()
    {
        using var host = new HostFixture();
        var fade = Place<DDFadePanel>(host, "FadePanel");
        // The first fade image's alpha, read from its private field.
        float Alpha() => (float)Field(((Image[])Field(fade, "m_fadeImageList"))[0], "m_alpha");
        // The pop-up stack count is kept, as fading must not push or pop a panel.
        int stacked = DDPopUpPanelManager.Instance.PanelStackCount;
        // FadeOut shows the panel and brings the alpha to 1; FadeIn brings it to 0 and hides the
        // panel once it ends.
        fade.FadeOut(0.5f);   // from hidden
        host.Run("wait 0.6");
        Assert.True(Shown(fade) && Alpha() == 1f);
        fade.FadeIn(0.5f);
        host.Run("wait 0.3");
        Assert.True(Shown(fade));
        host.Run("wait 0.3");
        Assert.False(Shown(fade));
        Assert.Equal(0f, Alpha());
        fade.FadeOutImmediately();
        Assert.True(Shown(fade) && Alpha() == 1f);
        fade.FadeInImmediately();
        Assert.False(Shown(fade));
        Assert.Equal(stacked, DDPopUpPanelManager.Instance.PanelStackCount);
        // FadeIn from hidden shows the panel first so the fade can run.
        fade.FadeIn(0.5f);   // from hidden too
        Assert.True(Shown(fade));

        // The shutter singleton is the slide shutter at first; closing moves each shutter to the
        // middle and opening moves them out, the first to y 1280, then hides the panel.
        var slide = (DDSlideShutterPanel)DDShutterPanel.Instance;
        var shutters = (GameObject[])Field(slide, "m_shutterList");
        slide.CloseShutter();   // from hidden
        host.Run("wait 0.6");
        Assert.True(Shown(slide));
        Assert.All(shutters, s => Assert.Equal(Vector3.zero, s.transform.localPosition));
        slide.OpenShutter();
        host.Run("wait 0.6");
        Assert.False(Shown(slide));
        Assert.Equal(new Vector3(0, 1280, 0), shutters[0].transform.localPosition);

        var bubble = Place<DDBubbleShutterPanel>(host, "BubbleShutter");
        // Placing the bubble shutter makes it the singleton.
        Assert.Same(bubble, DDShutterPanel.Instance);   // the last shutter to wake
        var bubbles = (GameObject[])Field(bubble, "m_bubbleList");
        bubble.CloseShutter();
        host.Run("wait 0.6");
        // Closed, each bubble is scaled to 10; opened, each is scaled to 0 and the panel hidden.
        Assert.All(bubbles, b => Assert.Equal(Vector3.one * 10, b.transform.localScale));
        bubble.OpenShutter();
        host.Run("wait 0.6");
        Assert.False(Shown(bubble));
        Assert.All(bubbles, b => Assert.Equal(Vector3.zero, b.transform.localScale));

        // The pause panel's pop-up: it grows in while time stands still, and the panel closes once it has shrunk.
        var pause = DDPausePanel.Instance;
        // Opening the pause panel stops time, yet its body still grows to full size within 0.2
        // seconds.
        host.Run("click DDPausePanel Open");
        Transform body = ((GameObject)Field(pause, "m_bodyBase")).transform;
        Assert.Equal(0f, Time.timeScale);
        Assert.True(body.localScale.x < 1f);
        host.Run("wait 0.2");
        Assert.Equal(Vector3.one, body.localScale);
        host.Run("click DDBonusPanel Open");   // a popup over it closes while time stands still
        host.Closing("key Escape");
        Assert.False(Shown(DDBonusPanel.Instance));
        host.Run("key Escape");
        host.Run("wait 0.2");
        // After Escape the body shrinks, and the panel is hidden only once that has ended.
        Assert.True(Shown(pause) && body.localScale.x < 1f);
        host.Run("wait 0.2");
        Assert.False(Shown(pause));
        Assert.Equal("", host.Errors);
    }

    [Fact]
    public void TheClawSwingsBetweenItsAnglesShootsOnSpaceReturnsAndSwingsAgain()
    {
        using var host = new HostFixture();
        var hooker = Place<DDGachaMachineHooker>(host, "GachaMachine 0 5");
        var swing = (Transform)Field(hooker, "m_hookerBaseTransform");
        var hook = (Transform)Field(hooker, "m_hookTransform");
        float Angle() => swing.localRotation.eulerAngles.z;
        // Each of the 90 steps waits one frame of 0.03 seconds and records the swing angle.
        List<float> Swing()   // 90 frames of swinging, the angle after each
        {
            hooker.StartSwing();
            var seen = new List<float>();
            for (int i = 0; i < 90; i++)
            {
                host.Run("wait 0.03");
                seen.Add(Angle());
            }
            return seen;
        }
        var angles = Swing();
        // The swing turns back at 340 and at 200 degrees of the euler z angle, reaching both
        // within 90 frames.
        Assert.Equal(340f, angles.Max(), 2);
        Assert.Equal(200f, angles.Min(), 2);

        float shotAt = Angle();
        // Space shoots the hook: the swing stops at its angle and the hook moves out along its
        // local x.
        host.Run("key Space");
        host.Run("wait 0.3");
        Assert.Equal(shotAt, Angle());
        Assert.True(hook.localPosition.x > 2f);
        host.Run("key Space");   // while shooting: nothing
        float farthest = 0;
        Vector3 outAt = default;
        // At most 150 frames pass while the hook is out, and the world position of its farthest
        // point is kept.
        for (int i = 0; i < 150 && hook.localPosition.x != 0; i++)
        {
            if (hook.localPosition.x > farthest) (farthest, outAt) = (hook.localPosition.x, hook.position);
            host.Run("wait 0.03");
        }
        Assert.Equal(0f, hook.localPosition.x);   // back on the hook
        // At its farthest the hook has gone below y -6 or beyond x 3 either way.
        Assert.True(outAt.y < -6f || Math.Abs(outAt.x) > 3f);   // it went past the hook limits
        float back = Angle();
        host.Run("wait 0.3");
        Assert.NotEqual(back, Angle());   // swinging again

        // Wiring.Set returns the object it set on, so the two calls chain; with limits 0 and 180
        // the swing turns back at 0 and never goes past 180.
        Wiring.Set(Wiring.Set(hooker, "m_minHookSwingAngle", 0f), "m_maxHookSwingAngle", 180f);   // the default least angle
        angles = Swing();
        Assert.Equal(0f, angles.Min(), 2);   // it turns back at 0, not past it
        Assert.True(angles.Max() <= 180f);
        Assert.Equal("", host.Errors);
    }

    [Fact]
    public void GachaItemsShowTheirKindAndGoodsAndTheHeroDances()
    {
        using var host = new HostFixture();
        var goods = Place<DDGachaItem>(host, "GachaItem");
        var gold = Place<DDGachaItem>(host, "GachaItem");
        // A goods item shows only the third image, with the goods sprite at index 7 for Goods07; a
        // gold item shows only the first.
        goods.SetInfo(GachaItemTypes.GachaItemGoods, "Mouse", GoodsTypes.Goods07);
        gold.SetInfo(GachaItemTypes.GachaItemGold, "Gold");
        var images = (Image[])Field(goods, "m_itemImageList");
        Assert.Equal(new[] { false, false, true }, images.Select(i => i.enabled));
        Assert.Same(DDGoodsManager.Instance.GoodsSpriteList[7], images[2].sprite);
        Assert.Equal("Mouse", ((Text)Field(goods, "m_nameText")).text);
        Assert.Equal(new[] { true, false, false }, ((Image[])Field(gold, "m_itemImageList")).Select(i => i.enabled));

        var hero = Place<DDGachaHero>(host, "GachaHero");
        hero.StartDance(2);
        var animator = hero.GetComponent<Animator>();
        // StartDance stores the dance number in the animator's DanceSeq int while the state is
        // still Idle.
        Assert.Equal(2, ((Dictionary<string, int>)Field(animator, "m_ints"))["DanceSeq"]);
        Assert.True(animator.GetCurrentAnimatorStateInfo(0).IsName("Idle"));
    }

    [Fact]
    public void BulletTimeSlowsTheGameHoldsWhilePausedAndEnds()
    {
        using var host = new HostFixture();
        var bullet = Place<DDBulletTimeManager>(host, "BulletTime");
        // Bullet time halves the time scale.
        bullet.StartBulletTime(1f);
        host.Run("wait 0.1");
        Assert.Equal(0.5f, Time.timeScale);
        // A shorter request keeps the time left, which stays above 0.9 seconds.
        bullet.StartBulletTime(0.2f);   // shorter: the time left stays
        Assert.True(bullet.RemainBulletTime > 0.9f);
        host.Run("click DDPausePanel Open");
        float left = bullet.RemainBulletTime;
        host.Run("wait 2");
        // While paused the time scale is 0 and the time left does not run down.
        Assert.Equal((0f, left), (Time.timeScale, bullet.RemainBulletTime));
        host.Closing("key Escape");
        // Traced: about 0.9 seconds left, and one real second at half speed uses 0.5 of it, so the
        // game is still slowed; the next second ends it and the scale is back to 1.
        host.Run("wait 1");   // counted down in slowed time
        Assert.Equal(0.5f, Time.timeScale);
        host.Run("wait 1");
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void TheSpriteAndMecanimHelpersPlayStopAndReport()
    {
        using var host = new HostFixture();
        var sprite = (tk2dSpriteAnimator)Wiring.Make(typeof(tk2dSpriteAnimator), null, "Sprite");
        // A null animator or an unknown clip makes PlayAnimation return false.
        Assert.False(DDSpriteManager.PlayAnimation(null, "HitDust"));
        Assert.True(DDSpriteManager.PlayAnimation(sprite, "NinjaIdle"));
        Assert.True(DDSpriteManager.IsPlayingAnimation(sprite, "NinjaIdle"));
        Assert.False(DDSpriteManager.PlayAnimation(sprite, "Nothing"));
        // A failed play stops what was playing before.
        Assert.False(DDSpriteManager.IsPlayingAnimation(sprite));   // stopped first
        Assert.True(DDSpriteManager.HasAnimation(sprite, "HitDust") && !DDSpriteManager.HasAnimation(sprite, "Nothing"));
        int ended = 0;
        DDSpriteManager.PlayAnimation(sprite, "HitDust", (a, c) => ended++);
        // A play without a callback leaves the one already set, so it is called once when the clip
        // ends.
        DDSpriteManager.PlayAnimation(sprite, "HitDust");   // no callback: the one set stays
        host.Run("wait 0.3");
        Assert.Equal(1, ended);
        DDSpriteManager.ClearEndCallback(sprite);
        Assert.Null(sprite.AnimationCompleted);

        var animator = new GameObject("Body").AddComponent<Animator>();
        Assert.False(DDMecanimManager.HasAnimation(animator, "Run"));
        // An empty state name or a null animator makes PlayAnimation return false.
        Assert.False(DDMecanimManager.PlayAnimation(animator, "") || DDMecanimManager.PlayAnimation(null, "Run"));
        Assert.True(DDMecanimManager.PlayAnimation(animator, "Run"));
        Assert.True(DDMecanimManager.IsPlayingAnimation(animator, "Run"));
        Assert.False(DDMecanimManager.IsPlayingAnimation(animator, "Idle"));
        // Once the wait runs past the state's length, Run no longer counts as playing.
        host.Run("wait 1.1");   // past the state's length
        Assert.False(DDMecanimManager.IsPlayingAnimation(animator, "Run"));
    }

    [Fact]
    public void FsmBehavioursUrlsAndTheGearLeaveTintWork()
    {
        using var host = new HostFixture();
        var animator = new GameObject("Watcher").AddComponent<Animator>();
        var fsm = new DDActorFSM();
        // Entering a state stores the animator and its game object in the behaviour.
        fsm.OnStateEnter(animator, default, 0);   // as the animator sends it entering a state
        Assert.Same(animator, Field(fsm, "m_animator"));
        Assert.Same(animator.gameObject, Field(fsm, "m_gameObject"));
        var watching = new DDFSMOverWatcherWatching();
        animator.SetFloat("remainWatchTime", 0.05f);
        for (int i = 0; i < 3; i++)
        {
            EngineHost.RunFrame();
            // Each update takes one frame's 1/30 second off remainWatchTime: three frames take
            // 0.05 to -0.05.
            watching.OnStateUpdate(animator, default, 0);
        }
        Assert.Equal(0.05f - 3 / 30f, animator.GetFloat("remainWatchTime"), 4);   // on below zero
        var fsmManager = new GameObject("FSM").AddComponent<DDFSMManager>();
        fsmManager.m_playerHeroController = new RuntimeAnimatorController();
        fsmManager.m_enemyController = new RuntimeAnimatorController();
        // GetFSM gives the hero controller for the player camp, and the enemy controller for a
        // Hero in no camp.
        Assert.Same(fsmManager.m_playerHeroController, DDFSMManager.Instance.GetFSM(ActorCodes.Ninja, CampTypes.PlayerCamp));
        Assert.Same(fsmManager.m_enemyController, DDFSMManager.Instance.GetFSM(ActorCodes.Hero, CampTypes.NoCamp));

        foreach (MarketTypes market in Enum.GetValues<MarketTypes>())
            foreach (SalesCountryTypes country in Enum.GetValues<SalesCountryTypes>())
                Assert.DoesNotContain("", new[] { DDMarketDataManager.GetRatingUrl(market, country), DDMarketDataManager.GetInstallUrl(market, country) });
        // An unknown app id gives an empty string rather than throwing.
        Assert.Equal("", DDOtherAppsDataManager.GetInstallUrl("app99", MarketTypes.GooglePlay, SalesCountryTypes.Global));

        // includeInactive is true, so gear on every room, hidden rooms too, is checked for the
        // gray and white tints.
        var sprites = DDGearManager.Instance.gameObject.GetComponentsInChildren<SpriteRenderer>(true);   // every room's gear, hidden ones too
        DDGearManager.Instance.SetLeave(true);
        Assert.All(sprites, s => Assert.Equal(Color.gray, s.color));
        DDGearManager.Instance.SetLeave(false);
        Assert.All(sprites, s => Assert.Equal(Color.white, s.color));
    }
}
