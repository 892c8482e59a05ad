/*
 * Moves the player racer forward on each frame of play, but only while it has at least one unit of
 * energy. Slow speed takes priority over boost speed, and boost over default. Energy drains over
 * time and through movement, and AddEnergy refills it in fixed steps capped at 100. TypingManager
 * calls AddEnergy, Booster and ShootingBullet when a word is completed, and colliding with a trap
 * applies the slowed state. The Animator bools IsNormal, IsBoost and IsSlow mirror the current
 * state.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class CharacterControl : MonoBehaviour
{
    [Header("Movement")]
    public float moveSpeedDefault = 5f;
    public float moveSpeedBooster = 5f;
    public float moveSpeedSlow = 5f;

    [Header("UI")]
    public Slider sliderEnergy;
    public TextMeshProUGUI textEnergy;

    public bool isSlowest;
    public float durationSlowest;
    private float _durationSlowest;

    public bool isBoosted;
    public float durationBoosted;
    private float _durationBoosted;

    [Header("Energy")]
    public float currentEnergy = 0f;
    public float incrementEnergy = 0f;
    public float decrementEnergy = 0f;
    private float maxEnergy;

    [Header("Shootinng")]
    public Transform posSpawn;
    public GameObject objectBullet;
    public float speedBullet;
    public GameObject targetOpponent1;
    public GameObject targetOpponent2;

    [Header("Effect")]
    public GameObject effectBooster;

    public Animator anim;

    void Update()
    {
        if (!GameManager.Instance.isPlaying)
        {
            return;
        }

        // DecrementEnergy runs before Movement, so the slider shows the value from before this
        // frame's drains.
        DecrementEnergy();
        Movement();
    }

    void Movement()
    {
        // Below one unit of energy the racer stands still, and its slow and boost timers are
        // paused rather than counted down.
        if (currentEnergy < 1f)
        {
            return;
        }

        // Moving drains decrementEnergy per second on top of the one unit per second taken in
        // DecrementEnergy. For example, with decrementEnergy at 2, 30 energy lasts 10 seconds of
        // motion.
        currentEnergy -= decrementEnergy * Time.deltaTime;
        if (isSlowest)
        {
            Vector3 moveSlowest = Vector3.forward * moveSpeedSlow * Time.deltaTime;
            transform.Translate(moveSlowest);

            _durationSlowest -= Time.deltaTime;
            if (_durationSlowest < 0f)
            {
                isSlowest = false;
                anim.SetBool("IsSlow", false);
                anim.SetBool("IsNormal", true);
            }
        }
        else if (isBoosted)
        {
            Vector3 moveBoosted = Vector3.forward * moveSpeedBooster * Time.deltaTime;
            transform.Translate(moveBoosted);

            _durationBoosted -= Time.deltaTime;
            if (_durationBoosted < 0f)
            {
                isBoosted = false;
                anim.SetBool("IsBoost", false);
                anim.SetBool("IsNormal", true);
            }
        }
        else
        {
            Vector3 moveDefault = Vector3.forward * moveSpeedDefault * Time.deltaTime;
            transform.Translate(moveDefault);
        }
    }

    /// <summary>
    /// Updates the display first, then drains one unit per second while energy is positive. The
    /// text is truncated, so 0.9 shows as 0.
    /// </summary>
    void DecrementEnergy()
    {
        sliderEnergy.value = currentEnergy;
        textEnergy.text = ((int)currentEnergy).ToString();

        if (currentEnergy > 0f)
        {
            currentEnergy -= Time.deltaTime;
        }
    }

    public void Slowest()
    {
        anim.SetBool("IsSlow", true);
        anim.SetBool("IsNormal", false);
        isSlowest = true;
        _durationSlowest = durationSlowest;
    }

    /// <summary>
    /// This restarts the boost timer even if a boost is already running, so a repeated boost
    /// extends its length rather than stacking speed.
    /// </summary>
    public void Booster()
    {
        anim.SetBool("IsBoost", true);
        anim.SetBool("IsNormal", false);
        effectBooster.SetActive(true);
        isBoosted = true;
        _durationBoosted = durationBoosted;
    }

    /// <summary>
    /// Adds a fixed step and caps the total at 100. For example, 95 plus 10 becomes 100.
    /// </summary>
    public void AddEnergy()
    {
        currentEnergy += incrementEnergy;
        if (currentEnergy >= 100f)
        {
            currentEnergy = 100f;
        }
    }

    /// <summary>
    /// 1 and 2 home in on the matching opponent. Any other value, such as the 3 sent for traps,
    /// fires in trap mode. The bullet is spawned with identity rotation, so trap mode travels along
    /// world +z.
    /// </summary>
    public void ShootingBullet(int op)
    {
        BulletControl objShoot = Instantiate(objectBullet, posSpawn.position, Quaternion.identity).GetComponent<BulletControl>();

        if (op == 1)
        {
            objShoot.Shooting(targetOpponent1, speedBullet);
        }
        else if (op == 2)
        {
            objShoot.Shooting(targetOpponent2, speedBullet);
        }
        else
        {
            objShoot.ShootingTrap(speedBullet);
        }
    }

    private void OnCollisionEnter(Collision collision)
    {
        // Unlike the opponents, the player reacts to physical collisions rather than triggers, so
        // this only fires when the trap collider is not set as a trigger.
        if (collision.gameObject.tag.Equals("Trap"))
        {
            SoundManager.Instance.PlaySFX(SFX.PLAYER_HIT);
            Slowest();
            EffectManager.Instance.SpawnEffectHit(collision.transform);
            Destroy(collision.gameObject);
        }
    }
}
