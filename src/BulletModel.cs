/*
 * Spins the object around its up axis at a speed in degrees per second, picked once between the
 * configured minimum and maximum.
 */
using UnityEngine;

public class BulletModel : MonoBehaviour
{
    public float minRotationSpeed;
    public float maxRotationSpeed;
    public float rotationSpeed;

    void Start()
    {
        rotationSpeed = Random.Range(minRotationSpeed, maxRotationSpeed);
    }

    void Update()
    {
        transform.Rotate(Vector3.up * rotationSpeed * Time.deltaTime);
    }
}
