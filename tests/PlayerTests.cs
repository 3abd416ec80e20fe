/*
 * Drives the level with Level.Start and scripted Level.Play steps ("wait" seconds, "tap" x y,
 * "key" name), then checks the player's script by what GUI.shown drew and what Engine.log
 * recorded. Player() finds the PlayerRotation on the Main Camera, and Shown matches a prefix of
 * any drawn entry.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class PlayerTests
{
    public static PlayerRotation Player() { return GameObject.Find("Main Camera").GetComponent<PlayerRotation>(); }
    public static bool Shown(string start) { return GUI.shown.Any(shown => shown.StartsWith(start)); }

    [Theory]
    [InlineData(0, false)]
    [InlineData(1, true)]
    public void StartLoadsPropertiesTexturesAndActivity(int selectedGun, bool gunShown)
    {
        // A health of -5 would survive only if the player properties were never loaded, since
        // loading sets it to 1000.
        PlayerProperties.playerHealth = -5;
        Level.Start();
        // The pref is written after Level.Start yet still decides GunTT, so the properties are
        // expected to be read during the first played frame.
        PlayerPrefs.SetInt("SelectedGun", selectedGun);
        Level.Play("wait 0.1");
        var player = Player();
        Assert.Equal(1000, PlayerProperties.playerHealth);
        Assert.Equal(gunShown, player.SPlayerProperties.GunTT.activeSelf);
        // Resources.Load takes the width from the PNG header, so a width above zero means the file
        // was found; 17 private Texture fields must load.
        var textures = typeof(PlayerRotation).GetFields(BindingFlags.NonPublic | BindingFlags.Instance).Where(f => f.FieldType == typeof(Texture));
        Assert.Equal(17, textures.Count(f => ((Texture)f.GetValue(player)).width > 0));
        Assert.Equal(player.WEAPON_TT, player.SelWeapon);
        Assert.NotNull(PlayerRotation.jObjectP);
    }

    [Fact]
    public void HudShowsWeaponsAndAHealthBarThatAHealthBoxFillsAgain()
    {
        Level.Start();
        Level.Play("wait 0.1");
        foreach (string shown in new[] { "texture targetPointer", "texture clockFG at 28,25 129x", "texture clockBG", "label 2/10 ", "label 30/90 ", "label 8/ ", "label ∞ ", "texture texFire at 686,336 104x104", "button texPause" })
            Assert.True(Shown(shown), shown);
        PlayerProperties.playerHealth = 600;
        // At 600 health the bar shrinks from 129 to 78 wide. The tap at 738 380 falls inside the
        // fire button (x 686 to 790, y 336 to 440), which then draws 113 wide, 5 pixels up and
        // left.
        Level.Play("tap 738 380");
        Assert.True(Shown("texture clockFG at 28,25 78x"));
        Assert.True(Shown("texture texFire at 681,331 113x113"));

        var camera = GameObject.Find("Main Camera").transform;
        // The one-second wait lets the gun fire again after the tap above; hitting the Health box
        // removes it and restores health to 1000.
        camera.rotation = Quaternion.LookRotation(GameObject.Find("Health").transform.position - camera.position);
        Level.Play("wait 1");
        Level.Play("tap 738 380");
        Level.Play("wait 0.1");
        Assert.Null(GameObject.Find("Health"));
        Assert.Equal(1000, PlayerProperties.playerHealth);
        Assert.True(Shown("texture clockFG at 28,25 129x"));
    }

    [Fact]
    public void TwoShotsTakeTheSoldierDownAndLeaveItsRagdoll()
    {
        Level.Start();
        // Of two taps with no wait between them only one fires, so the burst drops from 8 to 7.
        Level.Play("tap 738 380");
        Level.Play("tap 738 380");
        Assert.Equal(7, Player().DplayerGunBurst);
        Assert.Equal(2, GameObject.Find("Player").transform.position.y);
        foreach (string happened in new[] { "GunTT plays TTFire", "sound TTFireSound", "spawned FireEffect(Clone)", "Soldier plays StandingGetHit" })
            Assert.Contains(happened, Engine.log);
        var soldier = GameObject.Find("Soldier");
        // A copy 3 lower on z takes the next shot and survives it; once it is destroyed, the
        // original's second hit removes it and leaves a ragdoll that is gone within 5 seconds.
        var other = UnityEngine.Object.Instantiate(soldier, soldier.transform.position - new Vector3(0, 0, 3), Quaternion.identity);
        Level.Play("wait 1");
        Level.Play("tap 738 380");
        Level.Play("wait 0.1");
        Assert.NotNull(GameObject.Find("Soldier(Clone)"));
        UnityEngine.Object.Destroy(other);
        Level.Play("wait 1");
        Level.Play("tap 738 380");
        Level.Play("wait 0.1");
        Assert.Null(GameObject.Find("Soldier"));
        Assert.NotNull(GameObject.Find("EnemyRagdoll(Clone)"));
        Level.Play("wait 5");
        Assert.Null(GameObject.Find("EnemyRagdoll(Clone)"));
    }

    [Fact]
    public void TheEighthShotReloads()
    {
        Level.Start();
        // A second between shots lets each tap fire; the reload must not start before the eighth,
        // after which the burst is back at 8.
        for (int shot = 0; shot < 8; shot++)
        {
            Assert.DoesNotContain("GunTT plays TTReload", Engine.log);
            Level.Play("tap 738 380");
            Level.Play("wait 1");
        }
        Assert.Contains("GunTT plays TTReload", Engine.log);
        Assert.Equal(8, Player().DplayerGunBurst);
    }

    [Theory]
    [InlineData(1.5f, 1.5f, 40, 2, "0", "sound metalSound")]
    [InlineData(-10, 4, 30, 1, "0", "spawned Wood(Clone)")]
    [InlineData(0, 0, 5, 1, "0", "spawned TerrainHit(Clone)")]
    [InlineData(0, 1.5f, 25, 3, "0.4", "removed Soldier")]
    [InlineData(10, 15, 40, 3, "0.4", "removed Apache(Clone)")]
    [InlineData(1.5f, 1.5f, 40, 3, "0.9", "explosion 10")]
    [InlineData(-10, 4, 30, 3, "0.4", "explosion 0")]
    public void CheckHitActsOnWhatTheRayMeets(float x, float y, float z, int weapon, string before, string happened)
    {
        Level.Start();
        Level.Play("wait 0.1");
        var camera = GameObject.Find("Main Camera").transform;
        camera.rotation = Quaternion.LookRotation(new Vector3(x, y, z) - camera.position);
        var player = Player();
        player.SelWeapon = weapon;
        player.StartCoroutine(player.checkHit());
        Level.Play("wait " + before);
        Assert.Equal(before == "0", Happened(happened, player));
        Level.Play("wait 0.2");
        Assert.True(Happened(happened, player), happened);
    }

    // "explosion N": an explosion N further on z than the hit.
    static bool Happened(string happened, PlayerRotation player)
    {
        // Plain entries must match a log line exactly; a missing Explosion(Clone) counts as not
        // happened, and the z difference is rounded to three decimals.
        if (!happened.StartsWith("explosion ")) return Engine.log.Contains(happened);
        var explosion = GameObject.Find("Explosion(Clone)");
        return explosion && Math.Round(explosion.transform.position.z - player.hit.point.z, 3) == int.Parse(happened.Substring(10));
    }

    [Fact]
    public void WeaponButtonsSelectAndTheRocketLauncherNeedsRockets()
    {
        Level.Start();
        Level.Play("wait 0.1");
        var player = Player();
        // Weapon buttons sit at x 65: y 254 picks the TT and stores 1, y 92 the rocket launcher, y
        // 173 the gun; with counterRL at 0 the rocket button keeps the gun.
        Level.Play("tap 65 254");
        Assert.True(player.SPlayerProperties.GunTT.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("SelectedGun"));
        Level.Play("tap 65 92");
        Assert.Equal(player.WEAPON_RL, player.SelWeapon);
        Assert.False(player.SPlayerProperties.GunTT.activeSelf);
        Level.Play("tap 65 173");
        Assert.Equal(player.WEAPON_GUN, player.SelWeapon);
        player.counterRL = 0;
        Level.Play("tap 65 92");
        Assert.Equal(player.WEAPON_GUN, player.SelWeapon);
    }

    [Fact]
    public void ScopeTogglesTheFieldOfView()
    {
        Level.Start();
        // The scope button toggles the field of view between 10 and 40, drawing the scope in place
        // of the target pointer.
        Level.Play("tap 760 223");
        Level.Play("wait 0.1");
        Assert.Equal(10, Camera.main.fieldOfView);
        Assert.True(Shown("texture snipper"));
        Assert.False(Shown("texture targetPointer"));
        Level.Play("tap 760 223");
        Level.Play("wait 0.1");
        Assert.Equal(40, Camera.main.fieldOfView);
    }

    [Fact]
    public void EscapePausesAndResumePlaysOnWithTheHelicopterSound()
    {
        Level.Start();
        Level.Play("key Escape");
        // Pausing disables the helicopter's audio and resuming at 252 239 enables it; SoundOn set
        // to "False" disables it again within a frame.
        var heliSound = GameObject.Find("Apache(Clone)").audio;
        Assert.True(Shown("label Paused"));
        Assert.False(heliSound.enabled);
        Level.Play("tap 252 239");
        Level.Play("wait 0.1");
        Assert.False(Shown("label Paused"));
        Assert.True(heliSound.enabled);
        PlayerPrefs.SetString("SoundOn", "False");
        Level.Play("wait 0.1");
        Assert.False(heliSound.enabled);
    }

    [Theory]
    [InlineData(false, "tap 396 239", 1)]
    [InlineData(false, "tap 540 239", 0)]
    [InlineData(true, "tap 324 239", 1)]
    [InlineData(true, "tap 516 239", 0)]
    public void RestartAndMenuLoadTheirLevelsOnPauseAndGameOver(bool dead, string tap, int level)
    {
        Level.Start();
        Level.Play("wait 0.1");
        PlayerProperties.playerHealth = dead ? 0 : 1000;
        Level.Play(dead ? "wait 0.1" : "key Escape");
        Assert.True(Shown(dead ? "label Game Over" : "label Paused"));
        Assert.Equal(dead ? 0 : 1, Player().SelWeapon);
        Level.Play(tap);
        Level.Play("wait 0.1");
        foreach (string happened in new[] { "activity indicator shown", "ad plugin: hideInMobi", "loaded level " + level })
            Assert.Contains(happened, Engine.log);
        // Health is 1000 after loading level 1 or leaving the pause screen, and stays 0 when game
        // over leads to the menu.
        Assert.Equal(level == 1 || !dead ? 1000 : 0, PlayerProperties.playerHealth);
    }
}
