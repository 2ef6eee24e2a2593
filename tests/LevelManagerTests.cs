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
        Frames(6);
        Assert.False(m.Cam1.enabled);
        Frames(1);
        Assert.True(m.Cam1.enabled);
        Assert.False(m.Cam2.enabled);
    }
}
