/*
 * Copies the inspector-set spawn, change and speed values into PlayerPrefs, one key per field
 * under the field's own name, then switches to the GamePlay scene through the SceneManagement
 * singleton.
 */
using UnityEngine;

public class ButtonPlay : MonoBehaviour
{
    public int timeSpawnMin;
    public int timeSpawnMax;
    public int timeChangeMin;
    public int timeChangeMax;
    public float normal;
    public float boost;
    public float slow;
    public float durationSlow;
    public void PlayGame()
    {
        PlayerPrefs.SetInt("timeSpawnMin", timeSpawnMin);
        PlayerPrefs.SetInt("timeSpawnMax", timeSpawnMax);
        PlayerPrefs.SetInt("timeChangeMin", timeChangeMin);
        PlayerPrefs.SetInt("timeChangeMax", timeChangeMax);
        PlayerPrefs.SetFloat("normal", normal);
        PlayerPrefs.SetFloat("boost", boost);
        PlayerPrefs.SetFloat("slow", slow);
        PlayerPrefs.SetFloat("durationSlow", durationSlow);
        // Runs last, after all eight values are stored.
        SceneManagement.Instance.ChangeScene("GamePlay");
    }
}
