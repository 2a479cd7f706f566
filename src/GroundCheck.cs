/*
 * Sits on a child trigger under a Player and sets that player's grounded flag while the trigger
 * overlaps objects tagged "Ground".
 */
using UnityEngine;

public class GroundCheck : MonoBehaviour
{
    Player player;

    // Start is called before the first frame update
    void Start()
    {
        player = GetComponentInParent<Player>();
    }

    //Grounded Check
    void OnTriggerEnter2D(Collider2D col)
    {
        if(col.gameObject.tag == "Ground")
        {
            player.grounded = true;
        }
    }

    /// <summary>
    /// Setting the flag again on each stay keeps grounded true while the overlap lasts.
    /// </summary>
    void OnTriggerStay2D(Collider2D col)
    {
        if(col.gameObject.tag == "Ground")
        {
            player.grounded = true;
        }
    }
    void OnTriggerExit2D(Collider2D col)
    {
        if(col.gameObject.tag == "Ground")
        {
            player.grounded = false;
        }
    }
}
