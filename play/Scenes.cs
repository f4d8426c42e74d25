// The game's scenes, built in code in their plainest form: the objects, names, tags and fields that the scripts look
// up. Art is a blank placeholder: empty materials and sound clips, no meshes or textures. The ground's top is at
// y = -1, so a standing player's centre is at y = 0; each feature stands in its own lane x at z = 6 (see README).
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    public static void Register()
    {
        // The home scene is a HomeManager whose background field points at a separate object
        // carrying a MeshRenderer.
        Host.Scene("home", () =>
        {
            var home = Obj("HomeManager").AddComponent<HomeManager>();
            home.background = Obj("Background");
            home.background.AddComponent<MeshRenderer>();
        });
        Host.Scene("help", () => Obj("HelpManager").AddComponent<HelpManager>());
        Host.Scene("Cinematic", () => Obj("CinematicManager").AddComponent<CinematicManager>());
        Host.Scene("game", Game);
    }

    /// <summary>
    /// The parent is set before the position, so x, y and z are world coordinates even for
    /// children; objects made during a scene build belong to that scene.
    /// </summary>
    static GameObject Obj(string name, float x = 0, float y = 0, float z = 0, GameObject parent = null, string tag = "Untagged")
    {
        var g = new GameObject(name) { tag = tag };
        g.transform.parent = parent?.transform;
        g.transform.position = new Vector3(x, y, z);
        return g;
    }

    /// <summary>
    /// Returns the object rather than the collider so that calls can be nested; nesting twice gives
    /// one object two colliders, as Weighted does.
    /// </summary>
    static GameObject Box(GameObject g, float x, float y, float z, bool trigger)
    {
        var box = g.AddComponent<BoxCollider>();
        box.size = new Vector3(x, y, z);
        box.isTrigger = trigger;
        return g;
    }

    /// <summary>
    /// A 2 by 2 by 2 trigger at player height (y 0) in lane x, at z 6.
    /// </summary>
    static GameObject Trigger(string name, float x, string tag = "Untagged") => Box(Obj(name, x, 0, 6, tag: tag), 2, 2, 2, true);

    static AudioClip Clip(string name) => new AudioClip { name = name };

    static AudioSource Audio(GameObject g, string clip)
    {
        var audio = g.AddComponent<AudioSource>();
        audio.clip = Clip(clip);
        return audio;
    }

    static Rigidbody Body(GameObject g, bool kinematic)
    {
        var body = g.AddComponent<Rigidbody>();
        body.isKinematic = kinematic;
        return body;
    }

    static Grappin Hook(GameObject g)
    {
        var hook = g.AddComponent<Grappin>();
        hook.grappinSpeedCharacter = 0.2f;
        hook.Range = 30;
        Audio(g, "grapple");
        Obj("Rope", parent: g).AddComponent<ParticleSystem>();
        return hook;
    }

    /// <summary>
    /// A kinematic platform whose top is at y = -1, level with the ground: the solid 0.5-high box
    /// spans y -1.5 to -1, and the 1.5-high trigger around the same centre spans -2 to -0.5,
    /// reaching half a unit above the top.
    /// </summary>
    static void Weighted<T>(string name, float x) where T : MonoBehaviour, new()
    {
        var g = Box(Box(Obj(name, x, -1.25f, 6), 4, 0.5f, 4, false), 4, 1.5f, 4, true);
        Body(g, true);
        g.AddComponent<T>();
    }

    /// <summary>
    /// Each checkpoint is a 3 by 2 by 3 trigger tagged CheckPoint, with a particle vortex child and
    /// green and red colours for its two states; turn becomes the yaw in rotationArrived.
    /// </summary>
    static void CheckPoint(string name, float x, float z, bool active, float turn)
    {
        var g = Box(Obj(name, x, 0, z, tag: "CheckPoint"), 3, 2, 3, true);
        Audio(g, "checkpoint");
        var checkPoint = g.AddComponent<CheckPoint>();
        checkPoint.currentlyActive = active;
        checkPoint.activateSound = Clip("checkpoint");
        checkPoint.ActiveVortexColor = new Color(0, 1, 0);
        checkPoint.DeactiveVortexColor = new Color(1, 0, 0);
        checkPoint.colorVortex = Obj(name + "Vortex", x, 0, z, g).AddComponent<ParticleSystem>();
        checkPoint.rotationArrived = new Vector3(0, turn, 0);
    }

    static void Game()
    {
        // The manager's three canvas groups sit on separate top-level objects.
        var manager = Obj("GameManager").AddComponent<GameManager>();
        manager.PauseMenu = Obj("PauseMenu").AddComponent<CanvasGroup>();
        manager.GUI_Game = Obj("GUI_Game").AddComponent<CanvasGroup>();
        manager.END_Game = Obj("END_Game").AddComponent<CanvasGroup>();
        var blackScreen = Obj("BlackScreen");
        blackScreen.AddComponent<CanvasRenderer>();
        blackScreen.AddComponent<Image>();
        // Both children of the UI object start inactive.
        var ui = Obj("UI", tag: "UI");
        var golden = Obj("GoldenCollectible", parent: ui);
        golden.AddComponent<Text>();
        golden.SetActive(false);
        Obj("ViewFinder", parent: ui).SetActive(false);
        // The ground is centred at y = -1.5 and is 1 high, so its top is at y = -1.
        Box(Obj("Ground", 0, -1.5f, 0), 400, 1, 400, false);

        // The player starts at the origin, with the camera child half a unit above its centre.
        var player = Obj("Player", tag: "Player");
        player.AddComponent<CharacterController>();
        player.AddComponent<CharacterMotor>();
        player.AddComponent<MouseLook_Old>();
        player.AddComponent<Sprint>().velocitySprint = 12;
        player.AddComponent<Player>();
        player.AddComponent<Death>().deathSound = Clip("death");
        player.AddComponent<PlayerAttachToPlatform>();
        player.AddComponent<Puuuush>();
        player.AddComponent<SwitchItem>();
        player.AddComponent<CheckPointCreator>();
        player.AddComponent<AudioSource>();
        Obj("Camera", 0, 0.5f, 0, player, "MainCamera").AddComponent<Camera>();
        // Both tools are children of the player and carry a SharedVar; the hook starts inactive
        // and only the blower is marked selected.
        var hook = Obj("GrapplingHookWithoutMesh", parent: player);
        Hook(hook);
        hook.AddComponent<SharedVar>();
        hook.SetActive(false);
        var blower = Obj("AirBlower", parent: player);
        var air = blower.AddComponent<AirBlower>();
        air.Force = 5;
        air.Range = 10;
        blower.AddComponent<SharedVar>().isSelected = true;
        Obj("Wind", parent: blower).AddComponent<ParticleSystem>();

        // The active start checkpoint is 6 units behind the player; the second one, in lane 6,
        // starts inactive and faces about (yaw 180).
        CheckPoint("CheckPointStart", 0, -6, true, 0);
        CheckPoint("CheckPoint", 6, 6, false, 180);

        var rockTrap = Obj("RockTrap", 12, 0, 6);
        // The rock hangs 6 units above its trigger, kinematic and tagged DeadlyTrap; the trigger's
        // force points 20 units down.
        var rock = Box(Obj("Rock", 12, 6, 6, rockTrap, "DeadlyTrap"), 3, 1, 3, false);
        Body(rock, true);
        rock.AddComponent<resettableItem>();
        rock.AddComponent<RockTrap>();
        Box(Obj("RockTrigger", 12, 0, 6, rockTrap), 2, 2, 2, true).AddComponent<TriggerRockTrap>().force = new Vector3(0, -20, 0);

        // The spikes are only a DeadlyTrap-tagged trigger with no script.
        Trigger("Spikes", 18, "DeadlyTrap");
        var vortex = Trigger("TrapVortex", 24);
        vortex.AddComponent<TrapVortex>();
        Audio(vortex, "vortex");

        Trigger("GrapplingPickup", 30).AddComponent<TriggerActivateGrappling>();
        // A solid WhiteMushroom-tagged block 14 units beyond the lane's trigger.
        Box(Obj("WhiteMushroom", 30, 0, 20, tag: "WhiteMushroom"), 2, 2, 2, false);

        // The movable platform's top is at y = -1 and it carries its own Grappin child; the low
        // mushroom is 6 high around y = -1.25, so it spans -4.25 to 1.75.
        var platform = Box(Obj("PlatformMovable", 36, -1.25f, 6, tag: "PlatformMovable"), 4, 0.5f, 4, false);
        Hook(Obj("PlatformHook", 36, -1.25f, 6, platform));
        Box(Obj("WhiteMushroomLow", 36, -1.25f, 20, tag: "WhiteMushroom"), 2, 6, 2, false);

        var grab = Box(Obj("PlatformGrab", 42, 0, 16, tag: "PlatformGrab"), 2, 2, 2, false);
        // The grab platform is kinematic and has gravity turned off.
        Body(grab, true).useGravity = false;
        grab.AddComponent<PlatformGrab>();

        // The crates get non-kinematic bodies, so physics moves them.
        Body(Box(Obj("Crate", 48, 0, 6), 2, 2, 2, false), false);
        Box(Obj("MushBounce", 48, 0, 14), 2, 2, 2, true).AddComponent<MushBounce>().bounciness = 10;

        // Item is taken out of the world and can only be reached through pickMeUp's prefabItem.
        var item = Host.Prefab(Obj("Item"));
        item.AddComponent<SharedVar>();
        Trigger("ItemPickup", 54).AddComponent<pickMeUp>().prefabItem = item;

        var target = Box(Obj("GoldenTarget", 60, 0, 24), 2, 2, 2, false).AddComponent<ActivateManyTimes>();
        target.objectPop = Host.Prefab(Obj("GoldenPop"));
        // Three pickups at z = 6, 10 and 14 (2 + 4i) each point their TriggerActivate at the same
        // GoldenTarget and carry a UICounter.
        for (int i = 1; i <= 3; i++)
        {
            var pickup = Box(Obj("Golden" + i, 60, 0, 2 + 4 * i), 1, 2, 1, true);
            var activate = pickup.AddComponent<TriggerActivate>();
            activate.ToActivate = target.gameObject;
            activate.pickupSound = Clip("golden");
            pickup.AddComponent<UICounter>();
        }

        var piece = Box(Obj("GrowPiece", 66, 0, 16), 2, 2, 2, false);
        piece.AddComponent<GrowUp>().GrowTime = 2;
        // The pickup's TriggerActivate targets the solid GrowPiece, 10 units further along z.
        var grow = Trigger("GrowPickup", 66).AddComponent<TriggerActivate>();
        grow.ToActivate = piece;
        grow.pickupSound = Clip("grow");

        var shroom = Trigger("Shroom", 72);
        Audio(shroom, "shroom");
        shroom.AddComponent<PickUpShroom>().points = 5;

        Body(Box(Obj("Crate2", 78, 0, 6), 2, 2, 2, false), false);
        Trigger("RepulseTrap", 84).AddComponent<RepulseTrap>();

        Weighted<PlatFormDown>("PlatFormDown", 90);
        Weighted<PlatFormUp>("PlatFormUp", 96);
        Trigger("Goal", 102).AddComponent<MyEndScript>();
        // The bounce platform and the spinner use lanes on the negative side of x; the sign sits 2
        // units above the spinner as its child.
        Trigger("BouncePlatform", -6).AddComponent<BoncePlatform>();
        var spinner = Obj("Spinner", -12, 6, 6);
        spinner.AddComponent<RotateRandom>().rotateDegreesPerSecond = new Vector3(0, 90, 45);
        Obj("Sign", -12, 8, 6, spinner).AddComponent<FixRotation>();
    }
}
