/*
 * Shows the result scene. It reads the winner number and race time that FinishManager saved,
 * formats the time as minutes and seconds, and activates the winner's object. Winners 1 and 2 are
 * the opponents and 3 is the player, and each uses the listObject index one lower than its number.
 */
using UnityEngine;
using TMPro;

public class EndManager : MonoBehaviour
{
    public TextMeshProUGUI textTimer;
    public int theWinner;

    public int totalSeconds;

    public GameObject[] listObject;

    void Start()
    {
        theWinner = PlayerPrefs.GetInt("WIN");
        totalSeconds = PlayerPrefs.GetInt("TIME");

        int minutes = totalSeconds / 60;
        int seconds = totalSeconds % 60;
        string timerString = "Waktu " + string.Format("{0}:{1:00}", minutes, seconds);

        textTimer.text = timerString;

        listObject[theWinner - 1].SetActive(true);
    }
}
