/*
 * Spawns traps ahead of the player during play, on a random interval between minTimeSpawn and
 * maxTimeSpawn seconds. Each trap is placed offsetZ units along z from the player, and
 * ObjectTrap.RandomSpawn then randomises it. hasSpawn blocks another spawn for 3 seconds after
 * each one.
 */
using UnityEngine;

public class TrapManager : MonoBehaviour
{
    public GameObject objectTrap;
    public Transform posPlayer;
    public int offsetZ;
    
    public float minTimeSpawn;
    public float maxTimeSpawn;
    public float counterTimeSpawn;

    public bool hasSpawn;

    void Start()
    {
        // The float overload of Random.Range can return either end of the range.
        counterTimeSpawn = Random.Range(minTimeSpawn, maxTimeSpawn);
    }

    void Update()
    {
        if (!GameManager.Instance.isPlaying)
        {
            return;
        }

        if (counterTimeSpawn > 0f)
        {
            counterTimeSpawn -= Time.deltaTime;
        }
        else
        {
            counterTimeSpawn = Random.Range(minTimeSpawn, maxTimeSpawn);
            // If the timer expires during the 3-second lockout, that spawn is skipped and a fresh
            // interval is rolled rather than retried.
            if (hasSpawn)
            {
                return;
            }
            hasSpawn = true;
            Invoke("ReadySpawn", 3f);
            ObjectTrap cloneTrap = Instantiate(objectTrap, new Vector3(posPlayer.position.x, posPlayer.position.y, posPlayer.position.z + offsetZ), Quaternion.identity).GetComponent<ObjectTrap>();
            cloneTrap.RandomSpawn();
        }
    }

    public void ReadySpawn()
    {
        hasSpawn = false;
    }
}
