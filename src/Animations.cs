/*
 * Each frame, copies the player's physics and combat state onto two Animators, one for the body
 * and one for the hands, and flips both sprites to face the player's direction. Start caches these
 * components, so the hands and body objects each need an Animator and a SpriteRenderer.
 */
using UnityEngine;

public class Animations : MonoBehaviour
{
    //Animation Body Controls
    Player player;
    Rigidbody2D rBody;
    public GameObject hands;
    public GameObject body;

    SpriteRenderer sprHands;
    SpriteRenderer sprBody;

    Animator animBody;
    Animator animHands;

    // Start is called before the first frame update
    void Start()
    {
        player = gameObject.GetComponent<Player>();
        rBody = gameObject.GetComponent<Rigidbody2D>();

        animBody = body.GetComponent<Animator>();
        animHands = hands.GetComponent<Animator>();

        sprBody = body.GetComponent<SpriteRenderer>();
        sprHands = hands.GetComponent<SpriteRenderer>();
    }

    // Update is called once per frame
    void Update()
    {
        //Animation Controls (Full Body)
        animBody.SetBool("Grounded", player.grounded);
        animHands.SetBool("Grounded", player.grounded);

        // Speed is the absolute horizontal velocity, so moving left at -4 and right at 4 both give
        // 4.
        animBody.SetFloat("Speed", Mathf.Abs(rBody.velocity.x));
        animHands.SetFloat("Speed", Mathf.Abs(rBody.velocity.x));

        // Animation Controls (Shield, Melee, Ranged)
        animHands.SetBool("Shield", player.isShielding);
        animHands.SetBool("MeleeAttack", player.isMelee);
        animHands.SetBool("RangedAttack", player.isRanged);

        //Sprite Flip
        if(player.dir == -1)
        {
            // Facing left flips both sprites; a dir other than -1 or 1 matches neither branch and
            // keeps the last flip.
            sprHands.flipX = true;
            sprBody.flipX = true;
        }
        else if(player.dir == 1)
        {
            sprHands.flipX = false;
            sprBody.flipX = false;
        }
 
    }
}
