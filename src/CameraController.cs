/*
 * Each physics step eases the camera toward the midpoint of two players and, when bounds is set,
 * clamps it inside a box. GameManager assigns player1 and player2 when it spawns the fighters.
 */
using UnityEngine;

public class CameraController : MonoBehaviour
{
    //Initial Camera Variables
    [Header("Smoothing Variables")]
    Vector2 velocity;
    public float smoothTimeY;
    public float smoothTimeX;

    [Header("Bounds Variables")]
    public bool bounds;
    public Vector3 minCameraPos;
    public Vector3 maxCameraPos;

    Vector3 midpoint;
    float playerDist;

    [Header("Focus Variables")]
    public GameObject player1;
    public GameObject player2;

    //Update is called once per frame
    void FixedUpdate()
    {
        //Camera Follow
        midpoint.x = (player1.transform.position.x + player2.transform.position.x)/2;
        // Each axis averages the two players, so x values of -12 and 12 give a midpoint x of 0.
        midpoint.y = (player1.transform.position.y + player2.transform.position.y)/2;

        // SmoothDamp keeps each axis's current speed in velocity between calls, so that field must
        // persist across steps.
        float posX = Mathf.SmoothDamp(transform.position.x, midpoint.x, ref velocity.x, smoothTimeX);
        float posY = Mathf.SmoothDamp(transform.position.y, midpoint.y, ref velocity.y, smoothTimeY);

        transform.position = new Vector3(posX, posY, transform.position.z);
    
        //Stays within Bounds
        if(bounds == true)
        {
            // z is clamped too, so minCameraPos.z and maxCameraPos.z must bracket the camera's
            // depth.
            transform.position = new Vector3(Mathf.Clamp(transform.position.x, minCameraPos.x, maxCameraPos.x),
                                       Mathf.Clamp(transform.position.y, minCameraPos.y, maxCameraPos.y),
                                              Mathf.Clamp(transform.position.z, minCameraPos.z, maxCameraPos.z));
        }
    }
}
