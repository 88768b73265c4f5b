/*
 * Moves the Quest hero each physics step from the Horizontal and Vertical axes and turns the
 * sprite to face the way it walks; while canMove is false it stops the body and clears the Move
 * animation instead.
 */
using UnityEngine;

/// <summary>
/// The Quest's hero: the axes move it while canMove; text boxes and the inventory clear canMove to
/// hold it still.
/// </summary>
public class HeroBehaviorZombieQuest : MonoBehaviour
{
    public float maxSpeed = 5f;
    public bool canMove = true;
    private bool isFacingRight = true;
    private Animator anim;
    private Rigidbody2D myRigidbody;

    void Start()
    {
        anim = GetComponent<Animator>();
        myRigidbody = GetComponent<Rigidbody2D>();
    }

    void FixedUpdate()
    {
        if (!canMove)
        {
            myRigidbody.velocity = new Vector2();
            anim.SetBool("Move", false);
            return;
        }
        float h = Input.GetAxis("Horizontal");
        float v = Input.GetAxis("Vertical");
        anim.SetBool("Move", h != 0 || v != 0);
        // Both axes past 0.3 in size scale speed by about 1/√2: with h = v = 1 and maxSpeed 5 each
        // part is about 3.54, so the diagonal speed stays near 5 rather than about 7.07.
        float scale = (h > 0.3 || h < -0.3) && (v > 0.3 || v < -0.3) ? 0.7071f : 1f;
        myRigidbody.velocity = new Vector2(h * maxSpeed * scale, v * maxSpeed * scale);
        // Flips only when h points against the current facing; h = 0 keeps the facing as it is.
        if (h > 0 && !isFacingRight || h < 0 && isFacingRight)
        {
            Flip();
        }
    }

    void Flip()
    {
        isFacingRight = !isFacingRight;
        Vector3 theScale = transform.localScale;
        theScale.x *= -1;
        transform.localScale = theScale;
    }
}
