/*
 * Checks single game parts in the Menu or in a level: the sound manager that lives through scene
 * changes, health and its bar, the house, effect sort orders and lifetimes, the skill ring, a
 * tapped boss, RunAnim's Spine clip, dragged icons and the refresh dialog. Most tests build a
 * level with Play.Game or Arena.Game, move time on with Arena.Wait and find objects by their clone
 * names.
 */
using Spine.Unity;
using UnityEngine;
using Xunit;

// Parts whose path a FightTest test already takes: ZombieBullet and LayerWapper (boss homing
// shot), StatBuff and TimeEffect (wolf's buff), EffectTakeDame (poison, thunder, chili fire).
public class PartsTest
{
    [Fact]
    public void SoundManagerIsKeptAcrossScenesClicksAndMutes()
    {
        Play.Menu();
        SoundManager sound = SoundManager.instance;
        // The mouse command sets where the click happens; the settings click plays click0 and
        // spawns ClickEffect at that point.
        Play.Do("mouse 1 2", "MenuMN settingClick true");
        Assert.Equal("click0", Play.Get<AudioSource>("UISound").clip.name);
        Assert.Equal(new Vector3(1, 2, 0), GameObject.Find("ClickEffect(Clone)").transform.position);

        Play.Do("SettingsUI SwipeMusicEvent");
        Assert.True(Play.Get<AudioSource>("BgMusic").mute);
        Assert.False(Play.Get<AudioSource>("UISound").mute);
        Play.Do("SettingsUI SwipeSoundEvent", "SettingsUI SwipeMusicEvent");
        Assert.True(Play.Get<AudioSource>("UISound").mute);
        Assert.False(Play.Get<AudioSource>("BgMusic").mute);
        Assert.False(Play.Get<AudioSource>("GamePlaySound").mute);

        Play.Team(1, 2, 3, 4, 6);
        Play.Do("MenuMN PlayClick", "scene Game", "wait 6");
        // Assert.True on a Unity object checks it is not destroyed; with Same it shows the Menu's
        // manager went on into the Game scene, where it plays game0.
        Assert.True(sound);
        Assert.Same(sound, SoundManager.instance);
        Assert.Equal("game0", Play.Get<AudioSource>("GamePlaySound").clip.name);
    }

    [Fact]
    public void HealthShowsDamageRegeneratesAndItsDeathKillsTheEnemy()
    {
        Arena.Game(data => { }, 1, 2, 3, 4, 6);
        // The slot 0 plant goes on tile 7 before boss 19 is spawned.
        Play.Plant(0, 7);
        GameObject boss = Arena.Spawn(19, 2, 3f);
        Health health = boss.GetComponent<Health>();
        Arena.Wait(2.4f);
        // By 2.4 s the boss has lost 25 of 1100, so the bar stands at 1075/1100 and the floating
        // text reads -25.
        Assert.Equal(1075f, health.health);
        Assert.Equal(1075f / 1100, Arena.Bar(boss), 3);
        Assert.Equal("-25", Play.Text("txtDamage"));
        // From 1097 regeneration stops at the 1100 maximum instead of passing it.
        health.health = 1097;
        Arena.Wait(2.9f);
        Assert.Equal(1100f, health.health);

        // At 20 health it dies within a second, which destroys the boss and leaves a Boom with
        // sorting order 13.
        health.health = 20;
        Arena.Wait(1f);
        Assert.False(boss);
        Assert.Equal(13, GameObject.Find("Boom(Clone)").GetComponent<SpriteRenderer>().sortingOrder);
    }

    [Fact]
    public void HouseGoesWhenItsHealthIsSpent()
    {
        Play.Game();
        GameObject house = GameObject.Find("GameFinsih");
        // 60 then 40 damage makes 100: the house stays after the first hit and is destroyed after
        // the second.
        house.SendMessage("TakenDamage", 60f);
        Arena.Wait(0.02f);
        Assert.True(house);
        house.SendMessage("TakenDamage", 40f);
        Arena.Wait(0.02f);
        Assert.False(house);
    }

    [Fact]
    public void EffectsTakeTheirLaneOrderAndGoAfterTheirTime()
    {
        Play.Game();
        // The slot 3 plant on tile 11 shoots a zombie in the row tagged Hang3, and both effects
        // take that row's sorting order 18.
        Play.Plant(3, 11);
        Arena.Spawn(13, 3, 2f);
        Arena.Wait(0.1f);
        GameObject shot = GameObject.Find("ShootEffect(Clone)");
        Assert.Equal(18, shot.GetComponent<ParticleSystemRenderer>().sortingOrder);
        Arena.Wait(1.7f);
        GameObject hit = GameObject.Find("BulletHit(Clone)");
        Assert.Equal(("Hang3", 18), (hit.tag, hit.GetComponent<ParticleSystemRenderer>().sortingOrder));
        // The shot effect is gone by 3.1 s while the hit stays, and the hit goes too by 4.9 s.
        Arena.Wait(1.3f);
        Assert.False(shot);
        Assert.True(hit);
        Arena.Wait(1.8f);
        Assert.False(hit);
    }

    [Fact]
    public void SkillMarkerRingTurnsWhileAnItemIsDraggedOverTheZombies()
    {
        Arena.Game(data => data.stackItems[3].soluong = 1, 1, 2, 3, 4, 6);
        GameObject zombie = Arena.Spawn(0, 2, 3f);
        // Pressing the item and dragging it over the zombie puts a SkillTarget with a ring on it.
        Play.Do("PlayManager ItemSkillDown 0", "mouse 3 0.3", "PlayManager ItemSkillDrag", "PlayManager ItemSkillDrag");
        Transform ring = Arena.Child(Arena.Child(zombie, "SkillTarget(Clone)"), "ring").transform;
        float angle = ring.rotation.eulerAngles.z;
        Arena.Wait(0.1f);
        // Over 0.1 s the ring turns back by 150 degrees; adding 360 and taking the remainder keeps
        // the expected angle in the 0 to 360 range that eulerAngles returns, e.g. 100 gives 310.
        Assert.Equal((angle - 150 + 360) % 360, ring.rotation.eulerAngles.z, 3);
    }

    [Fact]
    public void TappedBossSendsMoveAndItsAnimationStatePlaysOnce()
    {
        Play.Game();
        GameObject boss = Arena.Spawn(19, 1, 3f);
        Arena.Wait(0.1f);
        // Tapping sets move on track 1, played once, and prints Clicked; an Attack message then
        // replaces it with atk.
        Play.Do("Zombie19(Clone) OnMouseDown");
        Spine.TrackEntry clip = Arena.Spine(boss).state.GetCurrent(1);
        Assert.Equal(("move", false), (clip.animation, clip.loop));
        Assert.Contains("Clicked", Play.Screen.ToString());
        boss.SendMessage("Attack");
        clip = Arena.Spine(boss).state.GetCurrent(1);
        Assert.Equal(("atk", false), (clip.animation, clip.loop));
    }

    [Fact]
    public void RunAnimPlaysItsSpineClipOnEnteringTheState()
    {
        Play.Start();
        GameObject go = new GameObject("Animated");
        Animator animator = go.AddComponent<Animator>();
        SkeletonAnimation spine = go.AddComponent<SkeletonAnimation>();
        // RunAnim is called directly with an empty state info; it sets its clip on track 0,
        // looped, at its speed.
        new RunAnim { animation = "idle", speed = 0.5f }.OnStateEnter(animator, new AnimatorStateInfo(), 0);
        Spine.TrackEntry clip = spine.state.GetCurrent(0);
        Assert.Equal(("idle", true, 0.5f), (clip.animation, clip.loop, clip.timeScale));
    }

    [Fact]
    public void DraggedIconsShowTheSpriteOfTheirIdOnlyWhenItHasOne()
    {
        Arena.Game(data => data.stackItems[3].soluong = 1, 1, 2, 3, 4, 6);
        Play.Do("PlayManager ItemPlantClick 2", "PlayManager ItemSkillDown 0");
        ItemDrag plant = Play.Get<ItemDrag>("ItemDrag(Clone)");
        ItemDrop item = Play.Get<ItemDrop>("ItemSkill(Clone)");
        Assert.Equal(("plant3", "item3"), (plant.render.sprite.name, item.render.sprite.name));
        // Ids 16 and 5 leave both sprites as they were.
        plant.setId(16);
        item.setId(5);
        Assert.Equal(("plant3", "item3"), (plant.render.sprite.name, item.render.sprite.name));
    }

    [Fact]
    public void RefreshDialogOpensAndClosesByOkOrCancel()
    {
        Play.Menu();
        Play.Do("ShopMN ShowRefeshDialog", "RefeshDialog Cancel");
        Assert.False(Play.Shown("RefeshDialog"));
        Play.Do("RefeshDialog Show");
        Assert.True(Play.Shown("RefeshDialog"));
        Play.Do("RefeshDialog OkClick");
        Assert.False(Play.Shown("RefeshDialog"));
    }
}
