/*
 * Each frame, turns this object to face the same way as GameManager's main camera, like a
 * billboard.
 */
using UnityEngine;

public class LookAtCamera : MonoBehaviour
{
    Camera currCamera;

    private void Start()
    {
        currCamera = GameManager.Instance.mainCamera;
    }

    private void Update()
    {
        transform.LookAt(transform.position + currCamera.transform.rotation * Vector3.forward, currCamera.transform.rotation * Vector3.up);
    }
}
