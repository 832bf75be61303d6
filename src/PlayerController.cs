/*
 * Turns the player while a hold flag is set and counts each full turn as a flip worth 100 points.
 * During Gameplay, every frame adds the change in z angle since the last frame to WindupRotation.
 * Each 360 degrees one way adds a front flip, and each 360 degrees the other way adds a back flip.
 * Touching a Trampoline-tagged object either plays a jump sound or, if the player is not near
 * upright, ends the run. GUIManager resets the counters and rotation fields when a run starts.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerController : MonoBehaviour
{
    public int count;
    public float rotationSpeed = 2f;
    public int score;
    public int highestScore;
    public int total_FrontFlips;
    public int total_BackFlips;

    public static PlayerController instance;
    private float flips;
    private float deltaRotation;
    public float currentRotation;
    public float WindupRotation;
    public bool isDown_Right;
    public bool isDown_Left;
    bool isExecuteOnce;

    // Start is called before the first frame update
    void Start()
    {
        instance = this;
    }

    // Update is called once per frame
    void Update()
    {
        if (GameManager.instance.gameState != GameManager.GameState.Gameplay)
            return;


        // Positive when z decreases, which is what the right button does, so right turns build
        // front flips.
        deltaRotation = currentRotation - transform.eulerAngles.z;
        currentRotation = transform.eulerAngles.z;

        // eulerAngles wraps between 0 and 360, so crossing it looks like a jump of about 360
        // degrees. For example, going from 350 to 5 gives 345, corrected to -15. The fix assumes
        // the real change per frame is far below 300.
        if (deltaRotation >= 300)
        {
            deltaRotation -= 360;
        }

        if (deltaRotation <= -300)
        {
            deltaRotation += 360;
        }

        WindupRotation += deltaRotation;
        flips = WindupRotation / 360;
        // The cast truncates toward zero, so a flip needs a full 360 degrees either way. For
        // example, 362 gives 1 and -359 gives 0.
        int intFlips = (int)flips;
        if (intFlips >= 1)
        {
            // The flag is set and cleared within the same frame. Resetting WindupRotation to 0 is
            // what stops one turn from counting twice. Any extra beyond 360, such as 2 degrees out
            // of 362, is dropped.
            if (!isExecuteOnce)
            {
                isExecuteOnce = true;
                flips = 0;
                WindupRotation = 0;

                total_FrontFlips += 1;
                score += 100;
                GUIManager.instance.text_Score_Gameplay.text = string.Empty + score;
                GUIManager.instance.text_FrontFlip_Gameplay.text = string.Empty + total_FrontFlips;
            }
            isExecuteOnce = false;

        }
        else if (intFlips <= -1)
        {
            if (!isExecuteOnce)
            {
                isExecuteOnce = true;
                flips = 0;
                WindupRotation = 0;

                total_BackFlips += 1;
                score += 100;
                GUIManager.instance.text_Score_Gameplay.text = string.Empty + score;
                GUIManager.instance.text_BackFlip_Gameplay.text = string.Empty + total_BackFlips;
            }
            isExecuteOnce = false;
        }

        // input ====================
        Vector3 tempRot = transform.eulerAngles;
        // Left takes priority when both buttons are held. The turn is rotationSpeed degrees per
        // frame, so the turning rate follows the frame rate.
        if (isDown_Left)
        {
            tempRot.z += rotationSpeed;
            GetComponent<Animator>().SetInteger("State", 1);
        }
        else if (isDown_Right)
        {
            tempRot.z -= rotationSpeed;
            GetComponent<Animator>().SetInteger("State", 1);
        }
        else
        {
            GetComponent<Animator>().SetInteger("State", 0);
        }
        transform.eulerAngles = tempRot;
    }

    private void OnCollisionEnter2D(Collision2D other)
    {
        if (other.gameObject.CompareTag("Trampoline"))
        {
            other.gameObject.GetComponent<Animator>().SetInteger("State", 1);
            // Landing counts when z is within 50 degrees of upright: from 0 up to but not
            // including 50, or above 310. For example, 45 plays a jump sound, while 200 or exactly
            // 310 ends the run.
            if (transform.eulerAngles.z >= 0 && transform.eulerAngles.z < 50)
            {
                SoundManager.instance.Sound_Jump();
            }
            else if (transform.eulerAngles.z > 310 && transform.eulerAngles.z < 360)
            {
                SoundManager.instance.Sound_Jump();
            }
            else
            {
                // Counts failed landings. Display_Gameplay does not reset this counter.
                count++;
                Debug.Log("Over");
                GetComponent<Rigidbody2D>().Sleep();
                // Changing the state right away stops Update from turning or counting flips during
                // the one-second delay. If a new run starts before the delay ends,
                // Display_Gameplay's CancelInvoke drops this pending call.
                GameManager.instance.gameState = GameManager.GameState.LevelFailed;
                Invoke(nameof(Display_LevelFailed), 1);
            }
        }
    }

    /// <summary>
    /// Exists so Invoke can call GUIManager's method by name on this component after the delay.
    /// </summary>
    void Display_LevelFailed()
    {
        GUIManager.instance.Display_LevelFailed();
    }
}
