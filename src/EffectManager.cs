/*
 * Keeps three object pools of effects, two hit variants and one model-change effect, so effects
 * are reused instead of created on every hit. Start fills each pool with pooledAmount inactive
 * copies. SpawnEffect takes the first copy that is inactive in the hierarchy, moves it to the
 * given transform and activates it. A copy counts as free again once it is inactive. When every
 * copy is in use, the pool grows by one new instance.
 */
using System.Collections.Generic;
using UnityEngine;

public class EffectManager : MonoBehaviour
{
    public static EffectManager Instance;

    public List<GameObject> pooledEffects1;
    public List<GameObject> pooledEffects2;
    public List<GameObject> pooledEffectsChange;
    public int pooledAmount = 5;

    public GameObject effectHit1;
    public GameObject effectHit2;
    public GameObject effectChange;

    void Awake()
    {
        Instance = this;
    }

    public void SpawnEffectHit(Transform posSpawn)
    {
        // The int overload excludes 2, so each hit variant is chosen with equal chance.
        int randomIndex = Random.Range(0, 2);
        if (randomIndex == 0)
        {
            SpawnEffect("hit1", posSpawn);
        }
        else
        {
            SpawnEffect("hit2", posSpawn);
        }
    }

    public void SpawnEffect(string name, Transform posSpawn)
    {
        // Names other than these three are ignored and spawn nothing.
        if (name == "hit1")
        {
            GameObject cloneEffect = GetPooledEffect1();
            cloneEffect.transform.position = posSpawn.position;
            cloneEffect.SetActive(true);
        }
        else if (name == "hit2")
        {
            GameObject cloneEffect = GetPooledEffect2();
            cloneEffect.transform.position = posSpawn.position;
            cloneEffect.SetActive(true);
        }
        else if (name == "change")
        {
            GameObject cloneEffect = GetPooledEffectChange();
            cloneEffect.transform.position = posSpawn.position;
            cloneEffect.SetActive(true);
        }
    }

    /// <summary>
    /// Any lists assigned in the inspector are replaced here. Each pool therefore starts with
    /// exactly pooledAmount fresh inactive copies. With a pooledAmount of 0, a pool starts empty
    /// and grows on demand.
    /// </summary>
    void Start()
    {
        pooledEffects1 = new List<GameObject>();
        for (int i = 0; i < pooledAmount; i++)
        {
            GameObject effect = Instantiate(effectHit1);
            effect.SetActive(false);
            pooledEffects1.Add(effect);
        }

        pooledEffects2 = new List<GameObject>();
        for (int i = 0; i < pooledAmount; i++)
        {
            GameObject effect = Instantiate(effectHit2);
            effect.SetActive(false);
            pooledEffects2.Add(effect);
        }

        pooledEffectsChange = new List<GameObject>();
        for (int i = 0; i < pooledAmount; i++)
        {
            GameObject effect = Instantiate(effectChange);
            effect.SetActive(false);
            pooledEffectsChange.Add(effect);
        }
    }

    public GameObject GetPooledEffect1()
    {
        for (int i = 0; i < pooledEffects1.Count; i++)
        {
            if (!pooledEffects1[i].activeInHierarchy)
            {
                return pooledEffects1[i];
            }
        }

        // The new instance is kept in the pool, so the pool's size only increases. The instance is
        // returned without being deactivated first.
        GameObject newEffect = Instantiate(effectHit1);
        pooledEffects1.Add(newEffect);
        return newEffect;
    }

    public GameObject GetPooledEffect2()
    {
        for (int i = 0; i < pooledEffects2.Count; i++)
        {
            if (!pooledEffects2[i].activeInHierarchy)
            {
                return pooledEffects2[i];
            }
        }

        GameObject newEffect = Instantiate(effectHit2);
        pooledEffects2.Add(newEffect);
        return newEffect;
    }

    public GameObject GetPooledEffectChange()
    {
        for (int i = 0; i < pooledEffectsChange.Count; i++)
        {
            if (!pooledEffectsChange[i].activeInHierarchy)
            {
                return pooledEffectsChange[i];
            }
        }

        GameObject newEffect = Instantiate(effectChange);
        pooledEffectsChange.Add(newEffect);
        return newEffect;
    }
}
