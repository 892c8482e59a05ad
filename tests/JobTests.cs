using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using Xunit;

/// <summary>
/// One test a job of the game, each played through the scenes of play/.
/// </summary>
public class JobTests
{
    static float PositionZ(Component runner)
    {
        return runner.transform.position.z;
    }

    [Fact]
    public void MenuStoresTheChosenDifficultyAndLoadsTheRace()
    {
        Race.Menu();
        TextMeshProUGUI loadingText = SceneManagement.Instance.textLoading;
        ButtonPlay hard = Race.Click("Sulit");
        Assert.Equal(hard.durationSlow, PlayerPrefs.GetFloat("durationSlow"));
        Assert.Equal(hard.timeChangeMax, PlayerPrefs.GetInt("timeChangeMax"));

        List<string> shown = new List<string>();
        for (int i = 0; i < 300 && !GameManager.Instance; i++)
        {
            Engine.Step(Race.frame);
            shown.Add(loadingText.text);
        }
        Assert.Equal("buttonClick", Race.sounds.Single());
        Assert.Matches("^[0-9]%$", shown.First());
        Assert.Matches("^9[0-9]%$", shown[shown.Count - 2]);
        Assert.Equal("Siap", shown.Last());

        Race.Run(Race.frame);
        foreach (AIControl rival in new[] { GameManager.Instance.opponent1, GameManager.Instance.opponent2 })
        {
            Assert.Equal(hard.normal, rival.moveSpeedDefault);
            Assert.Equal(hard.boost, rival.moveSpeedBooster);
            Assert.Equal(hard.slow, rival.moveSpeedSlow);
        }
    }
}
