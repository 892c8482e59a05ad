/*
 * Tests each job of the game by loading the play/ scenes through Race, stepping the engine one
 * 1/30 s frame at a time and pressing keys through Input. Results are read from the singletons
 * (GameManager, TypingManager, EffectManager), from PlayerPrefs and from Race.sounds, which
 * collects each clip name that AudioSource reports. All of that is static and shared between
 * tests, so each test starts from a fresh scene load by Race.Menu, Load or Start rather than
 * resetting anything itself.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using Xunit;

/// <summary>
/// One test a job of the game, each played through the scenes of play/.
/// </summary>
public class JobTests
{
    /// <summary>
    /// The runners race along z, so every distance, speed and finish check in these tests is a
    /// difference of this value.
    /// </summary>
    static float PositionZ(Component runner)
    {
        return runner.transform.position.z;
    }

    [Fact]
    public void MenuStoresTheChosenDifficultyAndLoadsTheRace()
    {
        // The Sulit button's ButtonPlay values must reach PlayerPrefs, and timeChangeMax is stored
        // as an int, so it is read back with GetInt.
        Race.Menu();
        TextMeshProUGUI loadingText = SceneManagement.Instance.textLoading;
        ButtonPlay hard = Race.Click("Sulit");
        Assert.Equal(hard.durationSlow, PlayerPrefs.GetFloat("durationSlow"));
        Assert.Equal(hard.timeChangeMax, PlayerPrefs.GetInt("timeChangeMax"));

        List<string> shown = new List<string>();
        // A cap of 300 frames is 10 seconds; GameManager.Instance tests as false until GamePlay
        // has built it, and the loading text is sampled once per frame meanwhile.
        for (int i = 0; i < 300 && !GameManager.Instance; i++)
        {
            Engine.Step(Race.frame);
            shown.Add(loadingText.text);
        }
        // Single proves the button click was the only sound during the whole load.
        Assert.Equal("buttonClick", Race.sounds.Single());
        // The percentage starts with one digit, reaches the nineties on the last frame before the
        // scene is ready, and is then replaced by Siap.
        Assert.Matches("^[0-9]%$", shown.First());
        Assert.Matches("^9[0-9]%$", shown[shown.Count - 2]);
        Assert.Equal("Siap", shown.Last());

        // One more frame after GameManager appears, as Race.Load also runs, before the rivals'
        // speeds are compared with the chosen difficulty.
        Race.Run(Race.frame);
        foreach (AIControl rival in new[] { GameManager.Instance.opponent1, GameManager.Instance.opponent2 })
        {
            Assert.Equal(hard.normal, rival.moveSpeedDefault);
            Assert.Equal(hard.boost, rival.moveSpeedBooster);
            Assert.Equal(hard.slow, rival.moveSpeedSlow);
        }
    }

    [Fact]
    public void RaceStartsAfterTheCountdownWithTheStoredDifficulty()
    {
        ButtonPlay easy = Race.Load("Mudah");
        GameManager game = GameManager.Instance;
        Assert.Equal(easy.timeSpawnMax, game.trapManager.maxTimeSpawn);
        // The first trap's countdown is drawn within the difficulty's spawn range, not fixed at
        // either end.
        Assert.InRange(game.trapManager.counterTimeSpawn, easy.timeSpawnMin, easy.timeSpawnMax);
        Assert.Equal(easy.timeChangeMin, game.opponent2.minChangeActionTime);
        Assert.Equal(easy.durationSlow, game.opponent1.durationSlowest);

        Race.Click("Mulai");
        // The intro panel hides inside the click itself, before any frame is stepped.
        Assert.False(game.canvasManager.panelIntro.activeSelf);
        List<string> countdown = new List<string>();
        // Only changed texts are recorded, so the list holds each countdown step once; the
        // 200-frame cap makes a race that never starts fail instead of looping.
        while (!game.isPlaying)
        {
            Assert.True(countdown.Count < 200);
            Engine.Step(Race.frame);
            if (countdown.LastOrDefault() != game.canvasManager.textTimerCD.text)
            {
                countdown.Add(game.canvasManager.textTimerCD.text);
            }
        }
        Assert.Equal(new[] { "3", "2", "1", "MAJU" }, countdown);
        // 5.5 s keeps the timer clear of both the 5 and 6 second edges despite float rounding in
        // Race.Run's frame count.
        Race.Run(5.5f);
        Assert.Equal("0:05", game.canvasManager.textTimer.text);
    }

    [Fact]
    public void ShortWordsAddEnergyAndThePlayerStopsWithoutIt()
    {
        CharacterControl player = Race.Start("Mudah").characterControl;
        TypingManager typing = TypingManager.Instance;

        // Energy drains with no typing, and once it is spent a further second leaves z unchanged.
        Assert.True(Race.RunUntil(() => player.currentEnergy < 1f, 30f));
        float stoppedAt = PositionZ(player);
        Race.Run(1f);
        Assert.Equal(stoppedAt, PositionZ(player));

        Race.Press(KeyCode.Space, " ");
        string word = typing.textShowen.text;
        // The shown word is checked against the private short-word list, read by reflection.
        string[] shortWords = (string[])typeof(TypingManager).GetField("listShortWord", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(typing);
        Assert.Contains(word, shortWords);
        Race.sounds.Clear();
        // Key codes for letters are their lower-case characters, and 8 is backspace; a wrong
        // letter and its erasure both click but leave the word as it was.
        Race.Press((KeyCode)'x', "x");
        Race.Press((KeyCode)8, "\b");
        Assert.Equal(word, typing.textShowen.text);
        Assert.Equal(new[] { "keyTyping", "keyTyping" }, Race.sounds);
        Race.Press((KeyCode)word[0], word.Substring(0, 1));
        Assert.Equal(word.Substring(1), typing.textShowen.text);

        float before = player.currentEnergy;
        foreach (char letter in word.Substring(1))
        {
            Race.Press((KeyCode)letter, letter.ToString());
        }
        // Energy drains during the frames spent typing, so the gain may fall short of
        // incrementEnergy by up to 1.
        Assert.InRange(player.currentEnergy, before + player.incrementEnergy - 1f, before + player.incrementEnergy);
        Assert.Equal("...", typing.textShowen.text);
        Assert.True(PositionZ(player) > stoppedAt);

        // Eleven more words must land energy between 99 and 100, so repeated words fill it but
        // never past 100.
        for (int i = 0; i < 11; i++)
        {
            Race.Act(KeyCode.Space);
        }
        Assert.InRange(player.currentEnergy, 99f, 100f);
    }

    [Fact]
    public void LongWordBoostsThePlayerForItsDuration()
    {
        CharacterControl player = Race.Start("Mudah").characterControl;
        float start = PositionZ(player);
        Race.Run(1f);
        float normal = PositionZ(player) - start;

        Race.Act(KeyCode.LeftShift);
        Assert.True(player.isBoosted);
        Assert.True(player.effectBooster.activeSelf);
        Assert.True(player.anim.parameters["IsBoost"]);
        start = PositionZ(player);
        Race.Run(1f);
        // With the boost the same second must cover more than 1.5 times the normal distance;
        // afterwards it returns to within 10% of normal.
        Assert.True(PositionZ(player) - start > normal * 1.5f);

        Race.Run(player.durationBoosted);
        Assert.False(player.isBoosted);
        start = PositionZ(player);
        Race.Run(1f);
        Assert.InRange(PositionZ(player) - start, normal * 0.9f, normal * 1.1f);
    }

    [Fact]
    public void ShotWordsSlowTheRivalThatTheyName()
    {
        GameManager game = Race.Start("Mudah");
        foreach (AIControl rival in new[] { game.opponent1, game.opponent2 })
        {
            Race.sounds.Clear();
            Race.Act(rival == game.opponent1 ? KeyCode.Alpha1 : KeyCode.Alpha2);
            // Exactly one bullet flies; once the named rival is slowed it is gone and a rivalHit
            // sound has played, while the player is never slowed.
            Assert.Single(Object.FindObjectsOfType<BulletControl>());
            Assert.True(Race.RunUntil(() => rival.isSlowest, 2f));
            Assert.True(rival.modelSlow.activeSelf);
            Assert.False(rival.modelNormal.activeSelf);
            Assert.Empty(Object.FindObjectsOfType<BulletControl>());
            Assert.Contains(Race.sounds, sound => sound.StartsWith("rivalHit"));
        }
        Assert.False(game.characterControl.isSlowest);
    }

    [Fact]
    public void TrapsSlowThePlayerUnlessShotDown()
    {
        GameManager game = Race.Start("Sulit");
        CharacterControl player = game.characterControl;
        Assert.True(Race.RunUntil(() => Object.FindObjectsOfType<ObjectTrap>().Length > 0, 7f));
        ObjectTrap trap = Object.FindObjectsOfType<ObjectTrap>().Single();
        // The trap appears offsetZ ahead of the player; the 0.5 slack allows for the player moving
        // after the spawn.
        Assert.InRange(PositionZ(trap) - PositionZ(player), game.trapManager.offsetZ - 0.5f, game.trapManager.offsetZ + 0.01f);
        Assert.Single(trap.listObject, look => look.activeSelf);

        Race.sounds.Clear();
        Assert.True(Race.RunUntil(() => player.isSlowest, 8f));
        // Unity's Object equality makes a destroyed trap compare equal to null.
        Assert.True(trap == null);
        Assert.Contains("playerHit", Race.sounds);

        Race.Act(KeyCode.Space);
        Assert.True(Race.RunUntil(() => Object.FindObjectsOfType<ObjectTrap>().Length > 0, 7f));
        trap = Object.FindObjectsOfType<ObjectTrap>().Single();
        // Alpha3 shoots the trap, which is destroyed while the player is still behind its
        // position.
        Race.Act(KeyCode.Alpha3);
        Assert.True(Race.RunUntil(() => trap == null, 2f));
        Assert.Contains("trapHit", Race.sounds);
        Assert.True(PositionZ(player) < PositionZ(trap));
    }

    [Fact]
    public void RivalsBoostAndRecover()
    {
        GameManager game = Race.Start("Sulit");
        AIControl rival = game.opponent1;
        Assert.True(Race.RunUntil(() => rival.isBoosted, game.opponent1.maxChangeActionTime));
        Assert.True(rival.modelBooster.activeSelf);
        Assert.False(rival.modelNormal.activeSelf);
        float start = PositionZ(rival);
        Race.Run(0.5f);
        // Speeds are units per second, so half a second covers about half of moveSpeedBooster;
        // with a speed of 10 the range is 4.5 to 5.5.
        Assert.InRange(PositionZ(rival) - start, rival.moveSpeedBooster * 0.45f, rival.moveSpeedBooster * 0.55f);

        Assert.True(Race.RunUntil(() => !rival.isBoosted, rival.durationBoosted));
        Assert.True(rival.modelNormal.activeSelf);
        Assert.False(rival.modelBooster.activeSelf);

        Race.Act(KeyCode.Alpha1);
        Assert.True(Race.RunUntil(() => rival.isSlowest, 2f));
        start = PositionZ(rival);
        Race.Run(0.5f);
        Assert.InRange(PositionZ(rival) - start, rival.moveSpeedSlow * 0.45f, rival.moveSpeedSlow * 0.55f);
        Assert.True(Race.RunUntil(() => !rival.isSlowest, rival.durationSlowest + 0.1f));
        start = PositionZ(rival);
        Race.Run(0.5f);
        // After the slow ends the rival moves at least at its default pace again.
        Assert.True(PositionZ(rival) - start >= rival.moveSpeedDefault * 0.45f);
    }

    [Fact]
    public void HudFollowsTheRunnersAndTheEnergy()
    {
        GameManager game = Race.Start("Sedang");
        CanvasManager hud = game.canvasManager;
        CharacterControl player = game.characterControl;
        Race.Run(3f);
        Race.Act(KeyCode.Space);
        Assert.True(PositionZ(player) > 10f);
        // Each slider trails its runner by at most 0.5, and the energy text shows the slider's
        // whole part.
        Assert.InRange(PositionZ(player) - hud.sliderRangePlayer.value, 0f, 0.5f);
        Assert.InRange(PositionZ(game.opponent1) - hud.sliderRangeOpponent1.value, 0f, 0.5f);
        Assert.InRange(PositionZ(game.opponent2) - hud.sliderRangeOpponent2.value, 0f, 0.5f);
        Assert.InRange(player.sliderEnergy.value - player.currentEnergy, 0f, 0.5f);
        Assert.Equal(((int)player.sliderEnergy.value).ToString(), player.textEnergy.text);
    }

    [Fact]
    public void FirstRunnerOverTheLineWinsAndTheEndScreenShowsIt()
    {
        GameManager game = Race.Start("Mudah");
        CharacterControl player = game.characterControl;
        // At most 3000 frames, 100 seconds: a short word whenever energy is below 50, otherwise a
        // long word whenever no boost is running; Race.Act steps its own frames too.
        for (int i = 0; i < 3000 && game.isPlaying; i++)
        {
            if (player.currentEnergy < 50f)
            {
                Race.Act(KeyCode.Space);
            }
            else if (!player.isBoosted)
            {
                Race.Act(KeyCode.LeftShift);
            }
            Race.Run(Race.frame);
        }
        Assert.True(game.canvasManager.loadingShow.activeSelf);
        Assert.Contains("finish", Race.sounds);
        // Winner 3 is the player, matching the third end-screen picture.
        ShowsTheEnd(3, (int)game._timer);

        game = Race.Start("Sulit");
        // With no typing a rival must win within 120 s, stored as 1 or 2, and must be past 298 on
        // z.
        Assert.True(Race.RunUntil(() => !game.isPlaying, 120f));
        int winner = PlayerPrefs.GetInt("WIN");
        Assert.InRange(winner, 1, 2);
        Assert.True(PositionZ(winner == 1 ? game.opponent1 : game.opponent2) > 298f);
        ShowsTheEnd(winner, (int)game._timer);
    }

    static void ShowsTheEnd(int winner, int seconds)
    {
        Assert.Equal(winner, PlayerPrefs.GetInt("WIN"));
        Assert.Equal(seconds, PlayerPrefs.GetInt("TIME"));
        Assert.True(Race.RunUntil(() => Object.FindObjectsOfType<EndManager>().Length > 0, 5f));
        // One frame after EndManager appears, so it has filled its texts before they are read.
        Race.Run(Race.frame);
        EndManager end = Object.FindObjectsOfType<EndManager>().Single();
        // The time reads minutes and two-digit seconds; 75 seconds gives Waktu 1:15.
        Assert.Equal(string.Format("Waktu {0}:{1:00}", seconds / 60, seconds % 60), end.textTimer.text);
        // Only the winner's picture, at index winner minus one, is active.
        Assert.Equal(new[] { winner == 1, winner == 2, winner == 3 }, end.listObject.Select(picture => picture.activeSelf));
    }

    [Fact]
    public void EffectsHideThemselvesAndAreReused()
    {
        GameManager game = Race.Start("Mudah");
        EffectManager effects = EffectManager.Instance;
        Race.Act(KeyCode.Alpha3);
        Race.Run(2 * Race.frame);
        Transform model = Object.FindObjectsOfType<BulletControl>().Single().listModel.Single(look => look.activeSelf).transform;
        Quaternion turned = model.rotation;
        Race.Run(Race.frame);
        // The bullet's visible model turns a little on every frame.
        Assert.NotEqual(turned, model.rotation);

        // Three hits, so that one of the two hit effects is used a second time.
        foreach (AIControl rival in new[] { game.opponent1, game.opponent2, game.opponent1 })
        {
            // Waits for the earlier slow to wear off, since the first rival is shot twice.
            Assert.True(Race.RunUntil(() => !rival.isSlowest, 5f));
            Race.Act(rival.numberAI == 1 ? KeyCode.Alpha1 : KeyCode.Alpha2);
            Assert.True(Race.RunUntil(() => rival.isSlowest, 2f));
            // Exactly one hit effect across both pools is showing, and it hides itself within 1.1
            // s.
            GameObject hit = effects.pooledEffects1.Concat(effects.pooledEffects2).Single(effect => effect.activeSelf);
            Race.Run(1.1f);
            Assert.False(hit.activeSelf);
        }
        // The pools keep their initial size, so shown effects are reused rather than added.
        Assert.Equal(effects.pooledAmount, effects.pooledEffects1.Count);
        Assert.Equal(effects.pooledAmount, effects.pooledEffects2.Count);

        for (int boost = 0; boost < 2; boost++)
        {
            Race.Act(KeyCode.LeftShift);
            Assert.True(game.characterControl.effectBooster.activeSelf);
            Race.Run(game.characterControl.durationBoosted + 0.1f);
            Assert.False(game.characterControl.effectBooster.activeSelf);
        }

        // The rivals' boosts show a change effect at each model switch.
        Race.Run(20f);
        Assert.Equal(effects.pooledAmount, effects.pooledEffectsChange.Count);

        Quaternion view = game.mainCamera.transform.rotation;
        foreach (LookAtCamera label in Object.FindObjectsOfType<LookAtCamera>())
        {
            Quaternion facing = label.transform.rotation;
            // Two quaternions for the same rotation have a dot product of 1 or -1, so an absolute
            // value near 1 means each label faces exactly as the camera does.
            Assert.InRange(System.MathF.Abs(facing.x * view.x + facing.y * view.y + facing.z * view.z + facing.w * view.w), 0.999f, 1.001f);
        }
    }
}
