/*
 * Tests drive the game only through Host's text commands and check the status line that Host
 * returns after each one. Most tests begin with Play, which restarts on the Menu scene. Each
 * assertion then checks a prefix, suffix, substring or regex of that line.
 */
using Xunit;

// One class, so that no two tests run at once: the game's state is static.
public class GameTests
{
    /// <summary>
    /// Starts a fresh run and returns only the line from the last command, or the start line when
    /// no command is given.
    /// </summary>
    static string Play(params string[] commands)
    {
        var line = Host.Start();
        foreach (var command in commands)
            line = Host.Do(command);
        return line;
    }

    [Fact]
    public void OpensOnMenuAndPlaysMusicAsEachSceneStarts()
    {
        // Each scene load sends Start to the sound object, and the line reports the ChillMusic
        // clip once for the scene it was played in.
        Assert.StartsWith("Menu clips=[ChillMusic] ", Host.Start());
        Assert.StartsWith("Level1 clips=[ChillMusic] ", Host.Do("play"));
    }

    [Fact]
    public void QuitEndsTheGame()
    {
        Play("quit");
        Assert.True(Host.quit);
    }

    [Fact]
    public void MusicToggleSetsAudioStateKeptAcrossLoadsAndPlaysTheMusic()
    {
        // Host.Start does not reset MusicManager.audioState, which is static, so each Play here
        // sets it explicitly, and the value stays the same when play loads Level1.
        Assert.EndsWith("clips=[ChillMusic] music=True", Play("music on"));
        Assert.Contains("music=True", Host.Do("play"));
        Assert.EndsWith("clips=[ChillMusic] music=False", Play("music off"));
    }

    [Fact]
    public void RunningMovesByMoveSpeedAndFlipsTheSprite()
    {
        // At deltaTime 1/16 and moveSpeed 5, one frame with D held moves 5 × 0.0625 = 0.3125, and
        // one frame with Q moves back to 0. "wait 0.1" runs two frames with no key held, so
        // running stops.
        Assert.Contains("x=0.3125 flipX=False vy=0 isRuning=True", Play("play", "D"));
        Assert.Contains("x=0 flipX=True vy=0 isRuning=True", Host.Do("Q"));
        Assert.Contains("isRuning=False", Host.Do("wait 0.1"));
    }

    [Fact]
    public void JumpingOnlyFromTheGround()
    {
        // With no gravity in the stub, vy stays at jumpForce 5 after the jump until land sets it
        // to 0.
        Assert.Contains("vy=5 isRuning=False isJumping=True", Play("play", "Space"));
        Host.Do("leave");
        // Once the player has left the ground, Space adds nothing, so vy stays 5 and does not
        // become 10.
        Assert.Contains("vy=5 ", Host.Do("Space"));
        Assert.Contains("vy=0 isRuning=False isJumping=False", Host.Do("land"));
    }

    [Fact]
    public void KeyIsTakenWithBonus() =>
        Assert.Matches(@"clips=\[Bonus\] .* haveKey=True keyShown=False", Play("play", "touch Key"));

    [Fact]
    public void DoorOpensOnlyWithTheKey()
    {
        Assert.Contains("doorOpen=False", Play("play", "touch DoorClosed"));
        Host.Do("touch Key");
        Assert.Contains("doorOpen=True", Host.Do("touch DoorClosed"));
    }

    [Fact]
    public void BoostRaisesJumpForceUntilRemoved()
    {
        Assert.Contains("clips=[Whoosh] ", Play("play", "touch Boost"));
        // The boosted jump force is 8, and removeBoost puts it back to 5.
        Assert.Contains("vy=8 ", Host.Do("Space"));
        Assert.Contains("jumpForce=5 ", Host.Do("touch removeBoost"));
        Host.Do("touch Die");
        // After death, jumpForce is 0, and removeBoost leaves it at 0.
        Assert.Contains("jumpForce=0 ", Host.Do("touch removeBoost"));
    }

    [Fact]
    public void ExitsLoadTheNextSceneOnlyWithTheKey()
    {
        // Without the key, the exit trigger leaves the player on Level1.
        Assert.StartsWith("Level1 ", Play("play", "touch Winning"));
        Host.Do("touch Key");
        // The next level resets the key state and the jump force.
        Assert.Matches(@"^Level2 clips=\[ChillMusic\] .* haveKey=False keyShown=True doorOpen=False jumpForce=5 ", Host.Do("touch Winning"));
        Host.Do("touch Key");
        Assert.StartsWith("Level3 ", Host.Do("touch Wining2"));
        Host.Do("touch Key");
        Assert.StartsWith("EndMenu ", Host.Do("touch Wining3"));
    }

    [Fact]
    public void DeathFreezesThePlayerThenRespawnsTheSameLevel()
    {
        // Timeline at 16 frames per second: Respawn plays within the first second, Level2 is still
        // loaded with no clips after 3.5 s, and the reload with ChillMusic falls within the next
        // 0.5 s.
        var dead = Play("play", "touch Key", "touch Winning", "touch Key", "touch Die");
        Assert.Matches(@"^Level2 clips=\[Die\] .* isDead=True haveKey=False keyShown=False doorOpen=False jumpForce=0 moveSpeed=0", dead);
        Assert.Matches(@"clips=\[Respawn\] .* isDead=False", Host.Do("wait 1"));
        Assert.StartsWith("Level2 clips=[] ", Host.Do("wait 2.5"));
        Assert.Matches(@"^Level2 clips=\[ChillMusic\] .* jumpForce=5 moveSpeed=5$", Host.Do("wait 0.5"));
        Assert.Matches(@"clips=\[Spawn\] .* isDead=True .* jumpForce=0 moveSpeed=0", Host.Do("touch Die2"));
    }
}
