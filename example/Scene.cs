/*
 * Builds in code a whole scene of game objects for the game's scripts, then drives it frame by
 * frame. The constructor resets the engine and creates the player with its health, stims and
 * weapons, the named HUD objects, a spawner with an enemy prefab plus one live enemy, and a
 * dropdown sample whose private fields are set by reflection. Prefabs are pulled out of the scene,
 * so they are only copied and never run. Key, Click, Hold, Wait, Pickup and Touch all go through
 * Frame, which sets Input and calls Engine.Frame once per 0.02 s step. The static helpers read the
 * scene back for the printout.
 */
using System.Linq;
using System.Reflection;
using FMODUnity;
using TMPro;
using UnityEngine;

/// <summary>
/// Does the engine's part for the scripts: builds the scene that they expect, with the names,
/// tags and inspector fields they look for, and steps the stand-in's frames with the input set.
/// </summary>
public class Scene
{
    /// <summary>
    /// At 0.02 s a frame there are 50 frames to a second, so "wait 1" becomes 50 calls of Frame.
    /// </summary>
    public const float FrameLength = 1f / 50;

    public MenuManager menu;
    public GameObject player;
    public HealthManager health;
    public StartStim startStim;
    public WeaponSwitcher weapons;
    public StimSwitcher stims;
    public PistolShoot pistol;
    public ShotgunShooting shotgun;
    public PlayerShooting rifle;
    public ProjectileGun projectileGun;
    public SyringeEffect timeStim;
    public EnemySpawner spawner;
    public DropdownSample sample;
    public TMP_Dropdown dropdownWithoutPlaceholder;
    public TMP_Dropdown dropdownWithPlaceholder;
    public TMP_Text sampleText;

    // weapon: the AR slot's weapon, "shotgun", "ar" or "projectile".
    public Scene(string weapon = "shotgun")
    {
        // Reset empties the static scene, coroutines and input, so a second Scene discards the
        // first one's objects.
        Engine.Reset();
        GameObject menuObject = new GameObject("MenuManager");
        menu = menuObject.AddComponent<MenuManager>();
        menuObject.AddComponent<Score>();
        new GameObject("Main Camera").AddComponent<Camera>();

        player = new GameObject("Player");
        health = player.AddComponent<HealthManager>();
        health.StartHealth = 100;
        health.LowestHealth = 0;
        startStim = player.AddComponent<StartStim>();
        startStim.blindsystem = new GameObject("BlindOverlay");
        startStim.blindeffect = startStim.blindsystem.AddComponent<ParticleSystem>();
        // Pickup passes this object's collider in its Collision.
        startStim.StartingStimPack = new GameObject("StartingStimPack") { tag = "StartingStimPack" };
        startStim.StartingStimPack.transform.position = new Vector3(3, 0, 1);
        startStim.StartingStimPack.AddComponent<Collider>();
        weapons = player.AddComponent<WeaponSwitcher>();
        stims = player.AddComponent<StimSwitcher>();

        // Makes 21 objects, Heart1F to Heart7E: one for each heart and each of the full, half and
        // empty images. Heart reads them back.
        foreach (string heart in Enumerable.Range(1, 7).SelectMany(i => new[] { "F", "H", "E" }.Select(s => $"Heart{i}{s}")))
        {
            new GameObject(heart);
        }
        foreach (string name in new[] { "SelectorBox1", "SelectorBox2", "SelectorBox3", "PistolAmmoImage", "PistolBackupAmmoImage", "ARAmmoImage", "ARBackupAmmoImage" })
        {
            new GameObject(name);
        }
        TMP_Text ammoText = new GameObject("AmmoText").AddComponent<TextMeshProUGUI>();
        TMP_Text backupText = new GameObject("BackupAmmoText").AddComponent<TextMeshProUGUI>();

        // One hit-particle prefab is shared by the pistol, the shotgun and the rifle.
        GameObject hitParticle = Prefab("HitParticle");
        hitParticle.AddComponent<ParticleSystem>();

        weapons.Pistol = new GameObject("Pistol");
        pistol = weapons.Pistol.AddComponent<PistolShoot>();
        pistol.range = 50;
        pistol.ReloadAmount = 6;
        pistol.bullets = 6;
        pistol.bulletBackup = 12;
        pistol.ps = weapons.Pistol.AddComponent<ParticleSystem>();
        pistol.Bulletps = pistol.ps;
        pistol.particleObject = hitParticle;
        pistol.bulletText = ammoText;
        pistol.bulletBackupText = backupText;
        pistol.ShootFX = Emitter(weapons.Pistol, "PistolShot");
        pistol.ReloadFX = Emitter(weapons.Pistol, "PistolReload");

        // With "shotgun" the shotgun fills the AR slot and is named "AR". Otherwise it is named
        // "Shotgun" and switched off below, though enemies still hold it as Ps2.
        GameObject shotgunObject = new GameObject(weapon == "shotgun" ? "AR" : "Shotgun");
        shotgunObject.AddComponent<Animator>();
        shotgun = shotgunObject.AddComponent<ShotgunShooting>();
        shotgun.range = 15;
        shotgun.ReloadAmount = 2;
        shotgun.bullets = 2;
        shotgun.bulletBackup = 8;
        shotgun.ps = shotgunObject.AddComponent<ParticleSystem>();
        shotgun.Bulletps = shotgun.ps;
        shotgun.particleObject = hitParticle;
        shotgun.bulletText = ammoText;
        shotgun.bulletBackupText = backupText;
        shotgun.ShootFX = Emitter(shotgunObject, "ShotgunShot");
        // The Rigidbody goes on the prefab itself, so each copy Instantiate makes carries its own.
        shotgun.shotgunShellPrefab = Prefab("Shell");
        shotgun.shotgunShellPrefab.AddComponent<Rigidbody>();
        weapons.AR = shotgunObject;

        // Either of these branches puts a new object named "AR" in the slot, leaving shotgunObject
        // out of it.
        if (weapon == "ar")
        {
            weapons.AR = new GameObject("AR");
            rifle = weapons.AR.AddComponent<PlayerShooting>();
            rifle.ms = menu;
            rifle.range = 50;
            rifle.ReloadAmount = 30;
            rifle.bullets = 30;
            rifle.bulletBackup = 90;
            rifle.ps = weapons.AR.AddComponent<ParticleSystem>();
            rifle.particleObject = hitParticle;
            rifle.bulletText = ammoText;
            rifle.bulletBackupText = backupText;
            rifle.ShootFX = Emitter(weapons.AR, "RifleShot");
            rifle.ReloadFX = Emitter(weapons.AR, "RifleReload");
        }
        if (weapon == "projectile")
        {
            weapons.AR = new GameObject("AR");
            projectileGun = weapons.AR.AddComponent<ProjectileGun>();
            projectileGun.gun = weapons.AR.transform;
            projectileGun.firePoint = new GameObject("FirePoint").transform;
            // The fire point is parented to the gun, but its position is set on its own because
            // stub transforms do not follow their parent.
            projectileGun.firePoint.parent = weapons.AR.transform;
            projectileGun.firePoint.position = new Vector3(0.3f, -0.2f, 1);
            projectileGun.BParent = new GameObject("Projectiles");
            projectileGun.projectilePrefab = Prefab("Projectile");
            projectileGun.projectilePrefab.AddComponent<Rigidbody>();
            projectileGun.projectilePrefab.AddComponent<Collider>().radius = 0.1f;
        }
        // The shotgun object is deactivated only when it lost the AR slot.
        if (weapons.AR != shotgunObject)
        {
            shotgunObject.SetActive(false);
        }

        stims.MoveStim = Stim("MoveStim");
        StimAnimator moveStim = stims.MoveStim.AddComponent<StimAnimator>();
        moveStim.animator = stims.MoveStim.GetComponent<Animator>();
        // This finds the effect child even though Stim made it inactive, and that child's object
        // becomes MyParticleSystem.
        moveStim.SPEEEED_effect = stims.MoveStim.GetComponentInChildren<ParticleSystem>();
        moveStim.MyParticleSystem = moveStim.SPEEEED_effect.gameObject;
        stims.TimeStim = Stim("TimeStim");
        timeStim = stims.TimeStim.AddComponent<SyringeEffect>();
        timeStim.animator = stims.TimeStim.GetComponent<Animator>();
        timeStim.SPEEEED_effect = stims.TimeStim.GetComponentInChildren<ParticleSystem>();
        timeStim.MyParticleSystem = timeStim.SPEEEED_effect.gameObject;
        stims.HealthStim = Stim("HealthStim");
        // Enemy reads this HealthStim, so the stims must exist before any enemy is built.
        stims.HealthStim.AddComponent<HealthStim>().playerHealth = health;

        spawner = new GameObject("EnemySpawner").AddComponent<EnemySpawner>();
        spawner.transform.position = new Vector3(0, 0, 20);
        spawner.enemyPrefab = Prefab("Enemy");
        // The prefab enemy is wired like a live one, so each copy the spawner makes keeps these
        // references. Instantiate remaps only the fields that point inside the copied object.
        Enemy(spawner.enemyPrefab);
        // The one live enemy at start stands at the spawner, 20 units out on z.
        Enemy(new GameObject("Enemy")).transform.position = spawner.transform.position;

        GameObject sampleObject = new GameObject("DropdownSample");
        sample = sampleObject.AddComponent<DropdownSample>();
        sampleText = sampleObject.AddComponent<TextMeshProUGUI>();
        dropdownWithoutPlaceholder = new GameObject("Dropdown").AddComponent<TMP_Dropdown>();
        dropdownWithPlaceholder = new GameObject("DropdownWithPlaceholder").AddComponent<TMP_Dropdown>();
        // -1 is the start value of the placeholder dropdown, an index of no option.
        dropdownWithPlaceholder.value = -1;
        // The names must match DropdownSample's private fields. A missing name gives null from
        // GetField and a NullReferenceException here.
        Inspect(sample, "text", sampleText);
        Inspect(sample, "dropdownWithoutPlaceholder", dropdownWithoutPlaceholder);
        Inspect(sample, "dropdownWithPlaceholder", dropdownWithPlaceholder);
    }

    /// <summary>
    /// Wires an enemy: a collider for hits and touches, a health script that knows the stims, the
    /// spawner, the pistol and the shotgun, and chase and attack states that point at each other,
    /// with the state manager starting in chase. It must run only after the player, weapons, stims
    /// and spawner are assigned.
    /// </summary>
    GameObject Enemy(GameObject enemy)
    {
        enemy.tag = "Enemy";
        enemy.AddComponent<Collider>();
        enemy.AddComponent<Animator>();
        EnemyHealth enemyHealth = enemy.AddComponent<EnemyHealth>();
        enemyHealth.hs = stims.HealthStim.GetComponent<HealthStim>();
        enemyHealth.ts = timeStim;
        enemyHealth.enemySpawner = spawner;
        enemyHealth.Ps1 = pistol;
        enemyHealth.Ps2 = shotgun;
        ChaseState chase = enemy.AddComponent<ChaseState>();
        AttackState attack = enemy.AddComponent<AttackState>();
        chase.attackState = attack;
        chase.player = player.transform;
        attack.chaseState = chase;
        attack.playerHealth = health;
        enemy.AddComponent<StateManager>().currentState = chase;
        return enemy;
    }

    /// <summary>
    /// Creates the object and takes it, with its current children, out of the scene, so the frame
    /// loop and Find skip it. Instantiate puts copies back in.
    /// </summary>
    static GameObject Prefab(string name)
    {
        var prefab = new GameObject(name);
        Engine.Prefab(prefab);
        return prefab;
    }

    /// <summary>
    /// The emitter lives on its own child object, named after the sound, under the weapon.
    /// </summary>
    static StudioEventEmitter Emitter(GameObject weapon, string name)
    {
        var emitter = new GameObject(name);
        emitter.transform.parent = weapon.transform;
        return emitter.AddComponent<StudioEventEmitter>();
    }

    // A stim object with its animator and its effect, which starts hidden.
    static GameObject Stim(string name)
    {
        var stim = new GameObject(name);
        stim.AddComponent<Animator>();
        var effect = new GameObject(name + "Effect");
        effect.AddComponent<ParticleSystem>();
        effect.transform.parent = stim.transform;
        effect.SetActive(false);
        return stim;
    }

    // Sets a private serialized field, as the inspector does.
    static void Inspect(object target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);

    /// <summary>
    /// Also searches inactive objects. It returns the first object with the name, or null. Prefabs
    /// are not found, since they are out of the scene.
    /// </summary>
    public static GameObject Find(string name) => Object.FindObjectsOfType<GameObject>(true).FirstOrDefault(o => o.name == name);

    // The images that show for heart i: F full, H half, E empty, - none.
    public static string Heart(int i) => string.Concat("FHE".Where(s => Find($"Heart{i}{s}").activeSelf)).PadLeft(1, '-');

    /// <summary>
    /// Counts only active objects with the exact name. Instantiated copies keep their prefab's
    /// name, so every "Shell" copy counts.
    /// </summary>
    public static int Count(string name) => Object.FindObjectsOfType<GameObject>(false).Count(o => o.name == name);

    /// <summary>
    /// Only enemies on active objects count; destroyed ones leave the scene at the end of their
    /// frame.
    /// </summary>
    public static EnemyHealth[] Enemies => Object.FindObjectsOfType<EnemyHealth>(false);

    // One frame, with the keys that go down in it (and are held) and the left button's state.
    public void Frame(bool press = false, bool hold = false, params string[] keys)
    {
        Input.Clear();
        Input.mouseDown = press;
        Input.mouseHeld = press || hold;
        foreach (string key in keys)
        {
            Input.keysDown.Add(Keys[key]);
            Input.keysHeld.Add(key);
        }
        Engine.Frame(FrameLength);
    }

    public static readonly System.Collections.Generic.Dictionary<string, KeyCode> Keys = new System.Collections.Generic.Dictionary<string, KeyCode>
    {
        ["1"] = KeyCode.Alpha1, ["2"] = KeyCode.Alpha2, ["q"] = KeyCode.Q, ["e"] = KeyCode.E,
        ["f"] = KeyCode.F, ["r"] = KeyCode.R, ["p"] = KeyCode.P, ["esc"] = KeyCode.Escape,
    };

    public void Key(string key) => Frame(false, false, key);

    /// <summary>
    /// The button is pressed and held for one frame only; the next Frame clears it, which reads as
    /// a release.
    /// </summary>
    public void Click() => Frame(true);

    // The left button held for the seconds, pressed on the first frame.
    public void Hold(float seconds) => Frames(seconds, true);

    public void Wait(float seconds) => Frames(seconds, false);

    /// <summary>
    /// The frame count is seconds / 0.02, rounded half to even. So 0.5 gives 25 frames, 0.03 gives
    /// 2, and 0.01 gives 0 and steps nothing. In a hold, only the first frame reports the press.
    /// </summary>
    void Frames(float seconds, bool hold)
    {
        for (int frame = 0; frame < (int)System.Math.Round(seconds / FrameLength); frame++)
        {
            Frame(hold && frame == 0, hold);
        }
    }

    // The player touches the starting stim pack, while it is there.
    public void Pickup()
    {
        // Object's == treats a destroyed pack as null, so once the pack is gone this only steps a
        // frame.
        if (startStim.StartingStimPack != null)
        {
            // Every behaviour on Player gets OnCollisionEnter with a Collision that holds the
            // pack's collider.
            player.SendMessage("OnCollisionEnter", new Collision { collider = startStim.StartingStimPack.GetComponent<Collider>() });
        }
        Frame();
    }

    // An enemy touches the time stim.
    public void Touch()
    {
        // Takes the first active enemy; with none, only a frame is stepped.
        EnemyHealth enemy = Enemies.FirstOrDefault();
        if (enemy != null)
        {
            // SendMessage reaches nothing while the TimeStim object is inactive.
            stims.TimeStim.SendMessage("OnTriggerEnter", enemy.GetComponent<Collider>());
        }
        Frame();
    }
}
