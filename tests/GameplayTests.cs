/*
 * Drives the example's scene through frames, clicks, held fire, key presses, pickups and waits,
 * then checks ammo, enemy health, score, hearts, stims, pause and time scale. Each test builds a
 * new Scene and reads its state through that object's fields or the static Scene lookups.
 * GameplayTests covers weapons, kills, stims and the UI sample. EnemyStateTests follows enemies as
 * they walk up, attack and spawn.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Each test plays one part of the game through the example's scene.
public class GameplayTests
{
    /// <summary>
    /// Joins one letter per heart, from heart 1 up to count, so Hearts(5) gives a five-letter
    /// string such as "FFFFH".
    /// </summary>
    internal static string Hearts(int count) => string.Concat(Enumerable.Range(1, count).Select(Scene.Heart));

    /// <summary>
    /// Single throws unless there is exactly one enemy, so any test that uses this expects one
    /// enemy at that moment.
    /// </summary>
    static EnemyHealth Enemy => Scene.Enemies.Single();

    [Fact]
    public void PistolShootsOncePerDelayAndReloadsAfterASecond()
    {
        var scene = new Scene();
        scene.Frame();
        // One pistol shot takes the enemy from 100 to 80 health and the magazine from 6 to 5.
        scene.Click();
        Assert.Equal(80, Enemy.health);
        Assert.Equal(5, scene.pistol.bullets);
        // This click comes straight after the first, within the shooting delay, so nothing
        // changes.
        scene.Click();
        Assert.Equal(80, Enemy.health);
        Assert.Equal(5, scene.pistol.bullets);

        scene.Key("r");
        // 0.98 s is just short of the second-long reload: the magazine reads 0 while reloading,
        // and the next frame completes it.
        scene.Wait(0.98f);
        Assert.Equal(0, scene.pistol.bullets);
        scene.Frame();
        Assert.Equal(6, scene.pistol.bullets);
        Assert.Equal(6, scene.pistol.bulletBackup);

        // A reload cut off by switching away can be started again.
        scene.Click();
        scene.Key("r");
        // Keys 2 and then 1 switch away and back mid-reload; the second r starts the reload again,
        // and a full second later the magazine is full.
        scene.Key("2");
        scene.Key("1");
        scene.Key("r");
        scene.Wait(1f);
        Assert.Equal(6, scene.pistol.bullets);
        Assert.Equal(0, scene.pistol.bulletBackup);
    }

    [Fact]
    public void RifleRepeatsEveryShootingDelayWhileHeld()
    {
        var scene = new Scene("ar");
        scene.Frame();
        scene.Key("2");
        // Holding for 0.08 s fires once, on the press. Another 0.14 s fires twice more, so three
        // rifle hits take the enemy from 100 to 40 health, 20 per hit.
        scene.Hold(0.08f);
        Assert.Equal(29, scene.rifle.bullets);
        scene.Hold(0.14f);
        Assert.Equal(27, scene.rifle.bullets);
        Assert.Equal(40, Enemy.health);

        // Switching away and back cuts off the first reload; the second r fills the magazine to 30
        // within 0.6 s.
        scene.Key("r");
        scene.Key("1");
        scene.Key("2");
        scene.Key("r");
        scene.Wait(0.6f);
        Assert.Equal(30, scene.rifle.bullets);
        Assert.Equal(60, scene.rifle.bulletBackup);
    }

    [Fact]
    public void ShotgunHitsWithinRangeReloadsAndEjectsTwoShells()
    {
        var scene = new Scene();
        scene.Frame();
        scene.Key("2");
        // At the enemy's starting distance the shot empties the magazine but leaves health at 100;
        // at z=10 the same shot kills.
        scene.Click();
        Assert.Equal(100, Enemy.health);
        Assert.Equal(0, scene.shotgun.bullets);
        // An empty shotgun reloads by itself: within 0.6 s two rounds move from the reserve of 8
        // to the magazine, leaving 6.
        scene.Wait(0.6f);
        Assert.Equal(2, scene.shotgun.bullets);
        Assert.Equal(6, scene.shotgun.bulletBackup);

        scene.Wait(1f);
        EnemyHealth enemy = Enemy;
        enemy.transform.position = new Vector3(0, 0, 10);
        scene.Click();
        Assert.Equal(0, enemy.health);
        Assert.Equal(0, scene.shotgun.bullets);
        // Two shells exist 0.44 s after the killing shot and four after the next frame, two per
        // shot fired; the shell that Find returns must be moving faster than 4.9.
        scene.Wait(0.44f);
        Assert.Equal(2, Scene.Count("Shell"));
        scene.Frame();
        Assert.Equal(4, Scene.Count("Shell"));
        Assert.True(Scene.Find("Shell").GetComponent<Rigidbody>().velocity.magnitude > 4.9f);
    }

    [Fact]
    public void ProjectileGunFiresWhileHeldAndNotWhilePaused()
    {
        var scene = new Scene("projectile");
        scene.Frame();
        scene.Key("2");
        // Holding for 0.52 s fires two projectiles, one on the press and one about half a second
        // later, each launched at 100 along z.
        scene.Hold(0.52f);
        Assert.Equal(2, Scene.Count("Projectile"));
        Assert.Equal(100, Scene.Find("Projectile").GetComponent<Rigidbody>().velocity.z);
        // After 4.5 s more only the later projectile remains, and 0.5 s after that both are gone,
        // which fits a life of about five seconds.
        scene.Wait(4.5f);
        Assert.Equal(1, Scene.Count("Projectile"));
        scene.Wait(0.5f);
        Assert.Equal(0, Scene.Count("Projectile"));

        // Escape pauses the game, and holding fire while paused launches nothing.
        scene.Key("esc");
        scene.Hold(1f);
        Assert.Equal(0, Scene.Count("Projectile"));

        // Switching away mid-burst leaves the gun able to fire again.
        scene.Key("esc");
        scene.Wait(1f);
        scene.Hold(0.1f);
        // Switching to weapon 1 and back to 2 mid-burst must not leave the gun stuck, so the next
        // hold fires twice again.
        scene.Key("1");
        scene.Key("2");
        scene.Hold(0.1f);
        Assert.Equal(2, Scene.Count("Projectile"));
    }

    [Fact]
    public void WeaponKeysSwitchTheWeaponAndItsAmmoImages()
    {
        var scene = new Scene();
        scene.Frame();
        Assert.True(Scene.Find("PistolAmmoImage").activeSelf);
        // Key 2 makes the AR and its ammo images active and hides the pistol's; key 1 swaps them
        // back.
        scene.Key("2");
        Assert.False(scene.weapons.Pistol.activeSelf);
        Assert.True(scene.weapons.AR.activeSelf);
        Assert.True(Scene.Find("ARBackupAmmoImage").activeSelf);
        Assert.False(Scene.Find("PistolAmmoImage").activeSelf);
        scene.Key("1");
        Assert.True(scene.weapons.Pistol.activeSelf);
        Assert.False(scene.weapons.AR.activeSelf);
        Assert.True(Scene.Find("PistolBackupAmmoImage").activeSelf);
        Assert.False(Scene.Find("ARAmmoImage").activeSelf);
    }

    [Fact]
    public void EnemyDeathScoresGivesAmmoAndHealthAndSpawnsAnother()
    {
        var scene = new Scene();
        scene.Frame();
        EnemyHealth first = Enemy;
        // The enemy is killed at z=12, and the next one is expected at z=20. The kill scores 100
        // and adds to the pistol and shotgun reserves; the asserts give ranges for those two
        // amounts because the drop varies.
        first.transform.position = new Vector3(0, 0, 12);
        first.health = 0;
        scene.Frame();
        Assert.True(first == null);
        Assert.Equal(20, Enemy.transform.position.z);
        Assert.Equal(100, scene.menu.GetComponent<Score>().scoreValue);
        Assert.InRange(scene.pistol.bulletBackup, 17, 18);
        Assert.Contains(scene.shotgun.bulletBackup, new[] { 10, 12 });
        Assert.Equal(100, scene.health.CurrentHealth);

        // Two presses of e select the health stim, so the next kill also adds 10 health, taking
        // 100 to 110.
        scene.Key("e");
        scene.Key("e");
        Enemy.health = 0;
        scene.Frame();
        scene.Frame();
        Assert.Equal(110, scene.health.CurrentHealth);
        Assert.Equal(200, scene.menu.GetComponent<Score>().scoreValue);
    }

    [Fact]
    public void HeartsShowTheHealthAndPEmptiesThem()
    {
        var scene = new Scene();
        scene.Frame();
        // At 90 health the five hearts read four F and one H. Pressing p sets all five to E, and
        // the next frame finds the player dead.
        scene.health.CurrentHealth = 90;
        scene.Frame();
        Assert.Equal("FFFFH", Hearts(5));
        scene.Key("p");
        Assert.Equal("EEEEE", Hearts(5));
        scene.Frame();
        Assert.True(scene.health.isDead);
    }

    [Fact]
    public void StartStimBlindsUntilThePickup()
    {
        var scene = new Scene();
        scene.Frame();
        // At 50 health the blind system turns on within a second and stays on until the pickup,
        // which restores health to 100.
        scene.health.CurrentHealth = 50;
        scene.Wait(1f);
        Assert.True(scene.startStim.blindsystem.activeSelf);
        scene.Pickup();
        scene.Frame();
        Assert.Equal(100, scene.health.CurrentHealth);
        Assert.False(scene.startStim.blindsystem.activeSelf);
    }

    [Fact]
    public void StimKeysStepBetweenTheEndsButNotWhilePaused()
    {
        var scene = new Scene();
        scene.Frame();
        // q and e step the selection between MoveStim in box 1 and HealthStim in box 3; the third
        // e finds it already at the end, so it stays there.
        scene.Key("q");
        Assert.True(scene.stims.MoveStim.activeSelf);
        Assert.True(Scene.Find("SelectorBox1").activeSelf);
        scene.Key("e");
        scene.Key("e");
        scene.Key("e");
        Assert.True(scene.stims.HealthStim.activeSelf);
        Assert.False(scene.stims.TimeStim.activeSelf);
        Assert.True(Scene.Find("SelectorBox3").activeSelf);
        Assert.False(Scene.Find("SelectorBox2").activeSelf);

        // While the game is paused, q is ignored.
        scene.Key("esc");
        scene.Key("q");
        Assert.True(scene.stims.HealthStim.activeSelf);
        Assert.True(Scene.Find("SelectorBox3").activeSelf);
    }

    [Fact]
    public void TimeStimSlowsTimeForItsBudgetAndKillsAndTouchesRefillIt()
    {
        var scene = new Scene();
        scene.Frame();
        // The kill fills the time stim, one e selects it, and f halves the time scale. The touch
        // at 4 s refills it, so slow time still holds at 8.9 s and ends within the next 0.2 s.
        Enemy.health = 0;
        scene.Key("e");
        scene.Key("f");
        Assert.Equal(0.5f, Time.timeScale);
        scene.Wait(4f);
        scene.Touch();
        scene.Wait(4.9f);
        Assert.Equal(0.5f, Time.timeScale);
        scene.Wait(0.2f);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void PauseStopsTheWeaponsAndTime()
    {
        var scene = new Scene();
        scene.Frame();
        scene.Key("esc");
        // Escape sets the time scale to 0. A click while paused leaves 6 bullets, and after a
        // second escape the same click fires.
        Assert.Equal(0f, Time.timeScale);
        scene.Wait(0.5f);
        scene.Click();
        Assert.Equal(6, scene.pistol.bullets);
        scene.Key("esc");
        scene.Click();
        Assert.Equal(5, scene.pistol.bullets);
    }

    [Fact]
    public void DropdownSampleAsksForAPickThenShowsTheValues()
    {
        var scene = new Scene();
        // With neither dropdown changed, the button reports an error; once both have values, it
        // lists them as "1 - 2".
        scene.sample.OnButtonClick();
        Assert.Equal("Error: Please make a selection", scene.sampleText.text);
        scene.dropdownWithoutPlaceholder.value = 1;
        scene.dropdownWithPlaceholder.value = 2;
        scene.sample.OnButtonClick();
        Assert.Equal("Selected values:\n1 - 2", scene.sampleText.text);
    }
}

public class EnemyStateTests
{
    [Fact]
    public void EnemyWalksUpThenTakesHalfAHeartEachSecond()
    {
        var scene = new Scene();
        // The enemy walks 2 units a second from z=20: it is at 18 after one second and stops at
        // z=2. By 9.5 s it is attacking and has already taken 10 health, then takes 10 more, half
        // a heart, each further second.
        scene.Wait(1f);
        EnemyHealth enemy = Scene.Enemies.Single();
        Assert.Equal(18, enemy.transform.position.z, 1);
        scene.Wait(8.5f);
        Assert.Equal(2, enemy.transform.position.z, 2);
        Assert.IsType<AttackState>(enemy.GetComponent<StateManager>().currentState);
        Assert.Equal(90, scene.health.CurrentHealth);
        scene.Wait(1f);
        Assert.Equal(80, scene.health.CurrentHealth);
        Assert.Equal("FFFFE", GameplayTests.Hearts(5));
    }

    [Fact]
    public void SpawnedEnemiesMoveThemselves()
    {
        var scene = new Scene();
        scene.Frame();
        // The kill makes the spawner place a new enemy at z=20. Calling OnEnemyDied directly a
        // second later adds another, and each then walks 2 units a second by itself. The prefab
        // stays at z=0, so spawning does not move it.
        Scene.Enemies.Single().health = 0;
        scene.Frame();
        EnemyHealth first = Scene.Enemies.Single();
        scene.Wait(1f);
        scene.spawner.OnEnemyDied();
        EnemyHealth second = Scene.Enemies.Single(e => e != first);
        scene.Wait(1f);
        Assert.Equal(16, first.transform.position.z, 1);
        Assert.Equal(18, second.transform.position.z, 1);
        Assert.Equal(0, scene.spawner.enemyPrefab.transform.position.z);
    }
}
