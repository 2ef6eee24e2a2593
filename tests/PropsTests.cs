using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class PropsTests : SceneTest
{
    [Fact]
    public void PlatformGoesToPointToGoAndBackTurningWithinOneUnitOfEachEnd()
    {
        Load("M1");
        var platform = scene.platform.transform;
        var path = Enumerable.Range(0, 22).Select(_ =>
        {
            Frames(1);
            // Rounding to three decimals absorbs float error, so the path compares as whole units.
            return MathF.Round(platform.position.x, 3);
        }).ToArray();
        // The path has to land exactly on 10 and on 0 before reversing.
        Assert.Equal(new float[] { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 9, 8, 7, 6, 5, 4, 3, 2, 1, 0, 1 }, path);
    }

    [Fact]
    public void SpinnerTurnsByItsAnglesPerSecondUnlessTimeIsFrozen()
    {
        Load("M1");
        scene.spinner.angleYPerSecond = 20f;
        Frames(1);
        Assert.Equal(new Vector3(0f, 10f, 70f), scene.spinner.transform.eulerAngles);
        // With timeScale 0, Engine.Frame sets deltaTime to 0, so the angles must stay where the
        // first frame left them.
        Time.timeScale = 0f;
        Frames(1);
        Assert.Equal(new Vector3(0f, 10f, 70f), scene.spinner.transform.eulerAngles);
    }

    [Fact]
    public void TextZoneShowsAndHidesRenderersForThePlayerOnly()
    {
        Load("M1");
        var sign = scene.zone.go_Show[0].GetComponent<Renderer>();
        var hint = scene.zone.go_Hide[0].GetComponent<Renderer>();
        Frames(1);
        // An untagged collider must leave both renderers as they were.
        scene.zone.gameObject.SendMessage("OnTriggerEnter", new GameObject("deer").AddComponent<Collider>());
        Assert.False(sign.enabled);
        Assert.True(hint.enabled);
        scene.zone.gameObject.SendMessage("OnTriggerEnter", scene.lionCollider);
        Assert.True(sign.enabled);
        Assert.False(hint.enabled);
    }

    [Fact]
    public void TeleportSendsOnlyThePlayerToEachKindOfTarget()
    {
        Load("M1");
        var teleport = scene.teleport;
        var sound = teleport.GetComponent<AudioSource>();
        var lion = scene.lion.transform;
        Frames(1);
        var deer = new GameObject("deer").AddComponent<Collider>();
        Enter(deer);
        // Only the player is moved, and only the player makes a sound: the deer stays at the
        // origin and the teleport's AudioSource stays silent.
        Assert.Equal(new Vector3(0f, 0f, 0f), deer.transform.position);
        Assert.False(sound.isPlaying);

        teleport.EnablePlayerRotation = true;
        teleport.PlayerRotation = new Vector3(0f, 90f, 0f);
        Enter(scene.lionCollider);
        Assert.Equal(teleport.AnotherPlaceCoordinates, lion.position);
        Assert.Equal(teleport.PlayerRotation, lion.eulerAngles);
        Assert.Same(teleport.TeleportationSound, sound.clip);
        Assert.True(sound.isPlaying);

        teleport.TeleportTo = Teleport.TeleportTarget.AnotherObject;
        teleport.AnotherObject = new GameObject("rock");
        teleport.OffsetAboutObject = new Vector3(1f, 2f, 3f);
        teleport.AnotherObject.transform.position = new Vector3(5f, 0f, 5f);
        sound.Stop();
        Enter(scene.lionCollider);
        // The target is the object's position plus the offset: (5, 0, 5) + (1, 2, 3) = (6, 2, 8).
        Assert.Equal(new Vector3(6f, 2f, 8f), lion.position);
        Assert.True(sound.isPlaying);

        teleport.TeleportTo = Teleport.TeleportTarget.OpenURL;
        var stdout = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        sound.Stop();
        Enter(scene.lionCollider);
        Console.SetOut(stdout);
        Assert.StartsWith("http://", output.ToString());
        Assert.True(sound.isPlaying);

        teleport.TeleportTo = Teleport.TeleportTarget.AnotherScene;
        teleport.AnotherSceneName = "M3";
        Enter(scene.lionCollider);
        Assert.Equal("M3", Application.loadedLevelName);
    }

    /// <summary>
    /// Enter calls OnTriggerEnter on every MonoBehaviour of the teleport's object.
    /// </summary>
    private void Enter(Collider other)
    {
        scene.teleport.gameObject.SendMessage("OnTriggerEnter", other);
    }
}
