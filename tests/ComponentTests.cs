/*
 * Checks single scene components by advancing the loaded scene with Program.Wait, or by capturing
 * log output with Logged, and then asserting on what the scene holds: Spine animation tracks,
 * sorting orders, child rotations, ProCamera2D targets, UI panel state and the post-processing
 * profile. Timed behaviour is pinned between two waits, so a change must fall inside that gap.
 */
using System.Collections.Generic;
using System.Linq;
using Com.LuisPedroFonseca.ProCamera2D;
using Spine;
using UnityEngine;
using UnityEngine.Rendering.PostProcessing;
using Xunit;
using Object = UnityEngine.Object;

public class ComponentTests : SceneTest
{
    [Fact]
    public void Blinker_blinks_on_track_4_again_and_again_leaving_the_body_animation()
    {
        // TrackEntry objects are collected in a set, so one blink seen over many frames counts
        // once, and each new entry on track 4 counts as a new blink.
        var blinks = new HashSet<TrackEntry>();
        for (int frame = 0; frame < 9 * 60; frame++)
        {
            Program.Wait(Program.FrameTime);
            if (ExampleScene.tommy.state.GetCurrent(4) != null)
                blinks.Add(ExampleScene.tommy.state.GetCurrent(4));
        }
        // 540 polled frames must show between 2 and 18 distinct blinks, so blinking both repeats
        // and stays spaced out.
        Assert.InRange(blinks.Count, 2, 18);
        Assert.All(blinks, blink => Assert.Equal(("blink", false), (blink.animationName, blink.loop)));
        // Track 0 still plays walk, which shows the blinks on track 4 never replace the body
        // animation.
        Assert.Equal("walk", ExampleScene.tommy.state.GetCurrent(0).animationName);
    }

    [Fact]
    public void DistanceRenderSorter_orders_by_placement_less_the_rounded_z_and_warns_without_a_renderer()
    {
        // The warning is written during Program.Load, so the scene is reloaded inside Logged to
        // capture it.
        var log = Logged(Program.Load);
        var landscape = Object.FindObjectOfType<LandscapeGenerator>().transform;
        Assert.Equal(-40, landscape.GetChild(0).GetComponent<Renderer>().sortingOrder);
        Assert.Equal(25, landscape.GetChild(1).GetComponentInChildren<Renderer>().sortingOrder);
        Assert.Contains("Could not find renderer on Cloud", log);
    }

    [Fact]
    public void LandscapeGenerator_tilts_each_child_on_its_own_within_the_range()
    {
        var landscape = Object.FindObjectOfType<LandscapeGenerator>();
        var tilts = Enumerable.Range(0, landscape.transform.childCount).Select(i => landscape.transform.GetChild(i).localRotation.eulerAngles.z).ToList();
        Assert.All(tilts, z => Assert.InRange(z, landscape.minRotationZ, landscape.maxRotationZ));
        // More than one distinct angle rules out a single random value being applied to every
        // child.
        Assert.True(tilts.Distinct().Count() > 1);
    }

    [Fact]
    public void PPControler_logs_the_volume_s_settings_on_start_and_drives_all_three()
    {
        var log = Logged(() => Program.Wait(Program.FrameTime));
        Assert.Contains("ChromaticAberration", log);
        Assert.Contains("ColorGrading", log);
        Assert.Contains("Grain", log);
        // Expected values for an input of 0.5: aberration takes the input as is and saturation is
        // -100 times it, the same scaling the pursuer test in GameplayTests checks.
        Object.FindObjectOfType<PPControler>().ControlPostProcessing(0.5f);
        var profile = Camera.main.GetComponent<PostProcessVolume>().profile;
        profile.TryGetSettings(out ChromaticAberration aberration);
        profile.TryGetSettings(out ColorGrading grading);
        profile.TryGetSettings(out Grain grain);
        Assert.Equal((0.5f, -50f, 0.165f), (aberration.intensity.value, grading.saturation.value, grain.intensity.value));
    }

    [Fact]
    public void The_camera_target_track_adds_the_goal_at_its_clip_start_and_removes_it_at_the_next()
    {
        var targets = ProCamera2D.Instance.CameraTargets;
        // Waits of 0.9 s and then 0.2 s pin the add clip's start to near 1 s; the following 2 s
        // pass the remove clip.
        Program.Wait(0.9f);
        Assert.Empty(targets);
        Program.Wait(0.2f);
        Assert.Equal(new[] { ExampleScene.goal.transform }, targets);
        Program.Wait(2);
        Assert.Empty(targets);
        var clips = ExampleScene.track.GetClips().ToList();
        Assert.Equal(new[] { "Add Camera Target", "Remove Camera Target" }, clips.Select(clip => clip.displayName));
        // None of the clips carries its own ClipReference in its template.
        Assert.All(clips, clip => Assert.Null(((PC2DAddOrRemoveCameraTargetClip)clip.asset).template.ClipReference));
    }

    [Fact]
    public void RoomsEventsExample_logs_the_current_and_previous_rooms()
    {
        var rooms = Object.FindObjectOfType<RoomsEventsExample>();
        var log = Logged(() =>
        {
            rooms.StartedRoomTransition(2, 1);
            rooms.FinishedRoomTransition(2, 1);
        });
        Assert.Contains("Started Room Transition - Current Room:2 - Previous Room:1", log);
        Assert.Contains("Finished Room Transition - Current Room:2 - Previous Room:1", log);
    }

    [Fact]
    public void GameOver_Hide_hides_the_panel_after_its_tween()
    {
        var panel = App.ui.GameOver;
        panel.Show();
        panel.Hide();
        // 0.4 s into the hide tween the panel must still be active, and by 0.6 s it has been
        // deactivated.
        Program.Wait(0.4f);
        Assert.True(panel.gameObject.activeSelf);
        Program.Wait(0.2f);
        Assert.False(panel.gameObject.activeSelf);
    }

    [Fact]
    public void WalkDustParticle_plays_the_player_s_dust()
    {
        Player.WalkDustParticle();
        Assert.True(Player.GetComponentInChildren<ParticleSystem>().isPlaying);
    }
}
