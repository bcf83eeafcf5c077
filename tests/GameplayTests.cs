/*
 * Drives whole play sessions through text commands: Do runs commands such as StartGame, Run, Jump
 * or wait and returns a status text that tests search for fields like score= and pm=, Until polls
 * the scene until a condition holds, and At reads the player's position. Tests then check speed,
 * streak, the player profile, the pursuer pm and the UI panels. Many of them move the player
 * straight to spots the tests treat as a crowd (17), an obstacle (25) or the goal (33). MountUp
 * and JumpTop are shared steps that several tests reuse.
 */
using Com.LuisPedroFonseca.ProCamera2D;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class GameplayTests : SceneTest
{
    /// <summary>
    /// The profile of the scene's mount; tests give it to the player as the profile that cannot
    /// jump yet resists crowds and obstacles.
    /// </summary>
    static PlayerData MountProfile => Object.FindObjectOfType<MountObject>().playerData;

    [Fact]
    public void Starting_hides_the_title_and_walks_the_player_right_while_the_pursuer_waits_2_s()
    {
        var first = Do("StartGame", "wait 1");
        // The returned status shows the title gone (menu=empty) and the pursuer still at its start
        // x of -25.
        Assert.Contains("score=0 anim=walk menu=empty gameover=hidden started=yes over=no pm=-25.00", first);
        Assert.InRange(At.x, 0.99f, 1.05f);
        var beat = App.rythm.rythmTimer;
        // An unknown command is rejected in the returned text, and the beat keeps running past it.
        Assert.StartsWith("unknown command", Do("Jmp"));
        Assert.Contains("score=0", Do("wait 2"));
        Assert.NotEqual(beat, App.rythm.rythmTimer);
        Assert.InRange(At.x, 2.99f, 3.05f);
        // By 3 s the pursuer has moved for about 1 s after its 2 s wait, so at about 6 per second
        // it sits between -19.6 and -18.4.
        Assert.InRange(App.game.pm.transform.position.x, -25 + 6 * 0.9f, -25 + 6 * 1.1f);
    }

    [Fact]
    public void Run_on_the_beat_adds_speed_and_streak_once_a_window_and_a_missed_window_resets_the_streak()
    {
        // A press 1.5 s in lands on the beat and gives a speed of 14.5 to 15 and a streak of 5.
        Do("StartGame", "wait 1.5", "Run");
        var speed = App.input.moveForwardVelocity;
        Assert.InRange(speed, 14.5f, 15);
        Assert.Equal(5, App.game.streak);
        // A second press in the same window adds no streak, and by then the speed has already
        // eased down.
        Do("Run");
        Assert.Equal(5, App.game.streak);
        Assert.True(App.input.moveForwardVelocity < speed);
        // Another 1.5 s without a press still keeps the streak.
        Do("wait 1.5");
        Assert.Equal(5, App.game.streak);
        // After 3 more seconds without a press a window has passed unused, so the streak resets
        // and the speed falls below 1.
        Do("wait 3");
        Assert.Equal(0, App.game.streak);
        Assert.True(App.input.moveForwardVelocity < 1);
    }

    [Theory]
    [InlineData(0.75f, 13, 3)]
    [InlineData(0.95f, 17, 7)]
    [InlineData(0.5f, 0, 0)]
    public void A_press_maps_the_beat_onto_speed_and_streak(float beat, float speed, int streak)
    {
        // Each row starts from speed 3 and streak 2; at beat 0.75 they become 13 and 3, at 0.95
        // they become 17 and 7, and 0.5 resets both to 0.
        Do("StartGame");
        App.input.moveForwardVelocity = 3;
        App.game.AddStreak(2);
        Player.PlayerMove(beat);
        Assert.Equal(speed, App.input.moveForwardVelocity, 3);
        Assert.Equal(streak, App.game.streak);
    }

    static float JumpTop()
    {
        float top = 0;
        // The running maximum is updated in the left operand, so it changes on every poll; polling
        // stops once a peak above 0 has been seen and the player is back at height 0.
        Until(() => (top = Mathf.Max(top, At.y)) > 0 && At.y == 0);
        return top;
    }

    [Fact]
    public void Jump_rises_by_the_profile_s_force_and_lands_with_one_shake()
    {
        Do("StartGame", "Jump");
        Assert.InRange(JumpTop(), 1.4f, 1.7f);
        // Landing triggers exactly one camera shake.
        Assert.Equal(1, ProCamera2DShake.Instance.shakes);
        Assert.True(Player._audioSourceJump.isPlaying);
    }

    [Fact]
    public void Jump_is_refused_in_the_air_and_on_a_profile_that_cannot_jump_but_its_sound_plays()
    {
        Do("StartGame", "Jump", "wait 0.1");
        // Stopping the jump sound first means isPlaying afterwards proves the refused air jump
        // still played it, while the single-jump peak shows there was no second lift.
        Player._audioSourceJump.Stop();
        Do("Jump");
        Assert.True(Player._audioSourceJump.isPlaying);
        Assert.InRange(JumpTop(), 1.4f, 1.7f);
        // On the mount's profile the jump is refused even on the ground: the height stays 0 but
        // the sound plays.
        App.game.SetPlayerProfile(MountProfile);
        Player._audioSourceJump.Stop();
        Do("Jump", "wait 0.5");
        Assert.Equal(0, At.y);
        Assert.True(Player._audioSourceJump.isPlaying);
    }

    [Fact]
    public void JumpDown_drops_through_the_platform_to_the_ground_and_does_nothing_on_plain_ground()
    {
        // At height 0, JumpDown keeps the player on the ground and still plays its sound; after a
        // jump up to 1.3, JumpDown drops the player back to 0 within 1 s.
        Do("StartGame", "JumpDown", "wait 0.05");
        Assert.Equal(0, At.y);
        Assert.True(Player._audioSourceJumpDown.isPlaying);
        Do("wait 0.7", "Jump", "wait 0.7");
        Assert.Equal(1.3f, At.y, 3);
        Do("JumpDown", "wait 1");
        Assert.Equal(0, At.y);
    }

    [Fact]
    public void Touching_a_collectible_scores_once_and_the_item_shrinks_away()
    {
        var item = ExampleScene.collectible;
        Do("StartGame");
        // A disabled collider marks the touch. The later null check relies on Unity's overloaded
        // ==, which is true once the item is destroyed, and a score still at 1 then shows it
        // counted only once.
        Until(() => !item.GetComponent<CircleCollider2D>().enabled);
        Assert.Contains("score=1", Do("wait 0.25"));
        Assert.InRange(item.transform.localScale.x, 0.01f, 0.99f);
        Do("wait 0.5");
        Assert.True(item == null);
        Assert.Contains("score=1", Program.Status());
    }

    static MountObject MountUp()
    {
        // A first Mount out of reach changes nothing. Once the player walks into reach the
        // controls show, and the next Mount locks input for about 1 s while the rider sits down
        // and the profile switches.
        var mount = Object.FindObjectOfType<MountObject>();
        Do("StartGame", "Mount");
        Assert.True(App.input.canUseInput);
        Assert.False(ExampleScene.mountControls.activeSelf);
        Until(() => ExampleScene.mountControls.activeSelf);
        Do("Mount");
        Assert.False(App.input.canUseInput);
        Do("wait 1");
        Assert.True(App.input.canUseInput);
        Assert.Equal("sitting", ExampleScene.tommy.state.GetCurrent(0).animationName);
        Until(() => App.game.currentPlayerProfile == mount.playerData);
        return mount;
    }

    [Fact]
    public void Mount_in_reach_climbs_on_and_rides_with_the_mount_s_profile()
    {
        var mount = MountUp();
        Do("wait 0.5");
        // While riding, the player and the mount share the same x.
        Assert.Equal(At.x, mount.transform.position.x);
        Assert.True(mount._audioSource.isPlaying);
        Assert.Equal("walk", mount.GetComponent<MountAnimation>()._mount.state.GetCurrent(0).animationName);
        Assert.False(ExampleScene.mountControls.activeSelf);
    }

    [Fact]
    public void Dismount_restores_the_default_profile_and_leaves_the_mount_idle_behind()
    {
        var mount = MountUp();
        Do("Dismount", "wait 1");
        Assert.Same(App.app.model.defaultPlayerData, App.game.currentPlayerProfile);
        Assert.True(mount.col.enabled);
        Assert.False(mount._audioSource.isPlaying);
        Assert.Equal("idle", mount.GetComponent<MountAnimation>()._mount.state.GetCurrent(0).animationName);
        Assert.Equal("walk", ExampleScene.tommy.state.GetCurrent(0).animationName);
        // After dismounting, the mount holds its x while the player walks on to more than 0.4 past
        // it.
        var x = mount.transform.position.x;
        Do("wait 0.5");
        Assert.Equal(x, mount.transform.position.x);
        Assert.True(At.x > x + 0.4f);
    }

    [Fact]
    public void A_jump_on_a_mount_that_cannot_jump_dismounts_and_jumps()
    {
        MountUp();
        // A jump on the mount's profile first restores the default profile, so a full jump height
        // follows.
        Do("Jump");
        Assert.Same(App.app.model.defaultPlayerData, App.game.currentPlayerProfile);
        Assert.InRange(JumpTop(), 1.4f, 1.7f);
    }

    [Fact]
    public void A_crowd_bleeds_the_speed_off_and_a_press_sets_it_to_10_whatever_the_beat()
    {
        Do("StartGame");
        // At x 17 a speed of 8 is bled to 0 within 1 s, and the player then stands still.
        Player.transform.position = new Vector3(17, 0);
        App.input.moveForwardVelocity = 8;
        Do("wait 1");
        Assert.Equal(0, App.input.moveForwardVelocity);
        var x = At.x;
        Do("wait 0.4");
        Assert.Equal(x, At.x);
        Do("Run");
        // A press sets the speed to 10 regardless of the beat, and then one frame of slowing at 20
        // per unit of time is taken off; the streak stays 0.
        Assert.Equal(10 - 20 * Program.FrameTime, App.input.moveForwardVelocity, 3);
        Assert.Equal(0, App.game.streak);
        // Past the crowd, at x 23, the player covers 5 to 8 in 1 s.
        Player.transform.position = new Vector3(23, 0);
        x = At.x;
        Do("wait 1");
        Assert.InRange(At.x - x, 5, 8);
    }

    [Fact]
    public void A_profile_that_resists_crowds_walks_through_at_its_usual_speed()
    {
        Do("StartGame");
        App.game.SetPlayerProfile(MountProfile);
        // Starting from 18.5, the mount's profile covers about 1 in 1 s, its usual pace, despite
        // the crowd.
        Player.transform.position = new Vector3(18.5f, 0);
        Do("wait 1");
        Assert.InRange(At.x, 19.45f, 19.55f);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void Touching_an_obstacle_ends_the_game_unless_the_profile_resists_obstacles(bool resists)
    {
        Do("StartGame");
        if (resists)
            App.game.SetPlayerProfile(MountProfile);
        Player.transform.position = new Vector3(25, 0);
        Do("wait 1");
        Assert.Equal(!resists, App.game.isGameOver);
    }

    [Fact]
    public void The_pursuer_waits_2_s_closes_in_with_the_effect_and_ends_the_game_when_it_catches_up()
    {
        var pm = App.game.pm.transform;
        Do("StartGame", "wait 1.9");
        // At 1.9 s the pursuer has not moved; 1 s later it has moved for 0.9 s at about 6 per
        // second.
        Assert.Equal(-25, pm.position.x);
        Do("wait 1");
        Assert.InRange(pm.position.x, -25 + 6 * 0.85f, -25 + 6 * 0.95f);
        Until(() => At.x - pm.position.x < 5);
        // The effect grows as the gap shrinks, out of 10: a gap of 4 gives 0.6 and a saturation of
        // -60.
        var effect = 1 - (At.x - pm.position.x) / 10;
        Camera.main.GetComponent<UnityEngine.Rendering.PostProcessing.PostProcessVolume>().profile.TryGetSettings(out UnityEngine.Rendering.PostProcessing.ColorGrading grading);
        Assert.Equal(-100 * effect, grading.saturation.value, 0);
        Until(() => App.game.isGameOver);
        Assert.True(pm.position.x <= At.x);
    }

    [Fact]
    public void The_pursuer_stays_within_50_behind_and_eases_to_the_player_s_height()
    {
        var pm = App.game.pm.transform;
        Do("StartGame", "wait 2.1");
        Player.transform.position = new Vector3(100, 0);
        Do("Jump");
        // Moving the player to x 100 pulls the pursuer to exactly 50 behind instead of leaving it
        // far back.
        Assert.Equal(At.x - 50, pm.position.x, 1);
        Do("wait 0.2");
        // The pursuer's height eases: after 0.2 s it is above 0.05 but at most half the player's
        // height.
        Assert.InRange(pm.position.y, 0.05f, At.y / 2);
    }

    [Fact]
    public void Game_over_stops_the_beat_and_the_player_dismounts_falls_face_first_and_gameplay_is_ignored()
    {
        var mount = MountUp();
        // Putting the pursuer on the player triggers game over while the player is mounted.
        App.game.pm.transform.position = At;
        Until(() => App.game.isGameOver);
        var panel = (RectTransform)App.ui.GameOver.transform;
        Assert.True(panel.gameObject.activeSelf);
        // Right after game over the panel is mid-tween, with its pivot y between -1 and 0; it
        // reaches 0.5 later, and a second GameOver call leaves it there.
        Assert.Equal(0.5f, panel.pivot.x);
        Assert.InRange(panel.pivot.y, -1, 0);
        Assert.Same(App.app.model.defaultPlayerData, App.game.currentPlayerProfile);
        var beat = App.rythm.rythmTimer;
        var x = At.x;
        // After game over, these commands move neither the beat nor the player.
        Do("Run", "Jump", "Mount", "wait 1");
        Assert.Equal(beat, App.rythm.rythmTimer);
        Assert.Equal(x, At.x);
        Assert.Equal(0, At.y);
        // Sharing the mount's parent shows the player was taken off the mount.
        Assert.Same(Player.transform.parent, mount.transform.parent);
        Assert.Equal("facefirst", ExampleScene.tommy.state.GetCurrent(0).animationName);
        Assert.Equal(0.5f, panel.pivot.y, 3);
        App.game.GameOver();
        Assert.Equal(0.5f, panel.pivot.y, 3);
    }

    [Fact]
    public void Reaching_the_goal_stops_and_hides_the_pursuer()
    {
        Do("StartGame", "wait 2.5");
        // Putting the player at the goal x of 33 hides the pursuer and freezes its x.
        Player.transform.position = new Vector3(33, 0);
        Assert.Contains("pm=hidden", Do("wait 0.5"));
        var x = App.game.pm.transform.position.x;
        Do("wait 1");
        Assert.Equal(x, App.game.pm.transform.position.x);
    }

    [Fact]
    public void Restart_after_game_over_loads_the_scene_as_it_was_and_the_game_starts_again()
    {
        Do("StartGame", "wait 1", "Restart");
        // A Restart before game over leaves the game started.
        Assert.True(App.game.gameIsStarted);
        Player.transform.position = new Vector3(25, 0);
        Do("wait 0.5");
        // The obstacle at 25 ended the game, so this Restart returns the full initial status:
        // title shown, nothing started and the pursuer back at -25.
        Assert.Contains("x=0.00 y=0.00 beat=0.00 speed=0.00 streak=0 score=0 anim=walk menu=title gameover=hidden started=no over=no pm=-25.00", Do("Restart"));
        Do("StartGame", "wait 1");
        Assert.True(App.game.gameIsStarted);
        Assert.InRange(At.x, 0.99f, 1.05f);
    }

    [Fact]
    public void ToggleUI_hides_the_menu_and_shows_it_again_but_not_during_play()
    {
        Assert.Contains("menu=hidden", Do("ToggleUI"));
        Assert.Contains("menu=title", Do("ToggleUI"));
        // During play, ToggleUI leaves the menu empty.
        Assert.Contains("menu=empty", Do("StartGame", "ToggleUI"));
    }

    [Fact]
    public void Info_gives_the_title_way_to_the_info_panel_before_the_start_only()
    {
        Assert.Contains("menu=info", Do("Info"));
        // Reloading resets the scene, so the second check runs in a fresh game where Info is
        // ignored once play has started.
        Program.Load();
        Assert.Contains("menu=empty", Do("StartGame", "Info"));
    }

    [Fact]
    public void The_beat_marker_follows_the_beat_across_the_bar()
    {
        var marker = Object.FindObjectOfType<RythmTimer>().transform.GetChild(0).GetChild(0);
        foreach (var wait in new[] { "wait 1", "wait 3" })
        {
            Do("StartGame", wait);
            // The marker's x scales the beat over half of 380: a beat of 0.5 gives 95.
            Assert.Equal(App.rythm.rythmTimer * (400 - 20) / 2, marker.localPosition.x, 3);
        }
    }
}
