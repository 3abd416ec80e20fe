/*
 * Checks the soldier from Level.Start: it runs in, stops near the camera facing it, fires until
 * game over, and chases again when the camera moves away; also checks its fire sound and the
 * turning helper.
 */
using System;
using UnityEngine;
using Xunit;

public class SoldierTests
{
    [Fact]
    public void SoldierWalksInStopsFacesThePlayerAndAttacksUntilGameOver()
    {
        Level.Start();
        var soldier = GameObject.Find("Soldier");
        Level.Play("wait 1");
        Assert.Equal(WrapMode.Loop, soldier.animation["Run"].wrapMode);
        Assert.Equal(WrapMode.Once, soldier.animation["Fire"].wrapMode);
        Assert.True(soldier.animation.IsPlaying("Run"));
        Assert.InRange(soldier.transform.position.z, 21, 22.5f);
        Level.Play("wait 5");
        var stop = soldier.transform.position;
        // Within 10 of the camera the agent is disabled and the soldier faces down z while firing,
        // costing at most 12 health in 5 seconds.
        Assert.True(Vector3.Distance(stop, Camera.main.transform.position) < 10);
        Assert.False(soldier.GetComponent<NavMeshAgent>().enabled);
        Assert.True(soldier.transform.forward.z < -0.99f);
        Assert.Contains("spawned Flame(Clone)", Engine.log);
        Assert.InRange(PlayerProperties.playerHealth, 1000 - 3 * 4, 1000);
        Level.Play("wait 30");
        Assert.Equal(stop.z, soldier.transform.position.z);
        // Moving the camera to z -2 re-enables the agent, and the soldier closes at least 1 unit
        // without passing z 8.
        Camera.main.transform.position = new Vector3(0, 1.5f, -2);
        Level.Play("wait 0.5");
        Assert.True(soldier.GetComponent<NavMeshAgent>().enabled);
        Assert.InRange(soldier.transform.position.z, 8, stop.z - 1);
        Level.Play("wait 600");
        Assert.True(PlayerTests.Shown("label Game Over"));
    }

    [Fact]
    public void EnemySoundUnmutesTheEnemyFireSound()
    {
        Level.Start();
        GameObject.Find("Soldier").GetComponent<SoldierAI>().EnemySound();
        Assert.False(GameObject.Find("EnemyFireSound").audio.mute);
    }

    [Fact]
    public void RotateTowardPointTurnsAtMostTwoRadiansASecond()
    {
        var target = new GameObject("Target");
        target.transform.position = new Vector3(10, 0, 0);
        var turning = new GameObject("Turning");
        // With deltaTime 0.1 one call turns 0.2 radians toward the target at +x, a quarter turn
        // away; ten more calls complete it without moving the object.
        Time.deltaTime = 0.1f;
        RotatetowardsTarget.rotateTowardPoint(target, turning);
        Assert.Equal(0.2f, MathF.Acos(Vector3.Dot(turning.transform.forward, Vector3.forward)), 4);
        for (int frame = 0; frame < 10; frame++)
            RotatetowardsTarget.rotateTowardPoint(target, turning);
        Assert.Equal(1, turning.transform.forward.x, 4);
        Assert.Equal(0, turning.transform.position.z);
    }
}
