/*
 * Moves a 2D body from arrow-key and horizontal-axis input each frame. Running sets horizontal
 * velocity, and jumping is allowed only while the collider touches the Ground layer. A dash sets a
 * fixed horizontal burst, and running leaves it alone for 0.25 seconds through the dashing flag.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Player : MonoBehaviour
{

    [SerializeField] private float fHorizontalDamping;

    [SerializeField] private float fCutJumpHeight;

    [SerializeField] private float fJumpVelocity;

    [SerializeField] float speed;
    [SerializeField] float dashSpeed;
    bool dashing = false;
    public bool grounded = true;

    private Animator anim;

    Rigidbody2D rb;
    BoxCollider2D col;
    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        col = GetComponent<BoxCollider2D>();
        anim = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        Run();
        Jump();
        Dash();
    }

    void Dash() {
        if (Input.GetKeyDown(KeyCode.DownArrow)) {
            dashing = true;
            GetComponent<AudioSource>().Play();
            float h = Input.GetAxisRaw("Horizontal");

            // Vertical velocity is cleared too, so a dash moves flat; with h = -1 and dashSpeed 10
            // the velocity becomes (-10, 0).
            rb.velocity = Vector2.zero;
            Vector2 dirVector = new Vector2(h, 0);
            rb.velocity = dirVector * dashSpeed;
            StartCoroutine(DashWait());
        }
    }
    void Run() {
        // Returning here keeps Run from overwriting the dash velocity until DashWait clears the
        // flag.
        if (dashing) {
            return;
        }
        float velX = Input.GetAxisRaw("Horizontal") * speed;
        rb.velocity = new Vector2(velX, rb.velocity.y);
        anim.SetFloat("Velocity", velX);
    }
    void Jump() {
        // Grounded is recomputed every frame from the collider's contact with the Ground layer, so
        // it turns false as soon as the body leaves it.
        if (col.IsTouchingLayers(LayerMask.GetMask("Ground"))) {
            grounded = true;
        } else {
            grounded = false;
        }

        if (Input.GetKeyDown(KeyCode.UpArrow) & grounded) {
            rb.velocity = new Vector2(rb.velocity.x, fJumpVelocity);
        }
    }

    IEnumerator DashWait() {
        yield return new WaitForSeconds(.25f);
        dashing = false;
    }
}
