// The engine's part that Unity would do: level 1 built in code as the editor's scene holds it, and the typed input words.
using System;
using System.Globalization;
using UnityEngine;

[System.Serializable]
public class Level
{
    /// <summary>
    /// Every tap or key line is one frame of this length, and wait S runs Math.Round(S / frameTime)
    /// frames: wait 1 gives 30 frames, while wait 0.01 gives 0.3, which rounds to none.
    /// </summary>
    public static float frameTime = 1 / 30f;

    // A new game: PlayerPrefs as the menu leaves them, then level 1.
    public static void Start()
    {
        Engine.Reset();
        // Reset clears PlayerPrefs, so SoundOn has to be set after it, and loadLevel has to be in
        // place before Load, which calls it to build the level.
        PlayerPrefs.SetString("SoundOn", "True");
        Engine.loadLevel = Build;
        Engine.Load(1);
    }

    // tap X Y (screen pixels from the top left), key Escape, or wait S (seconds of frames); false for other words.
    public static bool Play(string line)
    {
        // Blank words are dropped. A line with too few words throws IndexOutOfRangeException, a
        // bad number throws FormatException, and an unknown key name throws ArgumentException from
        // Enum.Parse; Program reports all of these as unknown input.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words[0] == "tap")
            Engine.Frame(frameTime, new Vector2(Number(words[1]), Number(words[2])));
        else if (words[0] == "key")
            Engine.Frame(frameTime, null, Enum.Parse<KeyCode>(words[1]));
        else if (words[0] == "wait")
            for (int frame = 0; frame < Math.Round(Number(words[1]) / frameTime); frame++)
                Engine.Frame(frameTime);
        else
            return false;
        return true;
    }

    /// <summary>
    /// Invariant culture, so 0.5 parses with a dot whatever the machine's locale.
    /// </summary>
    static float Number(string word) { return float.Parse(word, CultureInfo.InvariantCulture); }

    // Level 0, the main menu, is not part of this project.
    public static void Build(int level)
    {
        // Any other level, such as level 0, leaves the scene empty after Load has cleared it.
        if (level != 1) return;
        // The TT gun starts inactive; PlayerProperties.loadPlayerProperties shows it when the
        // SelectedGun pref is 1.
        var gunTT = Add("GunTT", "Untagged", new Vector3(0.3f, 1.2f, 0.5f), false);
        var gunAnimation = gunTT.AddComponent<Animation>();
        Clip(gunAnimation, "TTFire", 0.3f);
        Clip(gunAnimation, "TTReload", 1);

        var player = Add("Player", "Player", new Vector3(0, 1, 0));
        player.AddComponent<CharacterController>().radius = 0.4f;
        player.AddComponent<PlayerProperties>().GunTT = gunTT;

        var camera = Add("Main Camera", "MainCamera", new Vector3(0, 1.5f, 0));
        camera.AddComponent<Camera>().fieldOfView = 40;
        // This sphere collider, radius 0.5 around the camera, is skipped by rays cast from the
        // camera's position, since Raycast ignores a collider the ray starts inside.
        camera.AddComponent<CharacterController>();
        var rotation = camera.AddComponent<PlayerRotation>();
        rotation.prefebFireEffect = Prefab("FireEffect");
        rotation.prefebMetal = Prefab("Metal");
        rotation.prefebWood = Prefab("Wood");
        rotation.prefebTerrain = Prefab("TerrainHit");
        rotation.prefabExplosion = Prefab("Explosion");
        rotation.enemyRegdollPrefab = Prefab("EnemyRagdoll");
        rotation.TTFireSound = new AudioClip { name = "TTFireSound" };
        rotation.metalSound = new AudioClip { name = "metalSound" };
        rotation.guiSkin = new GUISkin { customStyles = new[] { new GUIStyle(), new GUIStyle(), new GUIStyle() } };
        rotation.snipper = new Texture { name = "snipper", width = 800, height = 480 };
        rotation.cameraPos = camera;
        rotation.character = player.GetComponent<CharacterController>();
        rotation.SPlayerProperties = player.GetComponent<PlayerProperties>();

        // The soldier walks in along the camera's line of fire.
        var soldier = Add("Soldier", "Enemy1", new Vector3(0, 1.5f, 25));
        // Default radius 0.5, centred at the camera's height on its forward axis, so a ray
        // straight ahead reaches it 24.5 units out, before the Container, whose surface is at 38.
        soldier.AddComponent<Collider>();
        var soldierAnimation = soldier.AddComponent<Animation>();
        soldier.AddComponent<NavMeshAgent>();
        var ai = soldier.AddComponent<SoldierAI>();
        ai.attackDist = 10;
        ai.targetPoint = camera.transform;
        ai.model = soldier.transform;
        ai.posGo = soldier.transform;
        ai.flame = Prefab("Flame");
        ai.moveAnim = Clip(soldierAnimation, "Run", 1);
        ai.attackAnim = Clip(soldierAnimation, "Fire", 1);
        ai.idleAnim = Clip(soldierAnimation, "Idle", 1);
        // Not handed to the AI, but registered so that playing it by name finds a 0.5 s clip; the
        // Animation shown ignores names it has no clip for.
        Clip(soldierAnimation, "StandingGetHit", 0.5f);

        Add("EnemyFireSound", "Untagged", new Vector3()).AddComponent<AudioSource>().mute = true;
        Add("Container", "Container", new Vector3(0, 1.5f, 40)).AddComponent<Collider>().radius = 2;
        Add("Health", "Health", new Vector3(5, 1, 10)).AddComponent<Collider>();
        Add("Tower", "Tower", new Vector3(-10, 4, 30)).AddComponent<Collider>().radius = 2;
        // A sphere of radius 1000 centred 1000 below the origin, so its top is the ground at
        // height 0.
        Add("Terrain", "Terrain", new Vector3(0, -1000, 0)).AddComponent<Collider>().radius = 1000;
        var apache = Prefab("Apache", "Heli");
        // The components go on before Instantiate, since the clone copies the prefab's components
        // as they are then; the clone, Apache(Clone) tagged Heli, is the one in the scene.
        apache.AddComponent<Collider>().radius = 3;
        apache.AddComponent<AudioSource>();
        UnityEngine.Object.Instantiate(apache, new Vector3(10, 15, 40), Quaternion.identity);
    }

    static GameObject Add(string name, string tag, Vector3 position, bool active = true)
    {
        var gameObject = new GameObject(name) { tag = tag, activeSelf = active };
        gameObject.transform.position = position;
        return gameObject;
    }

    // A prefab is an asset, not in the scene until instantiated.
    static GameObject Prefab(string name, string tag = "Untagged")
    {
        var prefab = Add(name, tag, new Vector3());
        // The GameObject constructor put it in the scene; taking it out keeps its components from
        // getting Start or Update and from being hit by raycasts.
        Engine.scene.Remove(prefab);
        return prefab;
    }

    static AnimationClip Clip(Animation animation, string name, float length)
    {
        var clip = new AnimationClip { name = name, length = length };
        animation.AddClip(clip, name);
        return clip;
    }
}
