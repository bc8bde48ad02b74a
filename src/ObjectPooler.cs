/*
 * Keeps one list of pre-made, inactive instances for each of five prefabs and hands out reusable
 * ones through a shared static reference. Lists are filled in Start, so callers must not request
 * objects before this Start has run. An object counts as free while it is inactive in the
 * hierarchy. The pool never activates, returns or removes objects; callers activate what they get
 * and deactivate it to give it back.
 */
using System.Collections.Generic;
using UnityEngine;

public class ObjectPooler : MonoBehaviour
{
    /// <summary>
    /// Set in Awake so other scripts can reach the pool without a scene reference; if several
    /// poolers exist, the last one to wake wins.
    /// </summary>
    public static ObjectPooler current;

    [Header("Coin")]
    public GameObject coin;
    public int coinPooledAmount = 1;
    private List<GameObject> coinPooledObjects;

    [Header("Projectile0")]
    public GameObject projectile0;
    public int projectile0PooledAmount = 5;
    private List<GameObject> projectile0PooledObjects;

    [Header("Projectile1")]
    public GameObject projectile1;
    public int projectile1PooledAmount = 5;
    private List<GameObject> projectile1PooledObjects;

    [Header("SmallMeat")]
    public GameObject smallMeat;
    public int smallMeatPooledAmount = 1;
    private List<GameObject> smallMeatPooledObjects;

    [Header("BigMeat")]
    public GameObject bigMeat;
    public int bigMeatPooledAmount = 1;
    private List<GameObject> bigMeatPooledObjects;

    /// <summary>
    /// Shared by all five pools: when true, an exhausted pool makes a new instance, and when false,
    /// the getter returns null.
    /// </summary>
    public bool willGrow = true;

    void Awake()
    {
        current = this;
    }

    /// <summary>
    /// Each list is pre-filled with its PooledAmount of deactivated instances; an amount of zero
    /// leaves the list empty, so the first request depends entirely on willGrow.
    /// </summary>
    void Start()
    {
        coinPooledObjects = new List<GameObject>();

        for (int i = 0; i < coinPooledAmount; i++)
        {
            GameObject obj = Instantiate(coin);
            obj.SetActive(false);
            coinPooledObjects.Add(obj);
        }

        projectile0PooledObjects = new List<GameObject>();
        for (int i = 0; i < projectile0PooledAmount; i++)
        {
            GameObject obj = Instantiate(projectile0);
            obj.SetActive(false);
            projectile0PooledObjects.Add(obj);
        }

        projectile1PooledObjects = new List<GameObject>();
        for (int i = 0; i < projectile1PooledAmount; i++)
        {
            GameObject obj = Instantiate(projectile1);
            obj.SetActive(false);
            projectile1PooledObjects.Add(obj);
        }

        smallMeatPooledObjects = new List<GameObject>();
        for (int i = 0; i < smallMeatPooledAmount; i++)
        {
            GameObject obj = Instantiate(smallMeat);
            obj.SetActive(false);
            smallMeatPooledObjects.Add(obj);
        }

        bigMeatPooledObjects = new List<GameObject>();
        for (int i = 0; i < bigMeatPooledAmount; i++)
        {
            GameObject obj = Instantiate(bigMeat);
            obj.SetActive(false);
            bigMeatPooledObjects.Add(obj);
        }
    }

    /// <summary>
    /// Returns the first inactive coin without activating it, so the caller must activate it;
    /// otherwise the same coin comes back on the next call. The other four getters follow the same
    /// pattern.
    /// </summary>
    public GameObject GetPooledCoin()
    {
        for (int i = 0; i < coinPooledObjects.Count; i++)
        {
            if (!coinPooledObjects[i].activeInHierarchy)
            {
                return coinPooledObjects[i];
            }
        }

        // For example, with coinPooledAmount 1 and that coin active, a new coin is made and added,
        // the list grows to 2, and it never shrinks.
        if(willGrow)
        {
            GameObject obj = Instantiate(coin);
            coinPooledObjects.Add(obj);
            return obj;
        }

        return null;
    }

    public GameObject GetPooledProjectile0()
    {
        for (int i = 0; i < projectile0PooledObjects.Count; i++)
        {
            if (!projectile0PooledObjects[i].activeInHierarchy)
            {
                return projectile0PooledObjects[i];
            }
        }

        if (willGrow)
        {
            GameObject obj = Instantiate(projectile0);
            projectile0PooledObjects.Add(obj);
            return obj;
        }

        return null;
    }

    public GameObject GetPooledProjectile1()
    {
        for (int i = 0; i < projectile1PooledObjects.Count; i++)
        {
            if (!projectile1PooledObjects[i].activeInHierarchy)
            {
                return projectile1PooledObjects[i];
            }
        }

        if (willGrow)
        {
            GameObject obj = Instantiate(projectile1);
            projectile1PooledObjects.Add(obj);
            return obj;
        }

        return null;
    }

    public GameObject GetPooledSmallMeat()
    {
        for (int i = 0; i < smallMeatPooledObjects.Count; i++)
        {
            if (!smallMeatPooledObjects[i].activeInHierarchy)
            {
                return smallMeatPooledObjects[i];
            }
        }

        if (willGrow)
        {
            GameObject obj = Instantiate(smallMeat);
            smallMeatPooledObjects.Add(obj);
            return obj;
        }

        return null;
    }

    public GameObject GetPooledBigMeat()
    {
        for (int i = 0; i < bigMeatPooledObjects.Count; i++)
        {
            if (!bigMeatPooledObjects[i].activeInHierarchy)
            {
                return bigMeatPooledObjects[i];
            }
        }

        if (willGrow)
        {
            GameObject obj = Instantiate(bigMeat);
            bigMeatPooledObjects.Add(obj);
            return obj;
        }

        return null;
    }
}
