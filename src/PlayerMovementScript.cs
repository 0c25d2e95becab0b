/*
 * Moves a 2D player sideways each frame from the Horizontal axis, jumps with a Space impulse only
 * while touching Ground-tagged colliders, and flips the sprite on Q or D. Trigger tags drive level
 * flow: the key sets a static flag that gates opening the door and the three exit triggers. Death
 * tags freeze the player, then PlayerDies and RespawnPlayer reload the active scene about four
 * seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayerMovementScript : MonoBehaviour
{

    public float moveSpeed = 5f;
    public float jumpForce = 5f;
    /// <summary>
    /// Starts true so a jump works before any collision; Ground collisions set and clear it.
    /// </summary>
    private bool isInGround = true;

    SpriteRenderer spr;
    Animator anim;

    public GameObject key;
    /// <summary>
    /// Static, so it survives scene loads; Start and each exit trigger set it back to false.
    /// </summary>
    public static bool haveKey;

    public GameObject doorClose;
    public GameObject doorOpen;

    const float waitingTime = 3f;
    private float time;
    // Start is called before the first frame update
    void Start()
    {
        spr = GetComponent<SpriteRenderer>();
        anim = GetComponent<Animator>();
        anim.SetBool("isJumping", false);
        anim.SetBool("isRuning", false);
        haveKey = false;
        anim.SetBool("isDead", false);
    }


    void Update()
    {
        Vector3 dir = new Vector3(Input.GetAxis("Horizontal"), 0);
        // The transform is moved directly, not through the Rigidbody2D, so physics only drives
        // jumps.
        this.transform.position += dir * Time.deltaTime * moveSpeed;


        if (dir != Vector3.zero)
        {
            anim.SetBool("isRuning", true);
        }
        else
        {
            anim.SetBool("isRuning", false);
        }
        if (isInGround == true)
        {
            Jump();
        }
       

        if (Input.GetKey(KeyCode.Q))
        {
            spr.flipX = true;
        }
        if (Input.GetKey(KeyCode.D))
        {
            spr.flipX = false;
        }
        
    }


    void Jump()
    {
        if (Input.GetKeyDown(KeyCode.Space))
        {
            // With jumpForce at 0 after a death, this impulse adds nothing.
            this.gameObject.GetComponent<Rigidbody2D>().AddForce(new Vector2(0f, jumpForce), ForceMode2D.Impulse);
            anim.SetBool("isJumping", true);
        }     
    }

    private void OnCollisionEnter2D(Collision2D col)
    {
        if (col.gameObject.tag == "Ground")
        {
            isInGround = true;
            anim.SetBool("isJumping", false);
        }
    }

    IEnumerator PlayerDies()
    {
        yield return new WaitForSeconds(1f);
        // Clears the death animation before the respawn coroutine waits and reloads.
        isInGround = true;
        anim.SetBool("isDead", false);
        StartCoroutine(RespawnPlayer());

    }


    IEnumerator RespawnPlayer()
    {
        SoundManage.playSound("Respawn");
        yield return new WaitForSeconds(waitingTime);
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);

    }



    private void OnCollisionExit2D(Collision2D col)
    {
        if (col.gameObject.tag == "Ground")
        {
            // Clearing this stops Update from calling Jump while airborne.
            isInGround = false;
        }
    }

    private void OnTriggerEnter2D(Collider2D trig)
    {
        if (trig.gameObject.tag == "Key")
        {

            key.SetActive(false);
            haveKey = true;
            SoundManage.playSound("Bonus");
        }
        if (trig.gameObject.tag == "Boost")
        {
            // Boost sets 8; removeBoost restores 5 only when the value is exactly 8.
            jumpForce = 8f;
            SoundManage.playSound("Whoosh");
        }

        if (trig.gameObject.tag == "DoorClosed" && haveKey == true)
        {
            doorClose.SetActive(false);
            doorOpen.SetActive(true);
        }
        if (trig.gameObject.tag == "Winning" && haveKey == true)
        {
            // Each exit needs the key and resets jump force and key for the next level.
            SceneManager.LoadScene("Level2");
            jumpForce = 5f;
            haveKey = false;
        }
        if (trig.gameObject.tag == "Wining2" && haveKey == true)
        {
            SceneManager.LoadScene("Level3");
            jumpForce = 5f;
            haveKey = false;
        }

        if (trig.gameObject.tag == "Wining3" && haveKey == true)
        {
            SceneManager.LoadScene("EndMenu");
            jumpForce = 5f;
            haveKey = false;
        }
        if (trig.gameObject.tag == "Die")
        {
            SoundManage.playSound("Die");
            haveKey = false;
            // Zeroing both stops input from moving or jumping the player until the scene reloads.
            jumpForce = 0f;
            moveSpeed = 0f;
            StartCoroutine(PlayerDies());
            anim.SetBool("isDead", true);
        }
        if (trig.gameObject.tag == "Die2")
        {
            // Same as Die but with the Spawn clip.
            SoundManage.playSound("Spawn");
            haveKey = false;
            jumpForce = 0f;
            moveSpeed = 0f;
            StartCoroutine(PlayerDies());
            anim.SetBool("isDead", true);
        }
        if (trig.gameObject.tag == "removeBoost" && jumpForce == 8)
        {
            jumpForce = 5;
        }
    }
}
