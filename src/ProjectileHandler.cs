/*
 * Resolves projectile impacts: layer-10 objects with a CallaNixObject get a Dizzy command on
 * collision, as do Bee and Ghost objects reached by trigger. Any non-player hit plays a sound and
 * destroys the projectile; hitting the player leaves it alive.
 */
using UnityEngine;

public class ProjectileHandler : MonoBehaviour
{
    public GameObject part;

    void OnCollisionEnter(Collision collision)
    {
        ContactPoint contact = collision.contacts[0];
        // Points the particle's up axis along the surface normal at the first contact.
        Quaternion rot = Quaternion.FromToRotation(Vector3.up, contact.normal);
        Vector3 pos = contact.point;

        if (collision.gameObject.layer == 10)
        {
            if(collision.gameObject.GetComponent<CallaNixObject>())
                collision.gameObject.GetComponent<CallaNixObject>().ExecuteCommand("Dizzy", null);
        }
        if ((collision.gameObject.tag != "Player"))
        {
            // Non-enemy surfaces get a particle, jittered up to 0.2 on x and z and removed after
            // two seconds, plus the other-hit sound; Monkey, Rat and Bee only get the enemy-hit
            // sound.
            if (collision.gameObject.tag != "Monkey" && collision.gameObject.tag != "Rat" && collision.gameObject.tag != "Bee")
            {
                for (int i = 0; i < 1; i++)
                {
                    pos.x += Random.Range(-0.2f, 0.2f);
                    pos.z += Random.Range(-0.2f, 0.2f);

                    GameObject regenerationParticle = Instantiate(part, pos, rot) as GameObject;
                    Destroy(regenerationParticle, 2);
                }
                SoundPlayer.m_Instance.PlaySound(SoundTypes.ProjectileHitOther);
            }
            else
            {
                SoundPlayer.m_Instance.PlaySound(SoundTypes.ProjectileHitEnemy);
            }
            Destroy(this.gameObject);
        }
    }
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer == 10)
        {
            if (other.gameObject.tag == "Bee" || other.gameObject.tag == "Ghost")
            {
                other.gameObject.GetComponent<CallaNixObject>().ExecuteCommand("Dizzy", null);
                SoundPlayer.m_Instance.PlaySound(SoundTypes.ProjectileHitEnemy);
                Destroy(this.gameObject);
            }
        }
    }
}
