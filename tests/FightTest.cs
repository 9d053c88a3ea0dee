using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Puts given enemies in given lanes of a started level, as PlayManager.SwampZombie does.
internal static class Arena
{
    // A level whose save was edited in the (empty) Level scene, with no waves of its own.
    public static void Game(Action<PlayerData> edit, params int[] team)
    {
        Play.Menu();
        Play.Team(team);
        Play.Do("MenuMN PlayClick");
        Play.Edit(edit);
        Play.Do("scene Game", "wait 6");
        // PlayManager.instance is read only after the Game scene has loaded and the six-second
        // wait has passed; the list is private, so it is reached through Private.
        Private<List<int>>(PlayManager.instance, "zombiesData").Clear();
    }

    public static void Cheap(PlayerData data)
    {
        // Sets SoLaCay to 1 on every entry of data.cay; it is passed as the edit to Game.
        data.cay.ForEach(p => p.SoLaCay = 1);
    }

    /// <summary>
    /// Lanes count from 1, so lane 2 takes the y of SwampPoints[1] and gets the tag "Hang2". The
    /// enemy is also added to the private ZombieList, as the game keeps it for its own enemies.
    /// </summary>
    public static GameObject Spawn(int kind, int lane, float x)
    {
        PlayManager play = PlayManager.instance;
        GameObject enemy = UnityEngine.Object.Instantiate(play.ZombiesPrefab[kind]);
        enemy.transform.position = new Vector3(x, play.SwampPoints[lane - 1].position.y, 0);
        enemy.SetActive(true);
        enemy.tag = "Hang" + lane;
        enemy.SendMessage("SetHang", lane);
        Private<List<GameObject>>(play, "ZombieList").Add(enemy);
        return enemy;
    }

    /// <summary>
    /// GetField with NonPublic finds only fields declared on the target's runtime type, not private
    /// fields of its base classes; a name that is not found gives null, and GetValue then throws.
    /// </summary>
    public static T Private<T>(object target, string field)
    {
        return (T)target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
    }

    public static PlantBase Plant(int id)
    {
        // For example, id 3 looks for "Plant3(Clone)"; null means no such plant is alive.
        GameObject plant = GameObject.Find("Plant" + id + "(Clone)");
        return plant == null ? null : plant.GetComponent<PlantBase>();
    }

    public static float Bar(GameObject enemy)
    {
        // The fill of the first Image under the enemy is its health bar: 1 is full, and 0.75 means
        // a quarter has been lost.
        return enemy.GetComponentInChildren<Image>().fillAmount;
    }

    public static float X(GameObject go)
    {
        return go.transform.position.x;
    }

    public static SkeletonAnimation Spine(GameObject go)
    {
        return go.GetComponentInChildren<SkeletonAnimation>();
    }

    /// <summary>
    /// Looks only at direct children and returns the first whose name matches, or null.
    /// </summary>
    public static GameObject Child(GameObject parent, string name)
    {
        for (int i = 0; i < parent.transform.childCount; i++)
        {
            if (parent.transform.GetChild(i).name == name)
            {
                return parent.transform.GetChild(i).gameObject;
            }
        }
        return null;
    }

    public static void Wait(float seconds)
    {
        // Invariant formatting keeps 2.7 as "wait 2.7" under cultures that write a decimal comma.
        Play.Do(FormattableString.Invariant($"wait {seconds}"));
    }
}

public class FightTest
{
    [Fact]
    public void ShooterFiresOnlyAtAZombieInItsLane()
    {
        Play.Game();
        Play.Plant(0, 3);
        // The enemy in lane 2 must stay at a full bar and earn the lane-1 plant in cay[1] no
        // experience, because it is not in that plant's lane.
        GameObject other = Arena.Spawn(0, 2, 3f);
        Arena.Wait(3);
        Assert.Equal(1f, Arena.Bar(other));
        Assert.Equal(0, Play.Save().cay[1].kinhNghiem);

        GameObject zombie = Arena.Spawn(0, 1, 3f);
        // an enemy's hit effect in the lane is no target
        GameObject hit = UnityEngine.Object.Instantiate(Arena.Private<GameObject>(zombie.GetComponent<ZombieBase>(), "AttackEffect"));
        // The effect sits 1 unit nearer the shooter than the zombie and carries the same lane tag,
        // so a shot that struck it would leave the zombie's bar full.
        hit.transform.position = zombie.transform.position - new Vector3(1, 0, 0);
        hit.tag = zombie.tag;
        hit.SetActive(true);
        Arena.Wait(3);
        // After 3 s the zombie has lost a quarter of its bar, txtDamage shows the last hit as -25,
        // and the plant in cay[1] holds 5 experience.
        Assert.Equal(0.75f, Arena.Bar(zombie), 3);
        Assert.Equal("-25", Play.Text("txtDamage"));
        Assert.Equal(5, Play.Save().cay[1].kinhNghiem);
        Assert.Equal(1f, Arena.Bar(other));
    }

    [Fact]
    public void LifeStealPierceSlowAndPushBackBulletsHurtWithTheirEffect()
    {
        Arena.Game(Arena.Cheap, 1, 3, 4, 5, 6);
        for (int slot = 1; slot <= 4; slot++)
        {
            // Slots 1 to 4 of team 1, 3, 4, 5, 6 put plants 3 to 6 on tiles 3, 7, 11 and 15, one
            // in each lane, facing stolen, row, pushed and slowed in lanes 1 to 4.
            Play.Plant(slot, slot * 4 - 1);
        }
        for (int i = 0; i < 4; i++)
        {
            // Each tap takes 5 hp (see the tapped-plants test), so plant 3 drops from 150, its hp
            // in the boss test, to 130. The 145 checked below is therefore 15 hp won back by life
            // steal.
            Play.Do("Plant3(Clone) OnMouseDown");
        }
        GameObject stolen = Arena.Spawn(0, 1, 2f);
        GameObject[] row = { Arena.Spawn(0, 2, 1.5f), Arena.Spawn(0, 2, 2.5f), Arena.Spawn(0, 2, 3.5f), Arena.Spawn(0, 2, 4.5f) };
        GameObject pushed = Arena.Spawn(0, 3, 2f);
        GameObject slowed = Arena.Spawn(0, 4, 2f);
        // Fixes the random draws of the next wait so the bars and moves below repeat from run to
        // run.
        UnityEngine.Random.InitState(1);
        Arena.Wait(2.7f);
        Assert.Equal(0.7f, Arena.Bar(stolen), 3);
        Assert.Equal(145f, Arena.Plant(3).hp);
        // The piercing shots reach the first three zombies of the row by 2.7 s, leaving the fourth
        // untouched.
        Assert.Equal(new[] { 0.68f, 0.68f, 0.68f, 1f }, row.Select(z => (float)Math.Round(Arena.Bar(z), 3)));
        Assert.Equal(0.75f, Arena.Bar(pushed), 3);
        // A normal walk is -0.15 per 0.5 s, so +0.15 means pushed back, and -0.075 is half speed,
        // matching the Spine timeScale of 0.5 and the slow colour.
        Assert.Equal(0.15f, Moved(pushed), 2);
        Assert.Equal(-0.075f, Moved(slowed), 3);
        Assert.Equal(0.5f, Arena.Spine(slowed).timeScale);
        Assert.Equal(PlayManager.instance.colorSlow, Arena.Spine(slowed).skeleton.color);

        Arena.Wait(1.2f);
        // 1.2 s later the slow has run out: full Spine speed, white colour and a normal walk
        // again.
        Assert.Equal(1f, Arena.Spine(slowed).timeScale);
        Assert.Equal(Color.white, Arena.Spine(slowed).skeleton.color);
        Assert.Equal(-0.15f, Moved(slowed), 2);
        Assert.Equal(-0.15f, Moved(pushed), 2);
        UnityEngine.Random.InitState(0);
        // With seed 0 the later hits take the bar down to 0.5 while the zombie keeps walking at
        // -0.15, so these draws give no push back.
        Arena.Wait(1.5f);
        Assert.Equal(0.5f, Arena.Bar(pushed), 3);
        Assert.Equal(-0.15f, Moved(pushed), 2);
    }

    /// <summary>
    /// Lets 0.5 s pass and returns the change in x. At a normal walk that is -0.15, which is 0.3
    /// units a second.
    /// </summary>
    private static float Moved(GameObject enemy)
    {
        float x = Arena.X(enemy);
        Arena.Wait(0.5f);
        return Arena.X(enemy) - x;
    }

    [Fact]
    public void ChainBulletRetargetsAndPoisonTicksFiveTimes()
    {
        Arena.Game(Arena.Cheap, 1, 2, 7, 8, 9);
        // Plant 7 goes to tile 3 in lane 1 and plant 8 to tile 15 in lane 4.
        Play.Plant(2, 3);
        Play.Plant(3, 15);
        // The chained enemies alternate between lanes 1 and 2, so only a bullet that jumps between
        // lanes can touch the lane-2 ones.
        GameObject[] chained = { Arena.Spawn(0, 1, 1f), Arena.Spawn(0, 2, 2.5f), Arena.Spawn(0, 1, 3.5f), Arena.Spawn(0, 2, 4.5f) };
        GameObject poisoned = Arena.Spawn(13, 4, 1f);
        GameObject near = Arena.Spawn(0, 3, 1.2f);
        Arena.Wait(2.4f);
        Assert.Equal(new[] { 0.7f, 0.7f, 0.7f, 1f }, chained.Select(z => (float)Math.Round(Arena.Bar(z), 3)));
        // Kind 13's bar is read as hp out of 620 throughout these tests, so 592/620 means 28 hp
        // lost to poison by 2.4 s.
        Assert.Equal(592f / 620, Arena.Bar(poisoned), 3);
        Assert.Equal(PlayManager.instance.colorPosions, Arena.Spine(poisoned).skeleton.color);
        Assert.Equal(1f, Arena.Bar(near));

        Arena.Wait(4.8f);
        // near's bar is full at 2.4 s, is at 0.72 by 7.2 s, and is still 0.72 another 1.4 s later.
        Assert.Equal(0.72f, Arena.Bar(near), 3);
        // Once the poison has ended, the skeleton colour is white again.
        Assert.Equal(Color.white, Arena.Spine(poisoned).skeleton.color);
        Arena.Wait(1.4f);
        Assert.Equal(0.72f, Arena.Bar(near), 3);
    }

    [Fact]
    public void ThunderBulletStunsItsTargetAndHitsAroundInItsLane()
    {
        Arena.Game(Arena.Cheap, 1, 2, 3, 4, 9);
        Play.Plant(4, 15);
        GameObject struck = Arena.Spawn(13, 4, 1f);
        GameObject next = Arena.Spawn(13, 4, 1.8f);
        GameObject other = Arena.Spawn(13, 3, 1f);
        Arena.Wait(1.5f);
        // By 1.5 s the thunder bullet has taken 30 of 620.
        Assert.Equal(590f / 620, Arena.Bar(struck), 3);
        float x = Arena.X(struck);
        Arena.Wait(0.6f);
        // The same x 0.6 s later shows the struck enemy is stunned, and in that time it lost 15
        // more. The lane-4 neighbour 0.8 units behind lost 15, while lane 3's enemy lost nothing.
        Assert.Equal(x, Arena.X(struck));
        Assert.Equal(575f / 620, Arena.Bar(struck), 3);
        Assert.Equal(605f / 620, Arena.Bar(next), 3);
        Assert.Equal(1f, Arena.Bar(other));
        Assert.Equal("Hang4", GameObject.Find("ThunderSub(Clone)").tag);
        Arena.Wait(0.5f);
        // After the stun, the enemy walks left again.
        Assert.True(Arena.X(struck) < x);
    }

    [Fact]
    public void TappedPlantsTakeFiveAndTheHealerHealsItsLaneAndDropsALeaf()
    {
        Arena.Game(Arena.Cheap, 0, 1, 2, 3, 4);
        Play.Plant(0, 3);
        Play.Plant(1, 2);
        Play.Plant(2, 7);
        Play.Do("Plant0(Clone) OnMouseDown", "Plant0(Clone) OnMouseDown", "Plant0(Clone) OnMouseDown", "Plant0(Clone) OnMouseDown",
            "Plant1(Clone) OnMouseDown", "Plant1(Clone) OnMouseDown", "Plant2(Clone) OnMouseDown");
        // Four taps of 5 take plant 0 from 120 to 100, which is 100/120 of its bar.
        Assert.Equal(100f, Arena.Plant(0).hp);
        Assert.Equal(100f / 120, Arena.Plant(0).imageBar.fillAmount, 3);

        Arena.Wait(4f);
        // Four seconds later the tapped plants have gained hp.
        Assert.Equal(112f, Arena.Plant(0).hp);
        Assert.Equal(130f, Arena.Plant(1).hp);
        Assert.Equal(345f, Arena.Plant(2).hp);
        Assert.Equal("12", Play.Text("txtLeaf"));
        Play.Do("Leaf(Clone) OnMouseDown", "wait 0.4");
        // The clicked leaf raises txtLeaf from 12 to 17 within 0.4 s.
        Assert.Equal("17", Play.Text("txtLeaf"));
    }

    [Fact]
    public void PlantExperienceRaisesItsLevelInTheSave()
    {
        // The numbers fit 5 experience a hit and a level step of 100 at level 0 and 120 at level
        // 1. 95+5 = 100 keeps level 0, and one more hit gives 105, which is level 1 with 5 over.
        // 118+5 = 123 gives level 2 with 3 over.
        Arena.Game(data =>
        {
            data.cay[1].kinhNghiem = 95;
            data.cay[3].level = 1;
            data.cay[3].kinhNghiem = 118;
        }, 1, 2, 3, 4, 6);
        Play.Plant(0, 3);
        Play.Plant(2, 7);
        Arena.Spawn(13, 1, 3f);
        Arena.Spawn(13, 2, 3f);
        Arena.Wait(0.5f);
        PlantData first = Play.Save().cay[1];
        PlantData twice = Play.Save().cay[3];
        Assert.Equal((0, 100), (first.level, first.kinhNghiem));
        Arena.Wait(4f);
        Assert.Equal((1, 5), (Play.Save().cay[1].level, Play.Save().cay[1].kinhNghiem));
        Assert.Equal((2, 3), (twice.level, twice.kinhNghiem));
    }

    [Fact]
    public void ChiliCountsDownThenBurnsAroundItAndIsRemoved()
    {
        Arena.Game(data => { }, 1, 2, 3, 4, 10);
        Play.Plant(4, 2);
        Arena.Wait(0.1f);
        int count = int.Parse(Play.Text("OtQuy"));
        Arena.Wait(1f);
        // In one second the OtQuy countdown falls by 50.
        Assert.Equal(count - 50, int.Parse(Play.Text("OtQuy")));

        Arena.Wait(9.5f);
        // The enemies are placed after the countdown: near in the chili's lane, side one lane
        // over, far 1.6 units further than near in the same lane.
        GameObject near = Arena.Spawn(13, 1, -0.6f);
        GameObject side = Arena.Spawn(13, 2, -1.6f);
        GameObject far = Arena.Spawn(13, 1, 1f);
        Arena.Wait(2f);
        Assert.Null(Arena.Plant(10));
        // near and side each lose 250 of 620, far loses nothing, the chili is gone, and the
        // collider of its tile Odat2 is enabled again.
        Assert.Equal(370f / 620, Arena.Bar(near), 3);
        Assert.Equal(370f / 620, Arena.Bar(side), 3);
        Assert.Equal(1f, Arena.Bar(far));
        Assert.True(GameObject.Find("Odat2").GetComponent<CircleCollider2D>().enabled);
    }

    [Fact]
    public void ZombieStopsAndHitsAPlantThroughItsShieldUntilItDiesAndFreesTheTile()
    {
        Arena.Game(data => { }, 1, 2, 3, 4, 6);
        Play.Plant(1, 3);
        for (int i = 0; i < 64; i++)
        {
            // 64 taps of 5 take 320 hp, leaving plant 2 low enough to die within the test.
            Play.Do("Plant2(Clone) OnMouseDown");
        }
        PlantBase plant = Arena.Plant(2);
        plant.hpBoots = 10;
        GameObject zombie = Arena.Spawn(13, 1, 0.5f);
        Arena.Wait(2.7f);
        // The shield hpBoots is used up first, and hits go on into hp.
        Assert.Equal((22f, 0f), (plant.hp, plant.hpBoots));
        float x = Arena.X(zombie);
        // frozen while it hits, it hits again once the freeze ends
        zombie.SendMessage("TakeDebuf", 3);
        // A freeze of 3 passed through TakeDebuf holds off any hit for 7 s; the next second one
        // hit takes hp from 22 to 4 while the zombie stays at x.
        Arena.Wait(7f);
        Assert.Equal(22f, plant.hp);
        Arena.Wait(1f);
        Assert.Equal(4f, plant.hp);
        Assert.Equal(x, Arena.X(zombie));
        // The collider of tile Odat3 stays disabled while the plant stands on it.
        Assert.False(GameObject.Find("Odat3").GetComponent<CircleCollider2D>().enabled);

        Arena.Wait(2f);
        // Once the plant is dead, its tile is free again, the zombie walks on, and a new plant on
        // tile 3 stands at x -0.8.
        Assert.Null(Arena.Plant(2));
        Assert.True(GameObject.Find("Odat3").GetComponent<CircleCollider2D>().enabled);
        Arena.Wait(1.5f);
        Assert.True(Arena.X(zombie) < x);
        Play.Plant(1, 3);
        Assert.Equal(-0.8f, Arena.X(Arena.Plant(2).gameObject), 3);
    }

    [Fact]
    public void BossesShootHomeBlastTilesAndStandAfterAHit()
    {
        Arena.Game(Arena.Cheap, 1, 2, 3, 4, 6);
        Play.Plant(1, 3);
        Play.Plant(0, 7);
        Play.Plant(2, 11);
        Play.Plant(3, 15);
        UnityEngine.Random.InitState(1);
        Arena.Spawn(14, 1, 3.5f);
        Arena.Spawn(15, 2, 2.5f);
        Arena.Spawn(16, 3, 2.5f);
        GameObject trau = Arena.Spawn(18, 4, 0.5f);
        var clips = new List<string>();
        var flight = new List<float>();
        var blasts = new Dictionary<GameObject, string>();
        SpriteRenderer sprite = null;
        // 300 steps of 0.02 s sample 6 s: the change of track-1 clip for trau, with "*" for a
        // looping one, the x of the boss bullet in each frame, and each blast seen under a tile. A
        // blast is keyed by its object, so it counts once however long it lasts.
        for (int i = 0; i < 300; i++)
        {
            Arena.Wait(0.02f);
            string clip = Arena.Spine(trau).state.GetCurrent(1).animation + (Arena.Spine(trau).state.GetCurrent(1).loop ? "*" : "");
            if (clips.LastOrDefault() != clip)
            {
                clips.Add(clip);
            }
            GameObject bullet = GameObject.Find("BossBullet(Clone)");
            if (bullet != null)
            {
                sprite = bullet.GetComponentInChildren<SpriteRenderer>();
                flight.Add(Arena.X(bullet));
            }
            foreach (GameObject tile in PlayManager.instance.ListOdat)
            {
                GameObject blast = Arena.Child(tile, "Blast(Clone)");
                if (blast != null)
                {
                    blasts[blast] = blast.tag + tile.name;
                }
            }
        }
        Assert.Equal(7, sprite.sortingOrder);
        Assert.True(sprite.GetComponent<Animator>().GetBool("hit"));
        Assert.Null(GameObject.Find("BossBullet(Clone)"));
        Assert.True(flight.Count > 100);
        // Equal to its own descending order means the bullet's x never grew; it flew for over 100
        // frames and ended at -0.8, plant 2's tile-3 x.
        Assert.Equal(flight.OrderByDescending(x => x), flight);
        Assert.Equal(-0.8f, flight.Last(), 3);
        Assert.Equal(320f, Arena.Plant(2).hp);

        // The first five characters of tag plus tile name are the lane tag, so "Hang2Odat7" counts
        // as "Hang2". Three blasts fell in each of lanes 2 and 3.
        Assert.Equal(new[] { 3, 3 }, blasts.Values.GroupBy(at => at.Substring(0, 5)).OrderBy(g => g.Key).Select(g => g.Count()));
        // Each blast on the plant's own tile costs it 30 hp: plant 1 starts from 130 on Odat7,
        // plant 3 from 150 on Odat11.
        Assert.Equal(130f - 30 * blasts.Values.Count(at => at == "Hang2Odat7"), Arena.Plant(1).hp);
        Assert.Equal(150f - 30 * blasts.Values.Count(at => at == "Hang3Odat11"), Arena.Plant(3).hp);

        // trau walks in a loop, attacks, stands in a loop after the hit, then attacks again.
        Assert.Equal(new[] { "move*", "atk", "stand*", "atk" }, clips.Take(4));
        Assert.Equal(134f, Arena.Plant(4).hp);
    }

    // bosses of the given kinds, one a lane, each in front of a cactus on the last tile of its lane
    private static GameObject[] Fighting(params int[] kinds)
    {
        Arena.Game(Arena.Cheap, 1, 2, 3, 4, 6);
        for (int i = 0; i < kinds.Length; i++)
        {
            // The cactus (slot 1, plant 2) goes on tiles 3, 7, 11 and 15. Bosses spawn at x -0.3,
            // just in front of the cactus at -0.8.
            Play.Plant(1, i * 4 + 3);
            Arena.Wait(4.5f);
        }
        return kinds.Select((kind, i) => Arena.Spawn(kind, i + 1, -0.3f)).ToArray();
    }

    // how many times each boss starts a clip whose name begins so, in the given time
    private static int[] Starts(GameObject[] bosses, string clip, float seconds)
    {
        // The stub makes a new TrackEntry on each SetAnimation and TrackEntry keeps reference
        // equality, so the set counts each start once, even when the same clip starts again. Every
        // boss must have a clip on track 1, or entry is null and the loop throws.
        var seen = new HashSet<Spine.TrackEntry>();
        int[] starts = new int[bosses.Length];
        for (float t = 0; t < seconds; t += 0.02f)
        {
            Arena.Wait(0.02f);
            for (int i = 0; i < bosses.Length; i++)
            {
                Spine.TrackEntry entry = Arena.Spine(bosses[i]).state.GetCurrent(1);
                if (entry.animation.StartsWith(clip) && seen.Add(entry))
                {
                    starts[i]++;
                }
            }
        }
        return starts;
    }

    [Fact]
    public void BossesUseTheirSkillAgainAfterThreeSecondsOfFighting()
    {
        // pig and rhino
        GameObject[] bosses = Fighting(15, 16);
        // In 9 s each boss starts atk2 twice.
        Assert.Equal(new[] { 2, 2 }, Starts(bosses, "atk2", 9f));
    }

    [Fact]
    public void BossesFrozenWhileFightingFightAgainWhenTheFreezeEnds()
    {
        // Each group gets a fresh level through Fighting, four bosses in the first and three in
        // the second.
        foreach (int[] kinds in new[] { new[] { 14, 15, 16, 17 }, new[] { 18, 19, 20 } })
        {
            GameObject[] bosses = Fighting(kinds);
            Arena.Wait(1f);
            foreach (GameObject boss in bosses)
            {
                boss.SendMessage("TakeDebuf", 3);
            }
            Arena.Wait(6.5f);
            // The "atk" prefix also matches atk2, so any attack clip counts.
            Assert.All(Starts(bosses, "atk", 3f), count => Assert.True(count > 0));
        }
    }

    [Fact]
    public void WolfBuffsEveryZombieAttackForItsTimeThenTakesItBack()
    {
        Arena.Game(Arena.Cheap, 1, 2, 3, 4, 6);
        Play.Plant(0, 3);
        Play.Plant(1, 7);
        GameObject zombie = Arena.Spawn(0, 2, 0.5f);
        Arena.Wait(2.6f);
        GameObject wolf = Arena.Spawn(17, 1, 0.2f);
        // The wolf and last arrive 2.6 s after the lane-2 zombie, which by then faces plant 2 on
        // tile 7.
        GameObject last = Arena.Spawn(0, 4, 4f);
        // the last one in the list dies while the buff waits to reach it
        Arena.Wait(2.3f);
        // 1000 damage is sent to kill last while the buff is under way.
        last.SendMessage("TakenDamage", 1000f);
        Arena.Wait(1.7f);
        Assert.DoesNotContain("error:", Play.Screen.ToString());
        // With the buff under way, plant 2 is at 334 hp, and both the zombie and the wolf show an
        // active BuffEffect child.
        Assert.Equal(334f, Arena.Plant(2).hp);
        Assert.True(Arena.Child(zombie, "BuffEffect(Clone)").activeSelf);
        Assert.True(Arena.Child(wolf, "BuffEffect(Clone)").activeSelf);

        Arena.Wait(10.4f);
        // Assert.Multiple runs both checks and reports every failure. A missing BuffEffect child
        // counts as not active.
        Assert.Multiple(
            () => Assert.Equal(305.2f, Arena.Plant(2).hp, 3),
            () => Assert.False(Arena.Child(zombie, "BuffEffect(Clone)")?.activeSelf ?? false));
    }

    [Fact]
    public void SlowPushBackPoisonThunderAndFreezeOnABossEndAfterTheirTimes()
    {
        Arena.Game(data => { }, 1, 2, 3, 4, 6);
        GameObject croc = Arena.Spawn(20, 3, 4f);
        Health health = croc.GetComponent<Health>();
        Transform body = Arena.Spine(croc).transform;
        Arena.Wait(0.1f);
        UnityEngine.Random.InitState(1);
        croc.SendMessage("RollBack");
        croc.SendMessage("EffectPosion", 4f);
        // RollBack pushes the croc 0.15 back in 0.5 s and flips its Spine body to localScale.x -1;
        // 1.2 s later it walks at -0.15 facing the other way again.
        Assert.Equal(0.15f, Moved(croc), 2);
        Assert.Equal(-1f, body.localScale.x);
        Arena.Wait(1.2f);
        Assert.Equal(-0.15f, Moved(croc), 2);
        Assert.Equal(1f, body.localScale.x);

        croc.SendMessage("Slow");
        // Slow halves the walk to -0.075 per 0.5 s. Later the walk is normal again, the colour is
        // white, and health holds at 1180 for another 0.5 s.
        Assert.Equal(-0.075f, Moved(croc), 3);
        Arena.Wait(2.7f);
        Assert.Equal(-0.15f, Moved(croc), 2);
        Assert.Equal(1180f, health.health);
        Assert.Equal(Color.white, Arena.Spine(croc).skeleton.color);
        Arena.Wait(0.5f);
        Assert.Equal(1180f, health.health);

        croc.SendMessage("ThunderBoild", 10f);
        // ThunderBoild takes its 10 at once and the croc stands still for that half second,
        // walking again after 0.6 s.
        Assert.Equal(1170f, health.health);
        Assert.Equal(0f, Moved(croc));
        Arena.Wait(0.6f);
        Assert.Equal(-0.15f, Moved(croc), 2);

        croc.SendMessage("TakeDebuf", 3);
        Arena.Wait(0.6f);
        // The croc stands still 0.6 to 1.1 s and again 5.6 to 6.1 s after TakeDebuf, showing
        // DongBang. It walks from 6.6 s with DongBang inactive.
        Assert.Equal(0f, Moved(croc));
        Arena.Wait(4.5f);
        Assert.True(Arena.Child(croc, "DongBang(Clone)").activeSelf);
        Assert.Equal(0f, Moved(croc));
        Arena.Wait(0.5f);
        Assert.Equal(-0.15f, Moved(croc), 2);
        Assert.False(Arena.Child(croc, "DongBang(Clone)").activeSelf);
    }
}
