/*
 * Makes a goo pile that slows enemies for lifeTime seconds. Start divides the speed of enemies
 * already in the radius by speedMod, and OnTriggerEnter does the same for enemies that walk in.
 * Each slowed movement script is queued. DestroyPile, which runs after lifeTime, restores everyone
 * in the queue to moveSpeed, plays the "off" iTween event and removes the pile after fadeTime. If
 * the round ends first, DestroyPileImmediate removes the pile at once instead.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Level_SlowingGooPile : MonoBehaviour 
{
    const string m_enemyTag = "Enemy";

    public LayerMask enemyLayers;

    /// <summary>
    /// An enemy that enters more than once is queued more than once. Leaving the trigger does not
    /// remove it, so it stays slow until the pile ends.
    /// </summary>
    Queue<Enemy_Movement> _affectedEnemies;

    public float lifeTime = 20.0f;
    public float speedMod = 2.0f;
    public float fadeTime = 1.0f;
    public float radius = 2.0f;

	void Start () 
    {
        Invoke("DestroyPile", lifeTime);

        Level_Manager.Instance.onAllEnemiesKilled += DestroyPileImmediate;
        Level_Manager.Instance.onMaxEnemiesReachedTarget += DestroyPileImmediate;

        _affectedEnemies = new Queue<Enemy_Movement>();

        Collider[] hits = Physics.OverlapSphere(transform.position, radius, enemyLayers);

        foreach (Collider hit in hits)
        {
            foreach (Enemy_Health enemyHealth in Enemy_Manager.Instance.healthScripts)
            {
                if (hit == enemyHealth.bodyCollider[0])
                {
                    // The new speed is moveSpeed / speedMod, so a moveSpeed of 4 with the default
                    // speedMod of 2 gives 2. SetSpeed leaves moveSpeed as the base value that is
                    // restored later.
                    enemyHealth.Controller.MovementScript.SetSpeed(enemyHealth.Controller.MovementScript.moveSpeed / speedMod);
                    _affectedEnemies.Enqueue(enemyHealth.Controller.MovementScript);
                }

            }
        }
    }

    void OnDestroy()
    {
        Level_Manager.Instance.onAllEnemiesKilled -= DestroyPileImmediate;
        Level_Manager.Instance.onMaxEnemiesReachedTarget -= DestroyPileImmediate;
    }
	
	void OnTriggerEnter(Collider hit) 
	{
		if (hit.CompareTag(m_enemyTag))
        {
            for (int i = 0; i < Enemy_Manager.Instance.healthScripts.Count; i++)
            {
                if (hit == Enemy_Manager.Instance.healthScripts[i].bodyCollider[0])
                {
                    Enemy_Manager.Instance.healthScripts[i].Controller.MovementScript.SetSpeed(Enemy_Manager.Instance.healthScripts[i].Controller.MovementScript.moveSpeed / speedMod);
                    _affectedEnemies.Enqueue(Enemy_Manager.Instance.healthScripts[i].Controller.MovementScript);
                }
            }
        }
    }

    void DestroyPile()
    {

        while (_affectedEnemies.Count > 0)
        {
            Enemy_Movement enemy = _affectedEnemies.Dequeue();
            
            // Restoring sets the speed to moveSpeed, so an enemy queued twice gets the same value
            // both times.
            enemy.SetSpeed(enemy.moveSpeed);
        }

        _affectedEnemies.Clear();

        iTweenEvent.GetEvent(gameObject, "off").Play();
        Destroy(gameObject, fadeTime);


    }


    /// <summary>
    /// This path clears the queue without calling SetSpeed on the queued enemies. It also cancels
    /// the pending DestroyPile so that method can no longer run after this.
    /// </summary>
    void DestroyPileImmediate()
    {
        _affectedEnemies.Clear();

        if (IsInvoking("DestroyPile"))
        {
            CancelInvoke("DestroyPile");
        }

        Destroy(gameObject);
    }
}
