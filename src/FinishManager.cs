/*
 * Ends the race when the first tagged racer enters this trigger. It shows the finish effect, stops
 * play, stores the winner code and the elapsed whole seconds in PlayerPrefs, and starts loading
 * the end scene. Winner codes are 1 and 2 for the opponents and 3 for the player, and EndManager
 * reads them back.
 */
using UnityEngine;

public class FinishManager : MonoBehaviour
{
    public GameObject effectFinish;

    void Start()
    {
        
    }

    void Update()
    {

    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag.Equals("Player"))
        {
            effectFinish.SetActive(true);
            GameManager.Instance.GameEnd();

            PlayerPrefs.SetInt("WIN", 3);
            // The cast truncates the elapsed time, so 83.9 seconds is stored as 83.
            PlayerPrefs.SetInt("TIME", (int)GameManager.Instance._timer);

            SceneManagement.Instance.ChangeSceneNoPanel("GameEnd");
        }
        else if (other.gameObject.tag.Equals("Opponent"))
        {
            effectFinish.SetActive(true);
            GameManager.Instance.GameEnd();

            PlayerPrefs.SetInt("TIME", (int)GameManager.Instance._timer);

            // Any opponent whose numberAI is not 1 is recorded as winner 2.
            if (other.gameObject.GetComponent<AIControl>().numberAI == 1)
            {
                PlayerPrefs.SetInt("WIN", 1);
            }
            else
            {
                PlayerPrefs.SetInt("WIN", 2);
            }

            SceneManagement.Instance.ChangeSceneNoPanel("GameEnd");
        }
    }
}
