/*
 * Makes a short-lived burning area. On Start it hooks level reloads so it destroys itself,
 * schedules its own destruction after lifeTime, and deals one hit of double damage to every enemy
 * head collider inside the radius. A coroutine then deals baseDamage every second to each enemy
 * whose first body collider is in the sphere. The loop ends when the object is destroyed.
 */
using UnityEngine;
using System.Collections;

public class Level_FireZone : MonoBehaviour 
{
    public LayerMask enemyLayers;
    public float lifeTime = 10.0f;
    public int baseDamage = 50;
    public float radius = 2.0f;

	void Start () 
    {
        Level_Manager.Instance.onLevelLoaded += DestroyOnLoaded;

        Destroy(gameObject, lifeTime);

        Collider[] hits = Physics.OverlapSphere(transform.position, radius, enemyLayers);

        foreach(Collider col in hits)
        {
            foreach (Enemy_Health e in Enemy_Manager.Instance.healthScripts)
            {
                // This first burst checks head colliders only, so with the default baseDamage of
                // 50 each such head takes 100.
                if (col == e.headCollider)
                {
                    e.SetHit(null, baseDamage * 2, e.headCollider, 0f);
                }
            }
        }

        StartCoroutine(CheckHitEnemies());		
	}

    void OnDestroy()
    {
        // The null check covers the case where the manager is gone before this object is
        // destroyed.
        if (Level_Manager.Instance != null)
        {
            Level_Manager.Instance.onLevelLoaded -= DestroyOnLoaded;
        }
    }

    IEnumerator CheckHitEnemies()
    {
        while (true)
        {
            // The first tick runs at once inside Start, because StartCoroutine runs the body up to
            // its first yield. Later ticks come about every second.
            Collider[] hits = Physics.OverlapSphere(transform.position, radius, enemyLayers);

            for (int i = 0; i < hits.Length; i++)
            {
                for (int j = 0; j < Enemy_Manager.Instance.healthScripts.Count; j++)
                {
                    if (hits[i] == Enemy_Manager.Instance.healthScripts[j].bodyCollider[0])
                    {
                        Enemy_Manager.Instance.healthScripts[j].SetHit(null, baseDamage, Enemy_Manager.Instance.healthScripts[j].headCollider, 0.0f);
                    }
                }
            }
            yield return new WaitForSeconds(1.0f);

        }
    }

    void OnDrawGizmos()
    {
        // The editor draws the damage radius as a wire sphere.
        Gizmos.DrawWireSphere(transform.position, radius);
    }

    void DestroyOnLoaded()
    {
        Destroy(gameObject);
    }

}
