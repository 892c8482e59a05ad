/*
 * Drives a computer-controlled racer along its local forward axis, but only while GameManager
 * reports that play is active. It moves at one of three speeds. Play seeds an action countdown,
 * and when that countdown runs out the racer puts itself into the boosted state and rolls a new
 * countdown. A bullet trigger puts it into the slowed state, which takes priority over boosting
 * and pauses the countdown. ChangeModel keeps one of three visual models active and spawns a
 * pooled "change" effect each time it is called.
 */
using UnityEngine;

public class AIControl : MonoBehaviour
{
    public int numberAI;

    public GameObject modelNormal;
    public GameObject modelBooster;
    public GameObject modelSlow;

    [Header("Movement")]
    public float moveSpeedDefault = 5f;
    public float moveSpeedBooster = 5f;
    public float moveSpeedSlow = 5f;

    /// <summary>
    /// These are whole seconds. The int overload of Random.Range excludes the maximum, so a range
    /// of 3 to 6 yields 3, 4 or 5.
    /// </summary>
    public int minChangeActionTime;
    public int maxChangeActionTime;
    public float currentChangeTime;

    public bool isBoosted;
    public float durationBoosted;
    /// <summary>
    /// Time left in the current boost. Booster reloads it from durationBoosted and Movement counts
    /// it down.
    /// </summary>
    private float _durationBoosted;

    public bool isSlowest;
    public float durationSlowest;
    private float _durationSlowest;

    public void Play()
    {
        currentChangeTime = Random.Range(minChangeActionTime, maxChangeActionTime);
    }

    void Update()
    {
        if (!GameManager.Instance.isPlaying)
        {
            return;
        }

        Movement();
    }

    void Movement()
    {
        if (isSlowest)
        {
            Vector3 moveSlowest = Vector3.forward * moveSpeedSlow * Time.deltaTime;
            transform.Translate(moveSlowest);

            _durationSlowest -= Time.deltaTime;
            if (_durationSlowest < 0f)
            {
                isSlowest = false;
            }
        }
        else
        {
            if (currentChangeTime > 0f)
            {
                currentChangeTime -= Time.deltaTime;
            }
            else
            {
                // Booster sets isBoosted before the check below, so boost speed already applies on
                // this frame.
                Booster();
                currentChangeTime = Random.Range(minChangeActionTime, maxChangeActionTime);
            }

            if (isBoosted)
            {
                Vector3 moveBoosted = Vector3.forward * moveSpeedBooster * Time.deltaTime;
                transform.Translate(moveBoosted);

                _durationBoosted -= Time.deltaTime;
                // The flag clears only once the remaining time drops below zero. With a duration
                // of 2 and frames of 0.5, the racer moves boosted for five frames.
                if (_durationBoosted < 0f)
                {
                    isBoosted = false;
                    ChangeModel(1);
                }
            }
            else
            {
                Vector3 moveDefault = Vector3.forward * moveSpeedDefault * Time.deltaTime;
                transform.Translate(moveDefault);
            }
        }
    }

    public void Slowest()
    {
        ChangeModel(3);
        isSlowest = true;
        _durationSlowest = durationSlowest;
    }

    public void Booster()
    {
        ChangeModel(2);
        isBoosted = true;
        _durationBoosted = durationBoosted;
    }

    /// <summary>
    /// 1 is normal, 2 is booster and 3 is slow. Any other value still spawns the effect but leaves
    /// the models as they are.
    /// </summary>
    public void ChangeModel(int num)
    {
        EffectManager.Instance.SpawnEffect("change", transform);

        if (num == 1)
        {
            modelNormal.SetActive(true);
            modelBooster.SetActive(false);
            modelSlow.SetActive(false);
        }
        else if (num == 2)
        {
            modelNormal.SetActive(false);
            modelBooster.SetActive(true);
            modelSlow.SetActive(false);
        }
        else if (num == 3)
        {
            modelNormal.SetActive(false);
            modelBooster.SetActive(false);
            modelSlow.SetActive(true);
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        // After the slow is applied the bullet is destroyed, so each bullet slows only the racer
        // it touched.
        if (other.gameObject.tag.Equals("Bullet"))
        {
            SoundManager.Instance.PlaySFX(SFX.ENEMY_HIT);
            EffectManager.Instance.SpawnEffectHit(other.transform);
            Slowest();
            Destroy(other.gameObject);
        }
    }
}
