// The engine's part for one mission: builds the scene that the scripts expect, with blank placeholders
// for art, and runs its frames, playing the mission as the rest of the game would.
using System;
using System.Collections.Generic;
using System.Linq;
using MadLevelManager;
using UnityEngine;
using UnityEngine.UI;

public class Mission
{
    public LevelManager manager;

    public PlayerController lion;

    public Collider lionCollider;

    public MovingPlatform platform;

    public Rotate spinner;

    public ShowText zone;

    public Teleport teleport;

    /// <summary>
    /// First argument: the mission (default M1); second: the damage the lion takes per attack.
    /// </summary>
    public static void Main(string[] args)
    {
        // With no arguments this builds M1 and plays with damage 0, so Play never calls
        // Updatehealth. int.Parse throws on a second argument that is not an integer.
        Build(args.Length > 0 ? args[0] : "M1").Play(args.Length > 1 ? int.Parse(args[1]) : 0);
    }

    /// <summary>
    /// Builds the scene of the mission, as the level select would have loaded it.
    /// </summary>
    public static Mission Build(string mission)
    {
        // Both MadLevel names get the same string, and they are set before any object exists, so
        // whatever reads them from the first frame on finds the mission name.
        MadLevel.arguments = MadLevel.currentLevelName = mission;
        var scene = new Mission();
        // Each Add makes a new GameObject, whose constructor puts it into Engine.scene as active,
        // so Engine.Frame will run its behaviours.
        var m = scene.manager = Add<LevelManager>("LevelManager");
        // Play reads this AudioSource after its loop to report which of soundwin or soundfail is
        // playing.
        m.gameObject.AddComponent<AudioSource>();
        // The array lengths matter because indices are used into them: for M2, LevelManagerTests
        // expects WildAnimal 5, 21, 26 and 27 to be active, so this array needs at least 28
        // entries.
        m.WildAnimal = Objects("WildAnimal", 28);
        m.Canvases = Enumerable.Range(0, 9).Select(i => Add<Canvas>("Canvas")).ToArray();
        // All nine canvases start disabled, so an enabled one shows what the manager chose. Play
        // treats Canvases[1] as the win screen, and the tests use Canvases[0] as the fail screen.
        foreach (var canvas in m.Canvases)
        {
            canvas.enabled = false;
        }
        m.foxobj = Objects("foxobj", 8);
        m.Cam3 = Objects("Cam3", 6);
        m.StartImages = Objects("StartImage", 12);
        m.arowLoc = Objects("arowLoc", 11);
        for (int i = 0; i < m.arowLoc.Length; i++)
        {
            // Each arrow location gets its own x: i = 0 gives (10, 0, 0) and i = 10 gives (110, 0,
            // 0). The M2 test expects the lion at arowLoc[0] after the first frame.
            m.arowLoc[i].transform.position = new Vector3(10f * (i + 1), 0f, 0f);
        }
        m.Screentext = Add<Text>("Screentext");
        m.targettext = Add<Text>("targettext");
        m.bar = Add<Scrollbar>("HealthBar");
        m.Cam1 = Add<Camera>("Cam1");
        m.Cam2 = Add<Camera>("Cam2");
        // Cam2 starts off the origin, so the win test can check that it moves while keeping its
        // distance to the lion.
        m.Cam2.transform.position = new Vector3(0f, 5f, -10f);
        m.questSystem = new GameObject("questSystem");
        m.cfpp = new GameObject("cfpp");
        m.gameplayobj = new GameObject("gameplayobj");
        // The tests' numbers start from 100: Updatehealth(60) leaves a bar size of 0.4.
        m.PlayerHealth = 100;
        // Naming the clips lets Play print "the win clip plays" or "the fail clip plays" from
        // sound.clip.name.
        m.soundwin = new AudioClip { name = "win" };
        m.soundfail = new AudioClip { name = "fail" };

        var lion = scene.lion = Add<PlayerController>("Lion");
        // The tag is what sets the lion apart: the props tests expect an untagged collider to
        // leave the text zone and the teleport unchanged.
        lion.gameObject.tag = "Player";
        // The one-second attack clip is registered under "Lion_Attack_Start", which is the state
        // name PlayerControllerTests looks up.
        lion.attackAnimation = new AnimationClip { length = 1f };
        lion.gameObject.AddComponent<Animation>().AddClip(lion.attackAnimation, "Lion_Attack_Start");
        lion.dieAnimation = new AnimationClip();
        lion.jumpAnimation = new AnimationClip();
        lion.SoundOfAttack = new AudioClip();
        lion.gameObject.AddComponent<AudioSource>();
        lion.gameObject.AddComponent<Rigidbody>();
        // Play and the tests pass this collider to OnTriggerEnter. Its gameObject is the tagged
        // lion.
        scene.lionCollider = lion.gameObject.AddComponent<Collider>();
        m.OurPlayer = lion.gameObject;

        scene.platform = Add<MovingPlatform>("Platform");
        scene.platform.MovementSpeed = 2f;
        scene.platform.PointToGo = new Vector3(10f, 0f, 0f);
        scene.spinner = Add<Rotate>("Spinner");
        scene.zone = Add<ShowText>("TextZone");
        // Sign starts hidden and Hint shown, so a player entering the zone shows up as both
        // renderers flipping.
        scene.zone.go_Show = new[] { Add<Renderer>("Sign").gameObject };
        scene.zone.go_Show[0].GetComponent<Renderer>().enabled = false;
        scene.zone.go_Hide = new[] { Add<Renderer>("Hint").gameObject };
        scene.teleport = Add<Teleport>("Teleport");
        scene.teleport.gameObject.AddComponent<AudioSource>();
        scene.teleport.TeleportTo = Teleport.TeleportTarget.AnotherPlace;
        scene.teleport.AnotherPlaceCoordinates = new Vector3(0f, 0f, 50f);
        scene.teleport.TeleportationSound = new AudioClip();
        return scene;
    }

    /// <summary>
    /// Holds Fire1 for a frame whenever the lion can attack; the prey of each bite reports its death
    /// unless the lion's health is gone, until no targets are left. Ends when time freezes.
    /// </summary>
    public void Play(int damage)
    {
        // biting is kept opposite to lion.food. A frame where the two match marks an edge: food
        // turning false means an attack has started, and food turning true again means it has
        // ended.
        bool biting = false;
        // Each happening is printed after the following Engine.Frame, so each line shows the state
        // that frame produced.
        var news = new List<string> { "mission " + MadLevel.arguments + " starts" };
        // Only Time.timeScale reaching 0 ends the loop. The tests show the manager setting it when
        // the win or fail canvas appears.
        for (int frame = 1; Time.timeScale > 0f; frame++)
        {
            // Fire1 is held for a single frame, and only when targets remain, the lion can eat and
            // no attack is running (PlayerController.attack is static).
            if (manager.targets > 0 && lion.food && !PlayerController.attack)
            {
                CFInput.Hold("Fire1");
            }
            // Each frame adds 0.1 × timeScale seconds, so Print shows 0.1s, 0.2s and so on while
            // time runs at normal speed.
            Engine.Frame(0.1f);
            CFInput.Release("Fire1");
            if (news.Count > 0)
            {
                Print(string.Join("; ", news));
                news.Clear();
            }
            if (frame == 5)
            {
                zone.gameObject.SendMessage("OnTriggerEnter", lionCollider);
                news.Add("the lion enters the text zone");
            }
            if (frame == 15)
            {
                teleport.gameObject.SendMessage("OnTriggerEnter", lionCollider);
                news.Add("the lion is teleported to " + lion.transform.position);
            }
            if (biting == lion.food)
            {
                biting = !biting;
                // Damage lands when the bite starts. The check at the bite's end therefore already
                // sees it and decides between a kill and an escape.
                if (biting && damage > 0)
                {
                    manager.Updatehealth(damage);
                }
                if (!biting && manager.PlayerHealth > 0)
                {
                    // Each kill removes one target and adds 10 to the score. In the M1 test a
                    // single UpdateTarget(1) leaves "0" targets.
                    manager.UpdateTarget(1);
                    manager.UpdateScr(10);
                }
                news.Add(biting ? "the lion attacks" : manager.PlayerHealth > 0 ? "the prey dies" : "the prey escapes");
            }
        }
        // After the loop, the manager's AudioSource shows which outcome clip was started.
        var sound = manager.GetComponent<AudioSource>();
        news.Add(sound.isPlaying ? "the " + sound.clip.name + " clip plays" : "no clip plays");
        Print(string.Join("; ", news));
        Console.WriteLine(manager.Canvases[1].enabled ? "mission complete" : "mission failed");
    }

    private void Print(string happening)
    {
        var m = manager;
        // Cameras are listed by object name: Cam1 and Cam2 when enabled, then active Cam3 objects,
        // for example "Cam2 Cam3[1]". Canvases are listed by index, for example "3 4".
        Console.WriteLine($"{Time.time:0.0}s {happening}: targets {m.targettext.text}, score {m.Screentext.text}, health bar {m.bar.size:0.00}"
            + $", cameras [{string.Join(" ", new[] { m.Cam1, m.Cam2 }.Where(c => c.enabled).Select(c => c.gameObject.name).Concat(m.Cam3.Where(c => c.activeSelf).Select(c => c.name)))}]"
            + $", canvases [{string.Join(" ", Enumerable.Range(0, m.Canvases.Length).Where(i => m.Canvases[i].enabled))}]"
            + $", platform {platform.transform.position}, spinner {spinner.transform.eulerAngles.z:0}");
    }

    private static T Add<T>(string name) where T : Component, new()
    {
        return new GameObject(name).AddComponent<T>();
    }

    private static GameObject[] Objects(string name, int count)
    {
        // Names come out as "name[i]", for example "Cam3[0]" to "Cam3[5]", which is how active
        // Cam3 objects appear in Print.
        return Enumerable.Range(0, count).Select(i => new GameObject($"{name}[{i}]")).ToArray();
    }
}
