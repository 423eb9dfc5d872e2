/*
 * Moves the player from input, with a lock for each of the four directions, and plays scripted
 * walks at level start and end. While CutsceneMoveProgress is above zero, Update ignores input and
 * FixedUpdate walks the player in CutsceneDirection, lowering the progress by 0.03 each step. A
 * walk out of the level then destroys cutsceneMaster and loads the next scene. KillPlayer locks
 * every direction, stops sprite flips and fires the Kill animation; ReloadLevel restarts the
 * scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayerControllerScript : MonoBehaviour
{
    [SerializeField] private float movementSpeed = 10.0F;
    [SerializeField] private GameObject cutsceneMaster;

    public PlayerDir facingDir = PlayerDir.IDLE;

    [SerializeField] private bool CutsceneOnStart;

    private float CutsceneMoveProgress = 0;
    private PlayerDir CutsceneDirection = PlayerDir.RIGHT;
    private CutsceneType Cutscene;

    [SerializeField] private PlayerDir EndLevelDirection = PlayerDir.RIGHT;
    [SerializeField] private PlayerDir StartLevelDirection = PlayerDir.RIGHT;

    public bool canGoRight = true;
    public bool canGoDown = true;
    public bool canGoLeft = true;
    public bool canGoUp = true;

    private Vector2 movement;
    private bool canFlip = true;
    private bool lastWasRight = true;

    private Rigidbody2D rb;
    [SerializeField] private Animator animator;
    private float horizontalSpeed;
    private float verticalSpeed;

    public void AllowWalk()
    {
        canGoRight = true;
        canGoDown = true;
        canGoLeft = true;
        canGoUp = true;
    }
    private void LockWalk()
    {
        canGoRight = false;
        canGoDown = false;
        canGoLeft = false;
        canGoUp = false;
    }
    public void KillPlayer()
    {
        LockWalk();
        animator.SetTrigger("Kill");
        canFlip = false;
    }

    public void ReloadLevel()
    {
        canFlip = true;
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }

    public void EndLevelCutscene()
    {
        // At 0.03 per step, 1.5 gives about 50 physics steps of walking before the next scene
        // loads.
        CutsceneMoveProgress = 1.5f;
        CutsceneDirection = EndLevelDirection;
        Cutscene = CutsceneType.LEAVE;
    }

    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        if(CutsceneOnStart)
        {
            CutsceneDirection = StartLevelDirection;
            // At 0.03 per step, 2.5 gives about 84 steps of walking in.
            CutsceneMoveProgress = 2.5f;
        }
    }

    /// <summary>
    /// Mirrors the sprite by negating the x scale. Callers check lastWasRight first, so each turn
    /// flips only once.
    /// </summary>
    void Flip()
    {
        if (canFlip)
        {
            Vector3 scale = rb.transform.localScale;
            scale.x *= -1;
            rb.transform.localScale = scale;
        }
    }

    void Update()
    {
        if (CutsceneMoveProgress > 0)
        {
            return;
        }
        movement.x = Input.GetAxisRaw("Horizontal");
        movement.y = Input.GetAxisRaw("Vertical");

        if(movement.x < 0)
        {
            if (lastWasRight) { Flip(); }
            facingDir = PlayerDir.LEFT;
            lastWasRight = false;
            animator.SetTrigger("Walk");
        }
        else if(movement.SqrMagnitude() <= 0.01)
        {
            animator.SetTrigger("Idle");
        }
        else
        {
            // Reached for positive x or for vertical-only input, so walking straight up or down
            // turns the player to face right.
            if (!lastWasRight) { Flip(); }
            facingDir = PlayerDir.RIGHT;
            lastWasRight = true;
            animator.SetTrigger("Walk");
        }
    }

    void FixedUpdate()
    {
        if (CutsceneMoveProgress > 0)
        {
            CutsceneMoveProgress -= 0.03f;
            switch (CutsceneDirection)
            {
                case PlayerDir.UP:
                    // In FixedUpdate, deltaTime equals the fixed step. With speed 10 and a 0.02 s
                    // step, 0.5 x 10 x 0.02 = 0.1 units per step.
                    rb.MovePosition(rb.position + new Vector2(0, 0.5f) * movementSpeed * Time.deltaTime);
                    animator.SetTrigger("Walk");
                    break;
                case PlayerDir.DOWN:
                    rb.MovePosition(rb.position + new Vector2(0, -0.5f) * movementSpeed * Time.deltaTime);
                    animator.SetTrigger("Walk");
                    break;
                case PlayerDir.RIGHT:
                case PlayerDir.IDLE:
                    rb.MovePosition(rb.position + new Vector2(0.5f, 0) * movementSpeed * Time.deltaTime);
                    animator.SetTrigger("Walk");
                    break;
                case PlayerDir.LEFT:
                    rb.MovePosition(rb.position + new Vector2(-0.5f, 0) * movementSpeed * Time.deltaTime);
                    if (lastWasRight) { Flip(); lastWasRight = false; }
                    animator.SetTrigger("Walk");
                    break;
            }
            if (CutsceneMoveProgress <= 0)
            {
                CutsceneMoveProgress = 0;
                if (Cutscene == CutsceneType.LEAVE)
                {
                    Destroy(cutsceneMaster);
                    SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
                }
            }
        }
        else
        {

            // Each lock zeroes only input toward its own side, so the player can still walk away
            // from a blocked side.
            if (!canGoRight && movement.x > 0)
            {
                movement.x = 0;
            }
            if (!canGoLeft && movement.x < 0)
            {
                movement.x = 0;
            }
            if (!canGoUp && movement.y > 0)
            {
                movement.y = 0;
            }
            if (!canGoDown && movement.y < 0)
            {
                movement.y = 0;
            }

            // Normalizing keeps diagonal speed equal to straight speed: input (1,1) becomes about
            // (0.71, 0.71).
            movement.Normalize();
            rb.MovePosition(rb.position + movement * movementSpeed * Time.fixedDeltaTime);
        }
    }
}
