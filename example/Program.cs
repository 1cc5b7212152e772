/*
 * Plays one level without a screen: it loads build index 2, creates the level's objects through
 * Level.Build, makes a scene script's calls to adstest, then steps 20 ms frames through Host.Frame
 * until GameController.IsGameOver. At fixed frames it pauses, resumes, fires and switches form,
 * and it prints a status line each simulated second. It then loads the level again and reports
 * whether the first Forever object survived and whether the new one remains. Build must follow
 * LoadLevel, since LoadLevel removes every object not kept across loads.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

// Unity's part: loads the first level (build index 2), builds its scene and plays it at 50 frames
// a second, pressing the player's buttons, until the game is over.
Application.LoadLevel(2);
// Build only creates objects; their Start methods, which reset the game-over flags and start the
// timer, run on the first Host.Frame.
Level.Build();

// A scene script's calls to adstest, in the order its comments ask.
MonoBehaviour ads = new GameObject("Ads").AddComponent<MonoBehaviour>();
adstest ad = adstest.Instance;
ad.InitializeUnityAds(true);
ads.StartCoroutine(ad.displayunityads());
ad.Load_Admob_Banner();
ad.Show_Admob_Bnanner();
ad.Load_Admob_InterstitialAd();
ad.Show_Admob_InterstitialAd();
ad.InitChatboost();
ad.ShowChatboost();
ad.InitializeAdsColony();
ads.StartCoroutine(ad.DisplayColonyAds());
ad.InitLeatbolt();
ad.CacheLeatbolt();
ads.StartCoroutine(ad.ShowLeadboltIntertestial());
ad.Init_StartApp();
ad.Show_startApp();

// Each frame is 0.02 s, so frame 50 is 1 s in: pause at 3 s, resume at 4 s, fire held from 5 s to
// 6.2 s and again from 6.6 s with no release.
for (int frame = 1; !GameController.IsGameOver; frame++)
{
    if (frame == 150) { Console.WriteLine("pause"); Level.game.PauseGame(); }
    if (frame == 200) { Console.WriteLine("resume"); Level.game.ResumeGame(); }
    if (frame == 250 || frame == 330) { Console.WriteLine("fire down"); Level.gun.Set_Fire_down(); }
    if (frame == 310) { Console.WriteLine("fire up"); Level.gun.Set_Fire_Up(); }
    // Converter runs at 1.2 s and 2.5 s; the printed mc is its state right after the call.
    if (frame == 60 || frame == 125) { Level.modes.Converter(); Console.WriteLine("switch to " + Level.modes.mc); }
    Host.Frame(0.02f);
    if (frame % 50 == 0 || GameController.IsGameOver)
    {
        Transform player = Level.modes.mc == ModeChanger.MC.Robo ? Level.robot : Level.car;
        // An enemy whose object was destroyed converts to false, so its position is not read and
        // it shows as gone.
        Console.WriteLine($"{Time.timeSinceLevelLoad:0.0}s timer {Level.timerText.text} kills {Level.modes.currentenemy} score {PlayerPrefs.GetInt("Score")} health {ModeChanger._playerHeath}"
            + string.Concat(Level.enemies.Select(e => $" | {e.gameObject.name} " + (!e ? "gone" : $"{Vector3.Distance(e.transform.position, player.position):0.0} " + (e.isdead ? "dead" : e.isStartFiring ? "firing" : "chasing")))));
    }
}
Console.WriteLine("Game over: " + Level.message.text);

// Kept before the reload; the bool checks at the end tell whether each object is still alive,
// since a destroyed object counts as false.
Forever first = Forever.forever;
Application.LoadLevel(2);
Level.Build();
// One frame runs the new level's Start methods and any zero-delay Destroy they make, which
// Host.Frame carries out at the end of that same frame.
Host.Frame(0.02f);
Console.WriteLine($"Level loaded again: the first Forever {(first ? "remains" : "is gone")}, the new copy {(Level.forever ? "remains" : "destroyed itself")}");

/// <summary>
/// The level scene as the editor would hold it.
/// </summary>
public static class Level
{
    public static GameController game;
    public static ModeChanger modes;
    public static MachineGun gun;
    public static Transform robot, car;
    public static EnemyAI[] enemies;
    public static Text timerText, message;
    public static Forever forever;

    /// <summary>
    /// The position is set after parenting, so x, y, z are relative to the parent: the Muzzle at
    /// (0, 0, 1.2) under the Gun at (0, 0.5, 0) under a Robot at the origin sits at (0, 0.5, 1.2).
    /// </summary>
    static GameObject Make(string name, string tag = "Untagged", Transform parent = null, float x = 0, float y = 0, float z = 0)
    {
        GameObject o = new GameObject(name) { tag = tag };
        o.transform.parent = parent;
        o.transform.localPosition = new Vector3(x, y, z);
        return o;
    }

    /// <summary>
    /// Templates start inactive, so Host.Frame, Find and raycasts skip them; copies made with
    /// Instantiate are new active objects.
    /// </summary>
    static GameObject Prefab(string name)
    {
        GameObject o = Make(name);
        o.SetActive(false);
        return o;
    }

    /// <summary>
    /// Both forms carry the Player tag, a radius-1 sphere collider and a HealthManager; only the
    /// one made active is found by tag.
    /// </summary>
    static T Player<T>(string name, bool active) where T : Renderer, new()
    {
        GameObject o = Make(name, "Player");
        o.AddComponent<SphereCollider>().radius = 1;
        o.AddComponent<HealthManager>();
        o.SetActive(active);
        return o.AddComponent<T>();
    }

    public static void Build()
    {
        GameObject manager = Make("GameManager");
        timerText = Make("TimerText").AddComponent<Text>();
        message = Make("MessageText").AddComponent<Text>();
        game = manager.AddComponent<GameController>();
        game.message = message;
        manager.AddComponent<GameTimer>();

        robot = Player<SkinnedMeshRenderer>("Robot", true).transform;
        car = Player<MeshRenderer>("Car", false).transform;
        GameObject gunObject = Make("Gun", "Untagged", robot, 0, 0.5f, 0);
        gunObject.AddComponent<AudioSource>();
        gun = gunObject.AddComponent<MachineGun>();
        gun.enemyTag = "Enemy";
        gun.minDist = 15;
        gun.FireRate = 0.1f;
        gun.firingsound = new AudioClip();
        gun.muzilepos = Make("Muzzle", "Untagged", gunObject.transform, 0, 0, 1.2f).transform;
        GameObject bullet = Prefab("Bullet");
        bullet.AddComponent<Collider>();
        gun.bulletFlake = bullet.transform;
        GameObject flash = Prefab("MuzzleFlash");
        flash.AddComponent<MeshRenderer>();
        gun.muzzile = flash.transform;
        GameObject hitEffect = Prefab("HitEffect");
        hitEffect.AddComponent<ParticleEmitter>();

        modes = manager.AddComponent<ModeChanger>();
        modes._robo = robot;
        modes._car = car;
        modes._robo_Cam = Make("RobotCamera").transform;
        modes._car_Cam = Make("CarCamera").transform;
        modes._robo_controls = Make("RobotControls").transform;
        modes._car_controls = Make("CarControls").transform;
        modes._car_Cam.gameObject.SetActive(false);
        modes._car_controls.gameObject.SetActive(false);
        modes.buton = Make("ModeButton").AddComponent<Image>();
        modes.car = new Sprite();
        modes.robot = new Sprite();
        modes.buton.sprite = modes.car;
        modes.totalEnemiesperlevel = 2;

        // Distances to the robot at the origin: 8 for Enemy1 and √(4² + 25²) ≈ 25.3 for Enemy2.
        enemies = new[] { Enemy("Enemy1", 0, 8, hitEffect), Enemy("Enemy2", 4, 25, hitEffect) };
        forever = Make("Forever").AddComponent<Forever>();
    }

    static EnemyAI Enemy(string name, float x, float z, GameObject hitEffect)
    {
        GameObject o = Make(name, "Enemy", null, x, 0, z);
        o.AddComponent<SphereCollider>().radius = 1;
        o.AddComponent<NavMeshAgent>();
        o.AddComponent<Animation>();
        o.AddComponent<AudioSource>();
        // Dodamage subtracts the hit object's own damage from its health, so 25 against 100 kills
        // an enemy on the fourth hit.
        o.AddComponent<HealthManager>().damage = 25;
        EnemyAI enemy = o.AddComponent<EnemyAI>();
        enemy.eyeheight = 0.5f;
        enemy.playerEye = 0.5f;
        enemy.hitaffects = hitEffect;
        enemy.robofire = new AudioClip();
        enemy.hitsounds = new AudioClip();
        // The flash sits 0.5 up and 1 ahead of the enemy and starts with its renderer off.
        enemy.muzzileflash = Make(name + "Flash", "Untagged", o.transform, 0, 0.5f, 1).AddComponent<MeshRenderer>().gameObject;
        enemy.muzzileflash.GetComponent<MeshRenderer>().enabled = false;
        return enemy;
    }
}
