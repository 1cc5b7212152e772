/*
 * Xunit tests that play the Level scene in 20 ms frames and check chasing, firing, damage,
 * scoring, the timer, pausing, form switching, level reloads and ads. The scene and the game's
 * statics outlive a test, so the constructor resets the first level's timer and the score, then
 * reloads and rebuilds the level before each test, and parallel runs are off for the same reason.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays the example's level scene with the stand-in's frame call.
public class LevelTests
{
    public LevelTests()
    {
        GameController.TimerPerlevel[0] = 60;
        PlayerPrefs.SetInt("Score", 0);
        Application.LoadLevel(2);
        Level.Build();
    }

    static void Play(float seconds)
    {
        for (float t = 0; t < seconds; t += 0.02f) Host.Frame(0.02f);
    }

    static float Away(EnemyAI enemy) => Vector3.Distance(enemy.transform.position, Level.robot.position);

    [Fact]
    public void EnemyChasesThenFiresAFullFireRateAfterReachingRange()
    {
        Level.enemies[0].gameObject.SetActive(false);
        EnemyAI enemy = Level.enemies[1];
        Level.robot.gameObject.SetActive(false);
        Play(0.1f);
        Level.robot.gameObject.SetActive(true);
        Play(0.1f);
        Assert.True(Away(enemy) > 20);
        while (!enemy.isStartFiring) Play(0.02f);
        Assert.True(Away(enemy) < 12);
        Play(0.9f);
        Assert.Equal(100, ModeChanger._playerHeath);
        Play(0.2f);
        Assert.Equal(90, ModeChanger._playerHeath);
        // The hit effect copy is found by name because Instantiate gives an active object.
        Assert.True(GameObject.Find("HitEffect(Clone)").GetComponent<ParticleEmitter>().emit);
    }

    [Fact]
    public void EnemyShotStopsAtTheNearestHitAndAMissDamagesNothing()
    {
        Level.enemies[1].gameObject.SetActive(false);
        GameObject wall = new GameObject("Wall");
        wall.transform.position = new Vector3(0, 0, 4);
        wall.AddComponent<SphereCollider>().radius = 1;
        Play(2.5f);
        Assert.Equal(100, ModeChanger._playerHeath);
        wall.SetActive(false);
        Play(1.1f);
        float health = ModeChanger._playerHeath;
        Assert.True(health < 100);
        // The test expects no more damage once the robot's collider has radius 0.
        Level.robot.GetComponent<SphereCollider>().radius = 0;
        Play(2.5f);
        Assert.Equal(health, ModeChanger._playerHeath);
    }

    [Fact]
    public void DeadEnemyStopsAndIsRemovedAfterOneSecond()
    {
        EnemyAI enemy = Level.enemies[1];
        Play(0.1f);
        enemy.muzzileflash.GetComponent<MeshRenderer>().enabled = true;
        enemy.CreateDeathScene();
        Assert.False(enemy.muzzileflash.GetComponent<MeshRenderer>().enabled || enemy.GetComponent<Animation>().isPlaying);
        // Removal is expected between 0.9 and 1.1 s after CreateDeathScene; until then the object
        // is alive and isdead.
        Play(0.9f);
        Assert.True(enemy && enemy.isdead);
        Play(0.2f);
        Assert.True(enemy == null);
    }

    [Fact]
    public void HeldFireKillsTheEnemyInRangeOnce()
    {
        Level.gun.Set_Fire_down();
        Play(2f);
        Assert.True(Level.enemies[0].isdead);
        Assert.Equal(1, Level.modes.currentenemy);
        Assert.Equal(100, PlayerPrefs.GetInt("Score"));
        Assert.True(Physics.GetIgnoreCollision(GameObject.Find("Bullet(Clone)").GetComponent<Collider>(), Level.robot.GetComponent<Collider>()));
        Level.gun.Set_Fire_Up();
        Play(0.6f);
        Assert.Null(GameObject.Find("MuzzleFlash(Clone)"));
    }

    [Fact]
    public void KillingEveryEnemyScoresEachOnceAndWinsTheLevel()
    {
        Play(0.1f);
        foreach (EnemyAI enemy in Level.enemies)
            for (int i = 0; i < 6; i++) enemy.GetComponent<HealthManager>().Dodamage();
        Play(0.1f);
        Assert.Equal(1100, PlayerPrefs.GetInt("Score"));
        Assert.Equal("Level complete", Level.message.text);
    }

    [Fact]
    public void ConverterPutsTheCarInPlaceAndBlinksIt()
    {
        Play(0.1f);
        Level.robot.position = new Vector3(3, 0, -2);
        Level.modes.Converter();
        Assert.True(Level.car.gameObject.activeSelf && Level.modes._car_Cam.gameObject.activeSelf && !Level.robot.gameObject.activeSelf);
        Assert.Equal(3, Level.car.position.x);
        Assert.Same(Level.modes.robot, Level.modes.buton.sprite);
        MeshRenderer body = Level.car.GetComponent<MeshRenderer>();
        List<bool> seen = new List<bool> { body.enabled };
        // Thirty frames cover 0.6 s; only changes of the renderer's enabled state are recorded.
        for (int i = 0; i < 30; i++)
        {
            Host.Frame(0.02f);
            if (seen[seen.Count - 1] != body.enabled) seen.Add(body.enabled);
        }
        Assert.Equal(new[] { true, false, true, false, true }, seen);
    }

    [Fact]
    public void TimerShowsTheFullTimeFirstAndEndsTheGameAtTimeOver()
    {
        // A 2 s level: with 0.48 s left the label still shows 0: 1, and the game ends once the 2 s
        // run out.
        GameController.TimerPerlevel[0] = 2;
        Play(0.02f);
        Assert.Equal("0: 2", Level.timerText.text);
        Play(1.5f);
        Assert.Equal("0: 1", Level.timerText.text);
        Play(0.6f);
        Assert.Equal("Time over", Level.message.text);
    }

    [Fact]
    public void PauseHoldsTheTimerAndTheEnemies()
    {
        Play(1.5f);
        Level.game.PauseGame();
        string label = Level.timerText.text;
        float health = ModeChanger._playerHeath, away = Away(Level.enemies[1]);
        // Pause must freeze the label, the health and Enemy2's distance together.
        Play(2f);
        Assert.Equal((label, health, away), (Level.timerText.text, ModeChanger._playerHeath, Away(Level.enemies[1])));
        Level.game.ResumeGame();
        Play(1.1f);
        // Only the 2.6 s played unpaused count against the 60 s timer.
        Assert.Equal("0: 58", Level.timerText.text);
    }

    [Fact]
    public void RobotAndCarShareHealthAndThePlayerDiesOnce()
    {
        Play(0.1f);
        // Five hits of 10 on the robot and five on the car bring the shared health from 100 to 0.
        for (int i = 0; i < 5; i++) Level.robot.GetComponent<HealthManager>().Dodamage();
        Level.modes.Converter();
        for (int i = 0; i < 5; i++) Level.car.GetComponent<HealthManager>().Dodamage();
        Assert.True(Level.car.GetComponent<HealthManager>().Isdied);
        Assert.Equal("You died", Level.message.text);
        // GameOverMessage ignores calls once the game is over, so the first result stays.
        Level.game.GameOverMessage(1);
        Assert.Equal("You died", Level.message.text);
    }

    [Fact]
    public void OnlyTheFirstForeverSurvivesALevelLoad()
    {
        Play(0.02f);
        Forever first = Forever.forever;
        Application.LoadLevel(2);
        Level.Build();
        // The new Forever is expected gone after two frames while the first remains.
        Play(0.04f);
        Assert.True(first && Level.forever == null);
    }

    [Fact]
    public void AdsLoadThenShowAndCoroutinesWaitUntilReady()
    {
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        adstest.Instance.Load_Admob_InterstitialAd();
        adstest.Instance.Show_Admob_InterstitialAd();
        // The Leadbolt coroutine starts before the session and cache exist, so it must keep
        // waiting and show only within the next two frames.
        new GameObject("Ads").AddComponent<MonoBehaviour>().StartCoroutine(adstest.Instance.ShowLeadboltIntertestial());
        adstest.Instance.InitLeatbolt();
        adstest.Instance.CacheLeatbolt();
        Assert.DoesNotContain("Leadbolt: shows", output.ToString());
        Play(0.04f);
        Assert.Contains("Leadbolt: shows inapp", output.ToString());
        Assert.Contains("AdMob: shows the interstitial", output.ToString());
    }
}
