/*
 * Runs a simulated loading bar. ChangeScene or ChangeSceneNoPanel records the target scene and
 * starts a counter that rises by counterValue per second. Once the counter reaches 100, the scene
 * is loaded asynchronously. isDone then stops further updates, so the load is requested only once.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;

public class SceneManagement : MonoBehaviour
{
    public static SceneManagement Instance;

    /// <summary>
    /// Percent per second. At the default of 2, the counter takes 50 seconds to reach 100.
    /// </summary>
    public float counterValue = 2f;

    public GameObject panelLoading;
    public Slider sliderLoading;
    public TextMeshProUGUI textLoading;

    public string name;
    public bool isStart;
    public bool isDone;

    private float currentValue;

    void Awake()
    {
        Instance = this;
    }

    public void ChangeScene(string sceneName)
    {
        name = sceneName;
        isStart = true;
        panelLoading.SetActive(true);
    }

    public void ChangeSceneNoPanel(string sceneName)
    {
        name = sceneName;
        isStart = true;
        // Unity's object-to-bool conversion makes this false when loadingShow is unassigned or
        // destroyed.
        if (GameManager.Instance.canvasManager.loadingShow)
        {
            GameManager.Instance.canvasManager.loadingShow.SetActive(true);
        }
    }

    void ChangingScene()
    {
        SceneManager.LoadSceneAsync(name);
    }


    void Update()
    {
        if (isDone)
        {
            return;
        }
        if (isStart)
        {
            currentValue += counterValue * Time.deltaTime;
            // The slider and percentage only update below 100. On the final frame only the text
            // changes.
            if (currentValue >= 100f)
            {
                ChangingScene();
                textLoading.text = "Siap";
                isDone = true;
            }
            else
            {
                textLoading.text = ((int)currentValue).ToString() + "%";
                sliderLoading.value = currentValue;
            }
        }
    }
}
