using UnityEngine;
using Xunit;

public class PlayerControllerTests : SceneTest
{
    [Fact]
    public void AttackPlaysForwardThenBackAndBlocksOtherAttacksWhileRunning()
    {
        Load("M1");
        var lion = scene.lion;
        var anim = lion.GetComponent<Animation>();
        var state = anim["Lion_Attack_Start"];
        Frames(1);
        // Enabling the other attacks and holding their buttons during the first attack shows that
        // a running attack blocks them.
        lion.useAtack2 = lion.useAtack3 = true;
        CFInput.Hold("Fire1");
        Frames(1);
        Assert.Same(lion.attackAnimation, anim.clip);
        Assert.True(anim.isPlaying);
        Assert.Equal(1f, state.speed);
        Assert.False(lion.food);
        Assert.True(PlayerController.attack);
        Assert.Same(lion.SoundOfAttack, lion.GetComponent<AudioSource>().clip);
        Assert.True(lion.GetComponent<AudioSource>().isPlaying);

        CFInput.Hold("Fire2");
        CFInput.Hold("Fire3");
        Frames(2);
        // After two frames the state sits at the clip's one-second end with speed −1, so the clip
        // now plays backwards.
        Assert.Equal(-1f, state.speed);
        Assert.Equal(1f, state.time);
        Assert.True(lion.food);
        Assert.True(PlayerController.attack);
        Frames(1);
        Assert.False(PlayerController.attack);
        Assert.False(PlayerController.attack2);
        Assert.False(PlayerController.attack3);
        Assert.Equal(-1f, state.speed);

        // Fire2 is still held, but useAtack2 is off, so attack2 must stay false and the clip must
        // not change.
        CFInput.Release("Fire1");
        CFInput.Release("Fire3");
        lion.useAtack2 = false;
        Frames(1);
        Assert.False(PlayerController.attack2);
        Assert.Same(lion.attackAnimation, anim.clip);
    }

    [Fact]
    public void JumpRisesWithGravityOffForJumpHeightAndWaitsBeforeTheNext()
    {
        Load("M1");
        var lion = scene.lion;
        var body = lion.GetComponent<Rigidbody>();
        Frames(1);
        float ground = lion.transform.position.y;
        CFInput.Hold("Jump");
        Frames(2);
        Assert.Same(lion.jumpAnimation, lion.GetComponent<Animation>().clip);
        Assert.False(body.useGravity);
        Frames(1);
        Assert.Equal(ground + lion.jumpSpeed * 0.5f, lion.transform.position.y);
        Assert.True(body.useGravity);
        // Jump is still held, yet two more frames bring no new rise: the next jump waits.
        Frames(2);
        Assert.True(body.useGravity);
        Assert.Equal(ground + lion.jumpSpeed * 0.5f, lion.transform.position.y);
    }

    [Fact]
    public void DeathCostsOneLifeAndTheLionGetsUpAfterWaitAfterDeath()
    {
        var m = Load("M1");
        var anim = scene.lion.GetComponent<Animation>();
        Frames(1);
        // This takes health down by exactly its current value, to 0, which kills the lion.
        m.Updatehealthrs(-m.PlayerHealth);
        Frames(1);
        Assert.Same(scene.lion.dieAnimation, anim.clip);
        Assert.Equal(WrapMode.Loop, anim.wrapMode);
        Assert.True(anim.isPlaying);
        Assert.Equal(2, LevelManager.lives);
        Frames(2);
        Assert.Equal(2, LevelManager.lives);
        Assert.False(anim.isPlaying);
        // Health is back to playerMH while lives still reads 2. The drop to 1 comes a frame later,
        // so a check on lives has to wait that extra frame.
        Assert.Equal(LevelManager.playerMH, LevelManager.playerH);
        Frames(1);
        Assert.Equal(1, LevelManager.lives);
    }
}
