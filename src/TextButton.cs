using UnityEngine;

public class TextButton : MonoBehaviour
{
    public RectTransform rt;
    public Quaternion targetRect;

    public void SetIn()
    {
        // Identity rotation.
        rt.localRotation = new Quaternion(0, 0, 0, 1);
    }

    public void SetOut()
    {
        rt.localRotation = targetRect;
    }

    void Start()
    {
        // The starting rotation is captured here, so SetOut before Start applies the field's
        // serialized value.
        targetRect = rt.localRotation;
    }

    void Update()
    {

    }
}
