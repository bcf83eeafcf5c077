// The example's scene, built as Unity's loader builds a scene file: its objects and components, their
// serialized fields (private ones set by reflection) and the data assets they point at. Awake follows
// once the whole scene is built.
using System;
using Com.LuisPedroFonseca.ProCamera2D;
using Rewired;
using Spine.Unity;
using TMPro;
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.Rendering.PostProcessing;

public static class ExampleScene
{
    public const string Name = "Level";
    public const int GroundLayer = 8;

    // Objects that the host and the tests look at, set again on each load.
    public static GameObject title, info, collectible, mountControls, goal;
    public static SkeletonAnimation tommy;
    public static PC2DAddOrRemoveCameraTargetTrack track;

    public static void Build()
    {
        new GameObject("Rewired Input Manager", typeof(InputManager));

        var camera = new GameObject("Main Camera", typeof(Camera), typeof(PostProcessVolume), typeof(PPControler),
            typeof(ProCamera2D), typeof(ProCamera2DShake), typeof(RoomsEventsExample)) { tag = "MainCamera" };
        var profile = ScriptableObject.CreateInstance<PostProcessProfile>();
        profile.AddSettings<ChromaticAberration>();
        profile.AddSettings<ColorGrading>();
        profile.AddSettings<Grain>();
        camera.GetComponent<PostProcessVolume>().profile = profile;

        var app = new GameObject("MainApplication", typeof(MainApplication));
        var controller = Child(app, "ApplicationController", typeof(ApplicationController));
        var game = Child(controller, "GameController", typeof(GameController)).GetComponent<GameController>();
        var input = Child(controller, "InputController", typeof(InputController)).GetComponent<InputController>();
        Child(controller, "RythmController", typeof(RythmController));
        var ui = Child(controller, "UIController", typeof(UIController)).GetComponent<UIController>();
        var model = Child(app, "ApplicationModel", typeof(ApplicationModel)).GetComponent<ApplicationModel>();
        Set(model, "_gameData", ScriptableObject.CreateInstance<GameData>());
        Set(model, "_defaultPlayerData", Profile(false));

        var canvas = new GameObject("Canvas", typeof(RectTransform));
        ui.mainMenuUI = Child(canvas, "MainMenu", typeof(RectTransform), typeof(MainMenuUI)).GetComponent<MainMenuUI>();
        title = Child(ui.mainMenuUI.gameObject, "Title", typeof(RectTransform));
        info = Child(ui.mainMenuUI.gameObject, "Info", typeof(RectTransform));
        info.SetActive(false);
        Set(ui.mainMenuUI, "_title", title);
        Set(ui.mainMenuUI, "_info", info);
        ui.gameUI = Child(canvas, "HUD", typeof(RectTransform), typeof(InGameMenuUI), typeof(TextMeshProUGUI)).GetComponent<InGameMenuUI>();
        ui.gameUI.GetComponent<TextMeshProUGUI>().text = "0";
        Set(ui.gameUI, "_score", ui.gameUI.GetComponent<TextMeshProUGUI>());
        ui.GameOver = Child(canvas, "GameOver", typeof(RectTransform), typeof(GameOver)).GetComponent<GameOver>();
        var timer = Child(canvas, "RythmTimer", typeof(RectTransform), typeof(RythmTimer));
        var bar = (RectTransform)Child(timer, "Bar", typeof(RectTransform)).transform;
        var marker = (RectTransform)Child(bar.gameObject, "Marker", typeof(RectTransform)).transform;
        bar.sizeDelta = new Vector2(400, 20);
        marker.sizeDelta = new Vector2(20, 20);
        Set(timer.GetComponent<RythmTimer>(), "_barVisual", bar);
        Set(timer.GetComponent<RythmTimer>(), "_currentTimeVisual", marker);

        // The level: each object stands with its feet at the given x and y.
        var world = new GameObject("World");
        Box(world, "Ground", "Untagged", 70, -1, 300, 1).layer = GroundLayer;
        Box(world, "Platform", "Platform", 3, 1.1f, 4, 0.2f).layer = GroundLayer;
        var player = Box(world, "Player", "Player", 0, 0, 1, 2);
        input.playerMovement = player.AddComponent<PlayerMovement>();
        player.AddComponent<PlayerAnimation>();
        var graphics = Child(player, "Graphics");
        tommy = Child(graphics, "Tommy", typeof(SkeletonAnimation), typeof(Blinker)).GetComponent<SkeletonAnimation>();
        tommy.state.SetAnimation(0, "walk", true);
        Child(player, "WalkDust", typeof(ParticleSystem));
        input.playerMovement._audioSourceJump = Child(player, "JumpSound", typeof(AudioSource)).GetComponent<AudioSource>();
        input.playerMovement._audioSourceJumpDown = Child(player, "JumpDownSound", typeof(AudioSource)).GetComponent<AudioSource>();
        Set(input.playerMovement, "_graphicsContainer", graphics);
        Set(input.playerMovement, "_tommySkeleton", tommy.gameObject);

        collectible = Circle(world, "Collectible", 4, 0.5f, 0.3f);
        Circle(world, "Collectible", 5.5f, 0.5f, 0.3f);

        var mount = Circle(world, "Mount", 4.5f, 0, 2.5f);
        mount.GetComponent<CircleCollider2D>().offset = new Vector2(0, 1);
        mount.AddComponent<MountAnimation>()._mount = Child(mount, "Skeleton", typeof(SkeletonAnimation)).GetComponent<SkeletonAnimation>();
        var mountObject = mount.AddComponent<MountObject>();
        mountObject._audioSource = mount.AddComponent<AudioSource>();
        Set(mountObject, "_playerData", Profile(true));
        Set(mountObject, "_mountTransform", Child(mount, "Seat").transform);
        mountControls = Child(mount, "Controls");
        Set(mountObject, "_controls", mountControls);

        Box(world, "Crowd", "Crowd", 19.5f, 0, 3, 2);
        Box(world, "Obstacle", "Obstacle", 26, 0, 1, 1);
        goal = Box(world, "Goal", "YAY", 34, 0, 1, 2);
        game.pm = Box(world, "Pursuer", "PM", -25, 0, 1, 2).AddComponent<PM>();
        game.ppController = camera.GetComponent<PPControler>();

        var landscape = new GameObject("Landscape", typeof(LandscapeGenerator));
        Scenery(landscape, "House", SpritePlacement.Background, 10, typeof(SpriteRenderer));
        Child(Scenery(landscape, "Tree", SpritePlacement.Foreground, 4.6f), "Leaves", typeof(SpriteRenderer));
        Scenery(landscape, "Cloud", SpritePlacement.Neutral, 0);

        // A camera glance at the goal from 1 s to 3 s after the scene starts.
        track = ScriptableObject.CreateInstance<PC2DAddOrRemoveCameraTargetTrack>();
        foreach (var (start, action) in new[] { (1.0, PC2DAddOrRemoveCameraTarget.Add), (3.0, PC2DAddOrRemoveCameraTarget.Remove) })
        {
            var clip = track.CreateClip<PC2DAddOrRemoveCameraTargetClip>();
            clip.start = start;
            ((PC2DAddOrRemoveCameraTargetClip)clip.asset).cameraTarget.exposedName = "goal";
            ((PC2DAddOrRemoveCameraTargetClip)clip.asset).template.action = action;
        }
        var director = new GameObject("Director", typeof(PlayableDirector)).GetComponent<PlayableDirector>();
        director.playableAsset = track;
        director.SetReferenceValue("goal", goal.transform);
    }

    static PlayerData Profile(bool mount)
    {
        var data = ScriptableObject.CreateInstance<PlayerData>();
        data.gravity = -2;
        data.jumpHeight = 2;
        data.groundCollisionLayer = 1 << GroundLayer;
        data.canResistCrowd = data.canResistObstacle = mount;
        data.canJump = !mount;
        return data;
    }

    static GameObject Child(GameObject parent, string name, params Type[] components)
    {
        var child = new GameObject(name, components);
        child.transform.SetParent(parent.transform, false);
        return child;
    }

    static void Set(object target, string field, object value)
    {
        target.GetType().GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(target, value);
    }

    static GameObject Box(GameObject parent, string name, string tag, float x, float y, float width, float height)
    {
        var box = Child(parent, name, typeof(BoxCollider2D));
        box.tag = tag;
        box.transform.localPosition = new Vector3(x, y);
        box.GetComponent<BoxCollider2D>().size = new Vector2(width, height);
        box.GetComponent<BoxCollider2D>().offset = new Vector2(0, height / 2);
        return box;
    }

    static GameObject Circle(GameObject parent, string tag, float x, float y, float radius)
    {
        var circle = Child(parent, tag, typeof(CircleCollider2D));
        circle.tag = tag;
        circle.transform.localPosition = new Vector3(x, y);
        circle.GetComponent<CircleCollider2D>().radius = radius;
        return circle;
    }

    static GameObject Scenery(GameObject landscape, string name, SpritePlacement placement, float z, params Type[] components)
    {
        var scenery = Child(landscape, name, components);
        scenery.transform.localPosition = new Vector3(0, 3, z);
        Set(scenery.AddComponent<DistanceRenderSorter>(), "_spritePlacement", placement);
        return scenery;
    }
}
