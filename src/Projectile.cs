/*
 * Throws projectiles for the player while Fire1 is held, with aim assist toward nearby enemies.
 * The trigger callbacks fill EnemyTransforms with objects whose tag is in Enemytags; Throw spawns
 * a projectile and sets its velocity, and GetNearestTargetPosition picks the closest one that is
 * not dizzy. count rises with each throw and falls five seconds later.
 */
using System.Collections.Generic;
using UnityEngine;

public class Projectile : MonoBehaviour
{
    public GameObject projectile;
    public float fireRate = 0.5f;
    private float nextFire;
    public float speed = 10.0f;
    public float vSpeed = 5.0f;
    public int count = 0;

    private List<string> Enemytags = new List<string> {"Monkey", "Rat", "Bee", "Ghost", "Enemy" };

    /// <summary>
    /// Entries can turn null when an enemy is destroyed inside the trigger; Throw and
    /// GetNearestTargetPosition check for that.
    /// </summary>
    public List<Transform> EnemyTransforms = new List<Transform>();
    
    void OnTriggerEnter(Collider other)
    {
        if (Enemytags.Contains(other.tag))
        {    
            EnemyTransforms.Add(other.transform);
        }
    }
    void OnTriggerExit(Collider other)
    {
        if (Enemytags.Contains(other.tag))
        {
            EnemyTransforms.Remove(other.transform);
        }
    }

    void Update()
    {
        if (Input.GetButton("Fire1"))
        {
            Throw();
        }
    }

    public void Throw()
    {

        // At most one throw per fireRate seconds, 0.5 by default.
        if (Time.time <= nextFire)
            return;

        CustomCharacterController playerScript = Registry.player.GetComponent<CustomCharacterController>();

        if (!playerScript.CanControl())
            return;
        playerScript.PlayThrowAnimation();
        nextFire = Time.time + fireRate;

        Vector3 pos = this.transform.position;

        // Spawn point is half a unit ahead along the player's forward direction scaled by
        // GetLastInput(), and 0.75 above this object.
        pos = new Vector3(pos.x + (0.5f * playerScript.m_ForwardDirecion.x * playerScript.GetLastInput()), pos.y + 0.75f, pos.z + (0.5f * playerScript.m_ForwardDirecion.z * playerScript.GetLastInput()));

        GameObject newProjectile = Instantiate(projectile, pos, Random.rotation) as GameObject;
        // Default throw: horizontal speed along that direction plus half of vSpeed upward; e.g.
        // forward (1,0,0), last input 1, speed 10, vSpeed 5 gives (10, 2.5, 0).
        Vector3 dir = new Vector3(playerScript.m_ForwardDirecion.x * playerScript.GetLastInput() * speed, vSpeed / 2, playerScript.m_ForwardDirecion.z * playerScript.GetLastInput() * speed);

        if (EnemyTransforms.Count > 0 )
        {
            int nearestEnemyIndex = GetNearestTargetPosition();
            if (nearestEnemyIndex != -1)
            {
                if (EnemyTransforms[nearestEnemyIndex] != null)
                {
                    // Aim assist applies only when the target lies in front of the default throw,
                    // a positive dot product.
                    if (Vector3.Dot(dir, EnemyTransforms[GetNearestTargetPosition()].position - this.transform.position) > 0.0f)
                    {
                        if (EnemyTransforms[GetNearestTargetPosition()].position.y <= this.transform.position.y)
                        {
                            float differenceInHeight = this.transform.position.y - EnemyTransforms[GetNearestTargetPosition()].position.y;
                            Debug.Log("zemiau: " + differenceInHeight);
                            // A target at or below the thrower within 2.1 units of height is aimed
                            // at directly at speed 20; lower ones keep the default throw.
                            if (Mathf.Abs(differenceInHeight) <= 2.1f)
                            {
                                dir = ((EnemyTransforms[GetNearestTargetPosition()].position - this.transform.position)).normalized * 20;
                            }
                        }
                        else
                        {
                            float differenceInHeight = EnemyTransforms[GetNearestTargetPosition()].position.y - this.transform.position.y;
                            Debug.Log("auksciau: " + differenceInHeight);
                            // A target above within 1.6 units gets the direct aim plus 3 units per
                            // second upward; higher ones keep the default throw.
                            if (Mathf.Abs(differenceInHeight) <= 1.6f)
                            {
                                dir = ((EnemyTransforms[GetNearestTargetPosition()].position - this.transform.position)).normalized * 20 + Vector3.up * 3.0f;
                            }
                        }
                        Debug.DrawLine(this.transform.position, this.transform.position + dir, Color.red, 2.0f);
                    }
                }
            }
        }
        else
        {
            Debug.Log("no enemies");
        }

        newProjectile.GetComponent<Rigidbody>().velocity = dir;
        // The projectile goes after five seconds and decreaseCount runs at that moment, so count
        // reflects throws from the last five seconds.
        Destroy(newProjectile, 5.0f);
        Invoke("decreaseCount", 5.0f);
        count++;
    }

    /// <summary>
    /// Linear scan returning the index of the closest non-null enemy that is not dizzy, or -1 when
    /// none qualify. Monkey, Bee, Guard, Rat and Robot components are checked; only non-dizzy
    /// candidates update the best distance, so a dizzy one never hides a farther one.
    /// </summary>
    int GetNearestTargetPosition()
    {
        float nearestDistance = float.MaxValue;
        int nearestIndex = -1;
        for (int i = 0; i < EnemyTransforms.Count; i++)
        {
            if(EnemyTransforms[i] != null)
            {
                if (Vector3.Distance(this.transform.position, EnemyTransforms[i].position) < nearestDistance)
                {
                    bool isStunned = false;
                    if(EnemyTransforms[i].GetComponent<Monkey>())
                    {
                        if (EnemyTransforms[i].GetComponent<Monkey>().isDizzy)
                            isStunned = true;
                    }
                    if (EnemyTransforms[i].GetComponent<Bee>())
                    {
                        if (EnemyTransforms[i].GetComponent<Bee>().isDizzy)
                            isStunned = true;
                    }
                    if (EnemyTransforms[i].GetComponent<Guard>())
                    {
                        if (EnemyTransforms[i].GetComponent<Guard>().isDizzy)
                            isStunned = true;
                    }
                    if (EnemyTransforms[i].GetComponent<Rat>())
                    {
                        if (EnemyTransforms[i].GetComponent<Rat>().isDizzy)
                            isStunned = true;
                    }
                    if(EnemyTransforms[i].GetComponent<Robot>())
                    {
                        if (EnemyTransforms[i].GetComponent<Robot>().isDizzy)
                            isStunned = true;
                    }
                    if (isStunned == false)
                    {
                        nearestDistance = Vector3.Distance(this.transform.position, EnemyTransforms[i].position);
                        nearestIndex = i;
                    }
                        
                }            
            }
            
        }
        return nearestIndex;
    }


    private void decreaseCount()
    {
        count--;
    }
}   
