/*
 * Deactivates its object timeHide seconds after every time it is enabled.
 */
using UnityEngine;

public class HideAfter : MonoBehaviour
{
    public float timeHide;

    private void OnEnable()
    {
        Invoke("Hide", timeHide);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
