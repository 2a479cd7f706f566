/*
 * Controls one fighter. It reads its own input axis and button names, moves and jumps through its
 * Rigidbody2D, spawns Bullet objects for ranged and melee attacks, and runs a timed shield. The
 * hurt flag works as shared invulnerability: Damage ignores hits while it is true. Damage, Frozen
 * and CanShield set hurt, and HurtTimer, Frozen and CanShield later clear or restore it. Cooldowns
 * and timed effects are coroutines that flip the can* flags. When health reaches zero, the player
 * reports pNumber to the GameManager on the main camera.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Player : MonoBehaviour
{
    /// <summary>
    /// GameManager sets this right after spawning, before Start reads it to color hpIndicator.
    /// </summary>
    public int pNumber;

    Rigidbody2D rigidbody;
    SpriteRenderer spr;

    public Image hpIndicator;

    //Movement Variables
    [Header("Movement Variables")]
    public string hozMovement;
    /// <summary>
    /// These are Input Manager axis and button names; each fighter reads its own.
    /// </summary>
    public string jump;
    public float maxSpeed = 6f;
    public float speed = 200f;
    public float jumpHeight = 800f;
    /// <summary>
    /// A grounded jump grants this flag, and the one extra jump allowed in the air spends it.
    /// </summary>
    bool doubleJump;
    bool canMove = true;
    [HideInInspector]public bool grounded;

    public float dir = 1f;

    //Combat Variables
    [Header("Combat Variables")]
    public int maxHp = 6;
    public int curHp;
    /// <summary>
    /// A time in seconds; HurtTimer waits half of it, 1 s by default.
    /// </summary>
    public float invincibleFrames = 2f;
    public bool hurt;
    public bool isRanged;
    public bool isMelee;

    public Image healthbar;

    //Ranged Variables
    [Header("Ranged Variables (<Player+Num>Attack / <Player+Num>AltAttack)")]
    public GameObject ranged;
    public string buttonRanged;

    bool canRanged = true;
    public float cooldownRanged = 1f;

    //Melee Variables
    [Header("Melee Variables (<Player+Num>Attack / <Player+Num>AltAttack)")]
    public GameObject melee;
    public string buttonMelee;

    bool canMelee = true;
    public float cooldownMelee = 0.2f;

    //Shield Variables
    [Header("Sheild Variables (<Player+Num>Attack / <Player+Num>AltAttack)")]
    public string buttonShield;
    bool canShield = true;
    public bool isShielding = false;
    public float cooldownShield = 10f;
    public float shieldDuration = 3f;

    void Start()
    {
        rigidbody = GetComponent<Rigidbody2D>();
        spr = GetComponent<SpriteRenderer>();
        curHp = maxHp;

        //Indicator Color
        switch (pNumber)
        {
            case 1:
                hpIndicator.color = new Color32(40, 0, 255, 255);
                break;
            case 2:
                hpIndicator.color = new Color32(255, 0, 30, 255);
                break;
            case 3:
                hpIndicator.color = new Color32(0, 255, 10, 255);
                break;
            case 4:
                hpIndicator.color = new Color32(255, 255, 0, 255);
                break;
        }
    }

    void Update()
    {
        //Layer Collision
        Physics2D.IgnoreLayerCollision(8, 8);
         
        //Sprite Flip
        if(canMove == true)
        {
            // Axis values between -0.1 and 0.1 leave dir and the flip unchanged.
            if (Input.GetAxis(hozMovement) < -0.1f)
            {   
                spr.flipX = true;
                dir = -1;
            }

            if (Input.GetAxis(hozMovement) >  0.1f)
            {
                spr.flipX = false;
                dir = 1;
            }       
        }
       

        //Jump and Double Jump
        if (Input.GetButtonDown(jump))
        {
            if(grounded == true)
            {
                rigidbody.AddForce( Vector2.up * jumpHeight);
                doubleJump = true;  
            }
            else if(doubleJump == true)
            {
                doubleJump = false;
                // Zeroing vertical velocity first makes the second jump's force act from rest, so
                // a fall in progress does not shorten it.
                rigidbody.velocity = new Vector2(rigidbody.velocity.x, 0);
                rigidbody.AddForce( Vector2.up * jumpHeight);
            }
        }

        //Healthbar Functions
        if (curHp > maxHp)
        {
            curHp = maxHp;
        }
        // With curHp 4 and maxHp 6, the bar is about 0.67 full.
        healthbar.fillAmount = (float)curHp / (float)maxHp;

        //Ranged Attack
        if (Input.GetButtonDown(buttonRanged) && canRanged == true)
        {
            isRanged = true;
            StartCoroutine(AttackAnimation());

            GameObject projectileRanged = Instantiate(ranged, transform.position, transform.rotation);
            Bullet projecRanged = projectileRanged.GetComponent<Bullet>();
            projecRanged.dir = dir;
            projecRanged.lifeTime = 100;
            StartCoroutine(CanRanged());
            StartCoroutine(Frozen(0.2f));  
        }
        //Melee Attack
        if (Input.GetButtonDown(buttonMelee) && canMelee == true)
        {
            isMelee = true;
            StartCoroutine(AttackAnimation());

            GameObject projectileMelee = Instantiate(melee, transform.position, transform.rotation);
            Bullet projecMelee = projectileMelee.GetComponent<Bullet>();
            projecMelee.dir = dir;
            // Melee shots live only 0.1 s, against 100 s for ranged ones. The next line adds the
            // player's horizontal speed to the prefab's speed, so running at 6 adds 6.
            projecMelee.lifeTime = 0.1f;
            //Bullet Speed dependent on player velocity
            projecMelee.speed += Mathf.Abs(rigidbody.velocity.x);
            StartCoroutine(CanMelee());
            StartCoroutine(Frozen(0.1f));  
        }
        //Shield Player
        if (Input.GetButtonDown(buttonShield) && canShield == true)
        {
            // Melee stays disabled until CanShield turns it back on when the shield ends.
            canMelee = false;
            StartCoroutine(CanShield());
            // While the shield is up, the player also moves at half maxSpeed.
            StartCoroutine(Slow(shieldDuration));
        }
    }
    void FixedUpdate()
    {
        if(canMove == true)
        {
            //Stops Player from Streching their hit boxes
            Vector3 newVelocity = rigidbody.velocity;
            newVelocity.y = rigidbody.velocity.y;
            newVelocity.z = 0;
            // When grounded, horizontal velocity drops by 30% each step, so 10 becomes 7 before
            // the input force is added.
            newVelocity.x *= 0.7f;

            if(grounded == true)
            {
                rigidbody.velocity = newVelocity;
            }
            
            //Player Movement & Speed Cap
            float h = Input.GetAxis(hozMovement);
            rigidbody.AddForce( Vector2.right * speed * h);

            // Clamps horizontal speed to ±maxSpeed, so 7 becomes 6 with the default.
            if( rigidbody.velocity.x > maxSpeed)
            {
                rigidbody.velocity = new Vector2(maxSpeed, rigidbody.velocity.y);
            }
            if( rigidbody.velocity.x < -maxSpeed)
            {
                rigidbody.velocity = new Vector2(-maxSpeed, rigidbody.velocity.y);
            }
        }
    }
    //Damage Functions
    public void Damage(int dmg)
    {
        // Hits are ignored while hurt is true. Otherwise dmg is subtracted and the bar updated. At
        // zero or below the round ends through the GameManager on the main camera; otherwise a
        // hurt window starts.
        if(hurt == false)
        {
            curHp -= dmg;
            healthbar.fillAmount = (float)curHp / (float)maxHp;

            if (curHp <= 0)
            {
                //Game Over
                GameManager gm = Camera.main.GetComponent<GameManager>();
                gm.RoundOver(pNumber);
            }
            else
            {
                hurt = true;
                StartCoroutine(HurtTimer(dmg));
            }
        }
    }

    /// <summary>
    /// Clears vertical velocity, then adds 400 upward per loop pass until accumulated
    /// Time.deltaTime passes 0.02. The loop does not yield, so this all happens in one frame: two
    /// passes with a 0.016 s frame. After half of invincibleFrames, hurt clears unless a shield is
    /// active.
    /// </summary>
    IEnumerator HurtTimer(float dmg)
    {
        //Hit Knockback
        float timer = 0;
        rigidbody.velocity = new Vector2(rigidbody.velocity.x, 0);
        while(0.02f > timer)
        {
            timer += Time.deltaTime;
            rigidbody.AddForce(new Vector3(0, 400, 0));
        }
        
        // The wait is skipped when dmg is 0 or less.
        if(dmg > 0)
        {
            yield return new WaitForSeconds(invincibleFrames/2);
        }
        // A shield raised during the invincibility keeps blocking damage.
        hurt = isShielding;
    }
    /// <summary>
    /// Locks movement and blocks damage briefly after an attack, halving current velocity. It
    /// leaves damage blocked if a hit or the shield already blocked it.
    /// </summary>
    IEnumerator Frozen(float frozen)
    {
        bool wasHurt = hurt;
        canMove = false;
        hurt = true;
        // For example, a velocity of (8, 4) becomes (4, 2).
        rigidbody.velocity = rigidbody.velocity/2;

        yield return new WaitForSeconds(frozen);

        canMove = true;
        if(wasHurt == false)
        {
            hurt = isShielding;
        }
    }

    IEnumerator Slow(float slow)
    {
        // With the default, maxSpeed goes from 6 to 3 and is doubled back to 6 afterwards.
        maxSpeed = maxSpeed * 0.5f;

        yield return new WaitForSeconds(slow);

        maxSpeed = maxSpeed * 2;
    }

    IEnumerator CanRanged()
    {
        canRanged = false; 
        yield return new WaitForSeconds(cooldownRanged);
        canRanged = true;
    }

    IEnumerator CanMelee()
    {
        canMelee = false; 
        yield return new WaitForSeconds(cooldownMelee);
        canMelee = true;
    }

    /// <summary>
    /// The shield blocks damage for shieldDuration, and only then does the cooldown start. With the
    /// defaults, a new shield is possible 13 s after the previous one began.
    /// </summary>
    IEnumerator CanShield()
    {
        isShielding = true;
        canShield = false;
        hurt = true; 
        yield return new WaitForSeconds(shieldDuration);
        isShielding = false;
        canMelee = true;
        hurt = false;
        yield return new WaitForSeconds(cooldownShield);
        canShield = true;
    }

    /// <summary>
    /// Clears both attack flags 0.3 s after an attack; Animations passes them to the hands
    /// Animator.
    /// </summary>
    IEnumerator AttackAnimation()
    {
        yield return new WaitForSeconds(0.3f);
        isMelee = false;
        isRanged = false;
    }
}
