/*
 * Holds the central race state, shared through the static Instance. Other scripts check isPlaying
 * to decide whether to act, and read the elapsed _timer and the countdown _timerCD. Start copies
 * difficulty values from PlayerPrefs into the trap spawner and both opponents. PlayGame starts the
 * countdown, and Update turns it into active play when it reaches zero. From then on, race time
 * accumulates until GameEnd stops it.
 */
using UnityEngine;

public class GameManager : MonoBehaviour
{
    public static GameManager Instance;

    public CanvasManager canvasManager;
    public TrapManager trapManager;

    public Camera mainCamera;

    public CharacterControl characterControl;
    public AIControl opponent1;
    public AIControl opponent2;

    public bool isPlaying;

    public float _timer;

    [Header("Cooldown")]
    public bool isStartCD;
    public float _timerCD;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        trapManager.minTimeSpawn = PlayerPrefs.GetInt("timeSpawnMin");
        trapManager.maxTimeSpawn = PlayerPrefs.GetInt("timeSpawnMax");

        // Both opponents read the same keys, so they receive identical settings.
        opponent1.minChangeActionTime = PlayerPrefs.GetInt("timeChangeMin");
        opponent1.maxChangeActionTime = PlayerPrefs.GetInt("timeChangeMax");
        opponent1.moveSpeedDefault = PlayerPrefs.GetFloat("normal");
        opponent1.moveSpeedBooster = PlayerPrefs.GetFloat("boost");
        opponent1.moveSpeedSlow = PlayerPrefs.GetFloat("slow");
        opponent1.durationSlowest = PlayerPrefs.GetFloat("durationSlow");

        opponent2.minChangeActionTime = PlayerPrefs.GetInt("timeChangeMin");
        opponent2.maxChangeActionTime = PlayerPrefs.GetInt("timeChangeMax");
        opponent2.moveSpeedDefault = PlayerPrefs.GetFloat("normal");
        opponent2.moveSpeedBooster = PlayerPrefs.GetFloat("boost");
        opponent2.moveSpeedSlow = PlayerPrefs.GetFloat("slow");
        opponent2.durationSlowest = PlayerPrefs.GetFloat("durationSlow");
    }

    public void PlayGame()
    {
        canvasManager.PlayAnimCountDown();
        canvasManager.PanelIntro(false);
        isStartCD = true;
        // Through integer truncation, the display shows 3 for 0.9 seconds, then 2 and 1 for a full
        // second each, and then its final word for the last second before play begins.
        _timerCD = 3.9f;
        // The opponents' action timers only start counting once isPlaying is true, because
        // AIControl.Update returns early before then.
        opponent1.Play();
        opponent2.Play();
    }

    void Update()
    {
        if (isStartCD)
        {
            _timerCD -= Time.deltaTime;
            // Play starts on the frame the countdown reaches zero, and the clock starts
            // accumulating on that same frame.
            if (_timerCD <= 0f)
            {
                isStartCD = false;
                isPlaying = true;

                canvasManager.PanelCountDown(false);
            }
        }

        if (isPlaying)
        {
            _timer += Time.deltaTime;
        }
    }

    /// <summary>
    /// Progress is measured as world z, so the track has to run along +z for the sliders to make
    /// sense.
    /// </summary>
    public float GetRangePlayer()
    {
        return characterControl.transform.position.z;
    }

    public float GetRangeOpponent1()
    {
        return opponent1.transform.position.z;
    }

    public float GetRangeOpponent2()
    {
        return opponent2.transform.position.z;
    }

    public void GameEnd()
    {
        isPlaying = false;

        SoundManager.Instance.PlaySFX(SFX.FINISH);
    }
}
