/*
 * SetIn clears the RectTransform's rotation, and SetOut restores the rotation captured at Start.
 */
using UnityEngine;

public class TextButton : MonoBehaviour
{
    public RectTransform rt;
    public Quaternion targetRect;

    public void SetIn()
    {
        rt.localRotation = Quaternion.identity;
    }

    public void SetOut()
    {
        rt.localRotation = targetRect;
    }

    void Start()
    {
        // Overwrites the inspector value of targetRect.
        targetRect = rt.localRotation;
    }

    void Update()
    {

    }
}
