/*
 * Checks the LevelManager in the scene that Mission.Build makes, through the SceneTest helpers
 * Load, Frames, Active and Enabled. Each test advances frames, calls the manager's update methods
 * or sends OnTriggerEnter by hand, then asserts on texts, arrays, canvases, cameras, audio and
 * PlayerPrefs. Asserts sit on both sides of a chosen frame, so they pin when a delayed change
 * happens as well as what it does. PlayerPrefs outlive Engine.Unload, which only Reset clears, so
 * saved totals carry into the next mission.
 */
using MadLevelManager;
using UnityEngine;
using Xunit;

public class LevelManagerTests : SceneTest
{
    [Fact]
    public void MissionStartActivatesItsAnimalsCamerasAndTargets()
    {
        var m = Load("M2");
        Frames(1);
        Assert.Equal(m.arowLoc[0].transform.position, scene.lion.transform.position);
        Assert.Equal(new[] { 5, 21, 26, 27 }, Active(m.WildAnimal));
        Assert.Equal(new[] { 0 }, Active(m.foxobj));
        Assert.Equal(new[] { 1 }, Active(m.Cam3));
        Assert.Equal(new[] { 1 }, Active(m.StartImages));
        Assert.Equal(new[] { 3, 4 }, Enabled(m.Canvases));
        Assert.Equal("2", m.targettext.text);
        Assert.Equal("M1", PlayerPrefs.GetString("Missionrs"));
    }

    [Fact]
    public void StartM1MissionHandsTheViewToCam1AfterThreeSeconds()
    {
        var m = Load("M5");
        // The sixth frame must still show Cam1 off and the seventh must show it on, which fixes
        // the hand-over to one frame.
        Frames(6);
        Assert.False(m.Cam1.enabled);
        Frames(1);
        Assert.True(m.Cam1.enabled);
        Assert.False(m.Cam2.enabled);
    }

    [Fact]
    public void NoTargetsLeftWinsWithOneWinClipAndFreezesAfterThreeSeconds()
    {
        var m = Load("M1");
        var lion = scene.lion.transform.position;
        var camera = m.Cam2.transform.position;
        Frames(1);
        // Score and the last target change in the same frame. The targets text updates on the next
        // frame, and completion and TotalScore one frame after that.
        m.UpdateScr(30);
        m.UpdateTarget(1);
        Frames(1);
        Assert.Equal("0", m.targettext.text);
        Frames(1);
        Assert.True(MadLevelProfile.IsCompleted("M1"));
        Assert.Equal(30, PlayerPrefs.GetInt("TotalScore"));
        Assert.True(m.Cam2.enabled);
        // Score added after the win must not reach the saved TotalScore, which stays 30.
        m.UpdateScr(5);
        ClipPlaysOnceThenCanvasFreezesTime(m, m.soundwin, m.Canvases[1], 6);
        Assert.Equal(30, PlayerPrefs.GetInt("TotalScore"));
        Assert.NotEqual(camera, m.Cam2.transform.position);
        // The camera moves but keeps its distance to the lion, to three decimal places, as an
        // orbit about it would.
        Assert.Equal(Vector3.Distance(camera, lion), Vector3.Distance(m.Cam2.transform.position, lion), 3);
    }

    [Fact]
    public void NoHealthLeftSendsDieAndFailsOnceAfterTwoSeconds()
    {
        var m = Load("M1");
        Frames(1);
        m.Updatehealth(60);
        Assert.Equal(0.4f, m.bar.size);
        // Updatehealthrs adds: 100 − 60 = 40 shows as 0.4, and 40 + 20 = 60 shows as 0.6.
        m.Updatehealthrs(20);
        Assert.Equal(60, LevelManager.playerH);
        Assert.Equal(0.6f, m.bar.size);
        // A second 60 brings health from 60 to 0. The die clip is set on the next frame.
        m.Updatehealth(60);
        Frames(1);
        Assert.Same(scene.lion.dieAnimation, scene.lion.GetComponent<Animation>().clip);
        Frames(1);
        ClipPlaysOnceThenCanvasFreezesTime(m, m.soundfail, m.Canvases[0], 4);
    }

    /// <summary>
    /// From the frame the outcome is decided: its clip plays and is not started again, and the
    /// canvas shows and freezes time on the given frame.
    /// </summary>
    private static void ClipPlaysOnceThenCanvasFreezesTime(LevelManager m, AudioClip clip, Canvas canvas, int frames)
    {
        var sound = m.GetComponent<AudioSource>();
        Assert.Same(clip, sound.clip);
        Assert.True(sound.isPlaying);
        // The clip is stopped here so that any later isPlaying would mean it was started again.
        sound.Stop();
        Frames(frames - 1);
        Assert.False(sound.isPlaying);
        Assert.False(canvas.enabled);
        Frames(1);
        Assert.True(canvas.enabled);
        Assert.Equal(0f, Time.timeScale);
    }

    [Fact]
    public void ScoreShowsEachFrameAndTheNextMissionStartsFromTheSavedTotal()
    {
        var m = Load("M1");
        Frames(1);
        m.UpdateScr(25);
        m.UpdateTarget1(1);
        m.UpdateTarget2(2);
        m.UpdateTarget3(3);
        Frames(1);
        Assert.Equal("25", m.Screentext.text);
        // The three extra counters are separate from targets, which stays at 1.
        Assert.Equal(new[] { 1, 2, 3, 1 }, new[] { m.targets1, m.targets2, m.targets3, m.targets });
        m.UpdateTarget(1);
        Frames(2);
        // Unload drops the scene but not PlayerPrefs, so the M2 manager built next starts its
        // score text from the saved 25.
        Engine.Unload();
        m = Mission.Build("M2").manager;
        Frames(1);
        Assert.Equal("25", m.Screentext.text);
    }

    [Fact]
    public void MessagesShowForFiveSecondsAndOnlyLayer21IsHidden()
    {
        var m = Load("M1");
        var deer = new GameObject("deer").AddComponent<Collider>();
        // The deer keeps the default layer 0. The cub is on layer 21, the only layer the manager
        // hides.
        var cub = new GameObject("cub") { layer = 21 }.AddComponent<Collider>();
        Frames(1);
        m.gameObject.SendMessage("OnTriggerEnter", deer);
        Assert.True(deer.gameObject.activeSelf);
        Assert.True(m.childfox);
        Assert.Equal(new[] { 3, 4 }, Enabled(m.Canvases));
        m.gameObject.SendMessage("OnTriggerEnter", cub);
        m.mate = true;
        Frames(1);
        Assert.False(cub.gameObject.activeSelf);
        Assert.False(m.childfox);
        Assert.Equal(new[] { 3, 4, 7, 8 }, Enabled(m.Canvases));
        Frames(9);
        Assert.Equal(new[] { 3, 4, 7 }, Enabled(m.Canvases));
        Frames(1);
        Assert.Equal(new[] { 3, 4 }, Enabled(m.Canvases));
    }
}
