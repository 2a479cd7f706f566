/*
 * Moves a projectile along its local x axis each frame, destroys it when it touches any collider
 * not tagged with its owner, and damages a Player it hits.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Bullet : MonoBehaviour
{
    public float speed;
    public int dmg;
    public float lifeTime = 100;
    public string owner;
    public float dir;

    // Update is called once per frame
    void Update()
    {
        // With speed 10, dir -1 and a 0.02 s frame, it moves 0.2 units along its negative local x.
        transform.position += transform.rotation * new Vector3((speed * dir) * Time.deltaTime, 0, 0);
        StartCoroutine(LifeTime());
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if(col.CompareTag(owner) != true)
        {
            Destroy(this.gameObject);
            Player hitbox = col.GetComponent<Player>();
            if(hitbox != null)
            {
                hitbox.Damage(dmg);
            }
        }
    }
    
    IEnumerator LifeTime()
    {
        yield return new WaitForSeconds(lifeTime);
        Destroy(this.gameObject);
    }
}
