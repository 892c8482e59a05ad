/*
 * Refreshes the race display every frame from GameManager state. It updates each racer's progress
 * slider from its z position, the elapsed race clock and the countdown text. Awake sets the static
 * Instance, and GameManager calls the panel and animation methods to begin the countdown.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class CanvasManager : MonoBehaviour
{
    public static CanvasManager Instance;

    public GameObject panelIntro;

    public GameObject panelCountDown;
    public Animator animPanelCountDown;
    public Animator animBackgroundCountDown;
    private bool isDoneCountDown;

    public TextMeshProUGUI textTimer;
    public TextMeshProUGUI textTimerCD;

    [Header("Range")]
    public Slider sliderRangePlayer;
    public Slider sliderRangeOpponent1;
    public Slider sliderRangeOpponent2;

    [Header("Loading Ending")]
    public GameObject loadingShow;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        
    }

    void Update()
    {
        CalculateRange();
        SetTimerCD();
        SetTimer();
    }

    public void PanelIntro(bool show)
    {
        panelIntro.SetActive(show);
    }

    public void PanelCountDown(bool show)
    {
        panelCountDown.SetActive(show);
    }

    public void SetTimer()
    {
        // The timer is truncated to whole seconds. For example, 125.7 becomes 125 and is shown as
        // 2:05.
        int totalSeconds = (int)GameManager.Instance._timer;
        int minutes = totalSeconds / 60;
        int seconds = totalSeconds % 60;
        string timerString = string.Format("{0}:{1:00}", minutes, seconds);

        textTimer.text = timerString;
    }

    public void SetTimerCD()
    {
        if (!GameManager.Instance.isStartCD)
        {
            return;
        }

        // Below one second the countdown shows its final word instead of a zero, and the
        // background animation is triggered.
        if (GameManager.Instance._timerCD < 1f)
        {
            HideCountDown();
            textTimerCD.text = "MAJU";
        }
        else
        {
            textTimerCD.text = ((int)GameManager.Instance._timerCD).ToString();
        }
    }

    private void HideCountDown()
    {
        // This guard fires the "Play" trigger only once, even though SetTimerCD calls this method
        // on every frame until the countdown ends.
        if (isDoneCountDown)
        {
            return;
        }
        isDoneCountDown = true;

        animBackgroundCountDown.SetTrigger("Play");
    }

    public void PlayAnimCountDown()
    {
        animPanelCountDown.SetTrigger("Play");
    }

    /// <summary>
    /// Slider values are raw z positions, and a Slider clamps to its range, so each slider's limits
    /// have to match the track's z span.
    /// </summary>
    public void CalculateRange()
    {
        sliderRangePlayer.value = GameManager.Instance.GetRangePlayer();
        sliderRangeOpponent1.value = GameManager.Instance.GetRangeOpponent1();
        sliderRangeOpponent2.value = GameManager.Instance.GetRangeOpponent2();
    }
}
