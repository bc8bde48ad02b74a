// Scene 0 of Lab Escape, built in code as Unity's scene file would hold it: the managers, the Canvas,
// the player with its skills, and the prefabs under an inactive holder, wired as the inspector would.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static partial class SceneBuilder
{
    // Names of the root objects the builder makes; the host lists the other roots as the world.
    public static readonly HashSet<string> SceneRoots = new HashSet<string>();

    /// <summary>
    /// One sprite that every renderer, image, button and sprite array in the built scene points to;
    /// each Build makes a fresh one.
    /// </summary>
    static Sprite blank;
    static Font arial;
    /// <summary>
    /// The inactive holder that BuildPrefabs fills; Build sets it just before that call.
    /// </summary>
    static Transform prefabs;

    /// <summary>
    /// The managers are kept between the Build steps so that later steps can wire fields on them.
    /// Each is set in Build before any step that reads it.
    /// </summary>
    static GameManager gm;
    static CardManager cards;
    static ShopManager shop;
    static BoxcardManager boxes;
    static TutorialManager tutorial;
    static Spawner spawner;
    static ObjectPooler pooler;
    static Player player;

    // Builds scene 0. Awake runs after the whole build, in creation order, so the managers come first.
    public static void Build()
    {
        // Cleared first, so that after a rebuild the set names only the roots of this build.
        SceneRoots.Clear();
        blank = new Sprite();
        blank.name = "blank";
        arial = new Font();
        arial.name = "Arial";

        GameObject cam = Make("Main Camera", null, 0, 0, "MainCamera");
        cam.transform.position = new Vector3(0, 0, -10);
        cam.AddComponent<Camera>();

        DataManager data = Make("DataManager").AddComponent<DataManager>();
        // These arrays get their lengths here, before any Awake runs, because the host wakes
        // behaviours only after Build returns.
        data.upgradeLevel = new int[15];
        data.getNormalHat = new bool[75];
        data.consumableItem = new int[5];
        data.inhouseInstalled = new bool[4];
        data.tutorial = new bool[2];
        Make("SaveAndLoad").AddComponent<SaveAndLoad>();
        Make("IAPManager").AddComponent<IAPManager>();
        BuildSound();
        Make("GPGSManager").AddComponent<GPGSManager>();

        gm = Make("GameManager").AddComponent<GameManager>();
        cards = Make("CardManager").AddComponent<CardManager>();
        shop = Make("ShopManager").AddComponent<ShopManager>();
        boxes = Make("BoxcardManager").AddComponent<BoxcardManager>();
        tutorial = Make("TutorialManager").AddComponent<TutorialManager>();
        spawner = Make("Spawner").AddComponent<Spawner>();
        pooler = Make("ObjectPooler").AddComponent<ObjectPooler>();
        // Must come after the CardManager line, because it writes cards.rainOfFlesh.
        BuildRainOfFlesh();
        // A root 1 by 20 box at x -11, tagged EndLine, covering y from -10 to 10.
        Make("EndLine", null, -11, 0, "EndLine").AddComponent<BoxCollider2D>().size = new Vector2(1, 20);

        // Made inactive, so everything BuildPrefabs parents under it is inactive in the hierarchy
        // and is not woken when the scene loads.
        prefabs = Make("Prefabs", null, 0, 0, null, false).transform;
        BuildPrefabs();
        // BuildPlayer writes to gm, cards and shop, so it has to follow their creation above.
        BuildPlayer();
        BuildCanvas();
        SetData();
    }

    // A new object with its name, parent and local position; a root when parent is null.
    static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0, string tag = null, bool active = true)
    {
        GameObject go = new GameObject(name);
        // Only roots are added to SceneRoots, and roots with the same name count once.
        if (parent != null)
        {
            go.transform.SetParent(parent);
        }
        else
        {
            SceneRoots.Add(name);
        }
        // Set after SetParent, so x and y are relative to the parent; for a root they are world
        // coordinates.
        go.transform.localPosition = new Vector3(x, y, 0);
        if (tag != null)
        {
            go.tag = tag;
        }
        if (!active)
        {
            go.SetActive(false);
        }
        return go;
    }

    static SpriteRenderer Spr(string name, Transform parent, float x = 0, float y = 0, string tag = null, bool active = true)
    {
        SpriteRenderer r = Make(name, parent, x, y, tag, active).AddComponent<SpriteRenderer>();
        r.sprite = blank;
        return r;
    }

    static GameObject Box(GameObject go, float w, float h)
    {
        // Returns the same object, so a call can wrap Make, as the unicorns and MotherMaggot do.
        go.AddComponent<BoxCollider2D>().size = new Vector2(w, h);
        return go;
    }

    static Sprite[] Sprites(int n)
    {
        // Holds n references to the one blank sprite; Sprites(3) gives three entries that are all
        // the same object.
        Sprite[] a = new Sprite[n];
        for (int i = 0; i < n; i++)
        {
            a[i] = blank;
        }
        return a;
    }

    static Text Txt(Transform parent, string name, string text = "")
    {
        Text t = Make(name, parent).AddComponent<Text>();
        t.text = text;
        return t;
    }

    static Image Img(Transform parent, string name, bool active = true)
    {
        Image i = Make(name, parent, 0, 0, null, active).AddComponent<Image>();
        i.sprite = blank;
        return i;
    }

    // A tappable object: Image and Button, with the listener the inspector would wire.
    static Button Btn(Transform parent, string name, UnityAction click, bool active = true)
    {
        GameObject go = Make(name, parent, 0, 0, null, active);
        go.AddComponent<Image>().sprite = blank;
        Button b = go.AddComponent<Button>();
        // A null click leaves the button with no listener.
        if (click != null)
        {
            b.onClick.AddListener(click);
        }
        return b;
    }

    static GameObject Panel(Transform parent, string name, bool active = false)
    {
        // Unlike Make, Img and Btn, a panel defaults to inactive.
        GameObject go = Make(name, parent, 0, 0, null, active);
        go.AddComponent<Image>().sprite = blank;
        return go;
    }

    static void BuildSound()
    {
        GameObject go = Make("SoundManager");
        SoundManager s = go.AddComponent<SoundManager>();
        s.BGMSource = go.AddComponent<AudioSource>();
        s.SFXSource = go.AddComponent<AudioSource>();
        // Fills every public instance field of SoundManager whose type is AudioClip or AudioClip[]
        // with named clips. Fields of any other type, including the two AudioSources set above,
        // are left alone.
        foreach (FieldInfo f in typeof(SoundManager).GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            // Every "Clip" in the field name is removed, so a field named fooClip gets a clip
            // named foo.
            string name = f.Name.Replace("Clip", "");
            if (f.FieldType == typeof(AudioClip))
            {
                f.SetValue(s, Clip(name));
            }
            else if (f.FieldType == typeof(AudioClip[]))
            {
                // booster and result get two clips and every other array gets one. Each clip is
                // named with its index, for example booster0 and booster1.
                AudioClip[] a = new AudioClip[name == "booster" || name == "result" ? 2 : 1];
                for (int i = 0; i < a.Length; i++)
                {
                    a[i] = Clip(name + i);
                }
                f.SetValue(s, a);
            }
        }
    }

    static AudioClip Clip(string name)
    {
        AudioClip c = new AudioClip();
        c.name = name;
        return c;
    }

    static void BuildRainOfFlesh()
    {
        GameObject go = Make("RainOfFlesh");
        RainOfFlesh rain = go.AddComponent<RainOfFlesh>();
        rain.startPos = new Transform[5];
        rain.dropPos = new Transform[5];
        // There are five columns, at x -2, 0, 2, 4 and 6. The starts all sit at y 6, while the
        // drops step down from y 0.5 by 0.7: 0.5, -0.2, -0.9, -1.6 and -2.3.
        for (int i = 0; i < 5; i++)
        {
            rain.startPos[i] = Make("Start" + i, go.transform, -2 + 2 * i, 6).transform;
            rain.dropPos[i] = Make("Drop" + i, go.transform, -2 + 2 * i, 0.5f - 0.7f * i).transform;
        }
        cards.rainOfFlesh = rain;
    }

    // The player at the left, its body parts, effects and every skill object the cards switch on.
    static void BuildPlayer()
    {
        // A root at (-5, -2.4), tagged Player, with a 1.4 by 1 box.
        GameObject go = Make("Player", null, -5, -2.4f, "Player");
        player = go.AddComponent<Player>();
        go.AddComponent<BoxCollider2D>().size = new Vector2(1.4f, 1);
        Transform p = go.transform;
        player.hedgehogProjectile = Projectile<HedgehogProjectile>("HedgehogProjectile");
        player.scarabProjectile = Projectile<Scarab>("ScarabProjectile");
        player.thirdEyeProjectile = Projectile<ThirdEye>("ThirdEyeProjectile");

        SpriteRenderer body = Spr("Body", p);
        player.faceSR = Spr("Face", p, 0.3f, 0.1f);
        player.face_eat = blank;
        player.face_idle = blank;
        // The hat is a child of the body, not of the player, so it follows the body. Its Animator
        // goes to GameManager and its SpriteRenderer to ShopManager.
        GameObject hat = Spr("Hat", body.transform, 0, 0.5f).gameObject;
        gm.hatAnimator = hat.AddComponent<Animator>();
        shop.playerHatSpriteRenderer = hat.GetComponent<SpriteRenderer>();
        gm.player = go;
        gm.bodySprite = body.gameObject;
        gm.shadowSprite = Spr("Shadow", p, 0, -0.5f).gameObject;
        gm.deadSprite = Spr("Dead", p, 0, 0, null, false).gameObject;
        gm.puff = Spr("Puff", p, 0, 0, null, false).gameObject;
        gm.boosterEffect = Spr("BoosterEffect", p, -1, 0, null, false).gameObject;
        gm.reviveEffect = Make("ReviveEffect", p).AddComponent<ParticleSystem>();
        gm.bleedEffect = Make("BleedEffect", p).AddComponent<ParticleSystem>();

        // Skill objects go under Skills/SkillSet and are created inactive; GameManager holds both
        // containers.
        GameObject skills = Make("Skills", p);
        Transform set = Make("SkillSet", skills.transform).transform;
        gm.playerSkills = skills;
        gm.playerSkillSet = set.gameObject;
        cards.player = player;
        cards.carpace = Spr("Carapace", set, 0, 0, null, false).gameObject;
        cards.carpaceSprite = Sprites(3);
        cards.unicorn = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            // Three inactive unicorns at local (0.8, 0.2) whose boxes widen with the index: 1, 1.4
            // and 1.8 wide, each 0.6 high.
            cards.unicorn[i] = Box(Make("Unicorn" + i, set, 0.8f, 0.2f, null, false), 1 + 0.4f * i, 0.6f);
            cards.unicorn[i].AddComponent<Unicorn>();
            cards.unicorn[i].AddComponent<SpriteRenderer>().sprite = blank;
        }
        cards.hedgehog = Spr("Hedgehog", set, 0, 0, null, false).gameObject;
        cards.hedgehogSprite = Sprites(3);
        GameObject tongue = Spr("Tongue", set, 0.4f, 0, null, false).gameObject;
        // The tongue's point sits one unit to the right of the tongue.
        tongue.AddComponent<Tongue>().tonguePoint = Make("TonguePoint", tongue.transform, 1, 0).transform;
        cards.tongue = tongue;
        cards.syringe = Spr("Syringe", set, 0, 0, null, false).gameObject;
        cards.syringeSprite = Sprites(3);
        cards.rottenMaggot = Spr("RottenMaggot", set, 0, 0, null, false).gameObject;
        cards.rottenMaggotSprite = Sprites(3);
        cards.magnetSprite = Spr("MagnetSprite", set, 0, 0, null, false).gameObject;
        cards.magnetRealSprite = Sprites(3);
        cards.orbitingTeratoma = Orbiters<Teratoma>("Teratoma", set, p);
        cards.orbitingSpine = Orbiters<Unicorn>("Spine", set, p);
        // MotherMaggot hangs from the player itself rather than from the skill set. It has a 3 by
        // 6 box at local (1, 1) and is given the player and GameManager.
        MotherMaggot mother = Box(Make("MotherMaggot", p, 1, 1, null, false), 3, 6).AddComponent<MotherMaggot>();
        mother.player = player;
        mother.gameManager = gm;
        cards.motherMaggot = mother.gameObject;

        // Pets that move on their own and the magnet that follows the player: roots, off at first.
        GameObject magnet = Make("Magnet", null, -5, -2.4f, null, false);
        // The magnet starts at the player's position and gets the player's transform. CardManager
        // keeps its circle collider; the effector is added with default settings.
        magnet.AddComponent<Magnet>().playerTransform = p;
        cards.magnetCollider = magnet.AddComponent<CircleCollider2D>();
        magnet.AddComponent<PointEffector2D>();
        cards.magnet = magnet;

        Overseer overseer = Spr("Overseer", null, -3, 1, null, false).gameObject.AddComponent<Overseer>();
        overseer.overseerSpriteR = overseer.GetComponent<SpriteRenderer>();
        overseer.overseerSprite = Sprites(2);
        // The laser is a child 6.5 units to the right of the overseer, with its own box and a
        // Unicorn component.
        overseer.laser = Spr("Laser", overseer.transform, 6.5f, 0).gameObject;
        overseer.laserBoxcollider = overseer.laser.AddComponent<BoxCollider2D>();
        overseer.laser.AddComponent<Unicorn>();
        overseer.laserSprite = Sprites(3);
        // The overseer and the infestor both get the same area: x from -7 to -1 and y from -2.5 to
        // 2.5.
        overseer.minX = -7;
        overseer.maxX = -1;
        overseer.minY = -2.5f;
        overseer.maxY = 2.5f;
        cards.overseer = overseer.gameObject;

        Infestor infestor = Spr("Infestor", null, -3, -1, null, false).gameObject.AddComponent<Infestor>();
        infestor.infestorSpriteR = infestor.GetComponent<SpriteRenderer>();
        infestor.infestorSprite = Sprites(2);
        infestor.parasite = Projectile<Parasite>("Parasite");
        infestor.minX = -7;
        infestor.maxX = -1;
        infestor.minY = -2.5f;
        infestor.maxY = 2.5f;
        cards.infestor = infestor.gameObject;
    }

    static GameObject[] Orbiters<T>(string name, Transform set, Transform center) where T : Component
    {
        // Makes three inactive objects named name0 to name2 at local (1, 0) under the skill set.
        // Each gets a T, an Orbit around center and a circle of radius 0.4; BuildPlayer passes the
        // player's transform as center.
        GameObject[] a = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            a[i] = Spr(name + i, set, 1, 0, null, false).gameObject;
            a[i].AddComponent<T>();
            a[i].AddComponent<Orbit>().center = center;
            a[i].AddComponent<CircleCollider2D>().radius = 0.4f;
        }
        return a;
    }
}
