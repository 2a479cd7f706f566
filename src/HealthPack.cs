/*
 * Pickup that adds heal to the health of any collider tagged Player1 to Player4, then destroys
 * itself.
 */
using UnityEngine;

public class HealthPack : MonoBehaviour
{
    public int heal = 3;
    void OnTriggerEnter2D(Collider2D col)
    {
        if(col.CompareTag("Player1") == true || 
        col.CompareTag("Player2") == true ||
        col.CompareTag("Player3") == true ||
        col.CompareTag("Player4") == true)
        {
            Destroy(this.gameObject);
            Player hitbox = col.GetComponent<Player>();
            // Health may go over the cap here; Player.Update clamps curHp to maxHp, so 5 + 3
            // becomes 6.
            hitbox.curHp = hitbox.curHp + heal;
        }
    }
}
