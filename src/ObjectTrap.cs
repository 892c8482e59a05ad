/*
 * RandomSpawn activates one randomly chosen entry of listObject per call.
 */
using UnityEngine;

public class ObjectTrap : MonoBehaviour
{
    public GameObject[] listObject;

    public void RandomSpawn() {
        listObject[Random.Range(0, listObject.Length)].SetActive(true);
    }
}
