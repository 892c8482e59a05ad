/*
 * Moves a fired projectile in one of two ways: straight along its local forward axis in trap mode,
 * or toward a target object at a fixed world-space speed. It destroys itself together with any
 * "Trap" it touches. Shooting or ShootingTrap is expected right after instantiation to set the
 * speed and the mode.
 */
using UnityEngine;

public class BulletControl : MonoBehaviour
{
    public bool isShootingTrap;

    public GameObject target;
    public GameObject objectModel;
    public float speed;

    public GameObject[] listModel;

    void Start()
    {
        // Enables one randomly picked visual. The int overload never returns Length, so the index
        // stays in bounds.
        listModel[Random.Range(0, listModel.Length)].SetActive(true);
    }

    public void Shooting(GameObject objTarget, float speed)
    {
        this.speed = speed;
        target = objTarget;
    }

    public void ShootingTrap(float speed)
    {
        this.speed = speed;
        isShootingTrap = true;
    }

    void Update()
    {
        if (isShootingTrap)
        {
            Vector3 moveShoot = Vector3.forward * speed * Time.deltaTime;
            transform.Translate(moveShoot);
        }
        else
        {
            // A homing bullet whose target no longer exists removes itself.
            if (target == null)
            {
                Destroy(gameObject);
                return;
            }

            Vector3 dir = target.transform.position - transform.position;
            float distanceThisFrame = speed * Time.deltaTime;

            // When the target is within one frame's step, the bullet stops short instead of
            // overshooting. The hit itself comes from the target's own trigger.
            if (dir.magnitude <= distanceThisFrame)
            {
                return;
            }

            transform.Translate(dir.normalized * distanceThisFrame, Space.World);
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag.Equals("Trap"))
        {
            SoundManager.Instance.PlaySFX(SFX.TRAP_HIT);
            EffectManager.Instance.SpawnEffectHit(transform);
            Destroy(other.gameObject);
            Destroy(gameObject);
        }
    }
}
