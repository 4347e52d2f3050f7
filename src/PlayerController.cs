/*
 * Drives the player each physics step from a mobile joystick: the vertical axis y moves it forward
 * or back along its facing and feeds the animator's MovementFactor, and the horizontal axis x
 * turns it. Awake caches scene objects found by the Manager and Hud tags and switches the game to
 * gameplay, and Start finds the joystick, so NavigatePlayer depends on both having run. Input is
 * skipped while the Attack flag is set or the level is complete. After the first run, releasing
 * the stick lets the player coast during the AfterRun animation state.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour {

    public float turnSpeed;
    public Rigidbody playerRigidbody;
    public BoxCollider playerCollider;
    public float translateSpeed = 7.0f;
    private float speedFactor = 0.1f;
    public Animator playerAnimator;
    public ParticleSystem runningEffect;
    public ParticleSystem attackEffectOnPlayer;
    [HideInInspector]
    public bool canTilt = true;
    private bool isBusy;
    [HideInInspector]
    public float accelerometerRefrenceVal;
    private EventHandler eventhandler;
    [HideInInspector]
    public bool LevelComplete;
    [HideInInspector]
    public bool isTutorialRunning;
    [HideInInspector]
    public int maxSpeedAttainedCount;

    private bool isCounted;
    private bool isEasyAnimationPlayed;

    private Refrences refObj;
    private PreviewingLevels previewingLevelsObj;
    private GrabLogic grabObj;
    private EasyMobileJoystick joystick;
    private float x, y;
    private bool playerRunning;
    private bool firstRun;
    private bool justonce;
    /// <summary>
    /// Seconds of coasting left after stopping, reset to 2 whenever y exceeds 0.2.
    /// </summary>
    private float runtime;

    private int randomNumber;

	void Awake () {
        runtime = 2;
        refObj = GameObject.FindWithTag("Manager").GetComponent<Refrences>();
        previewingLevelsObj = GameObject.FindWithTag("Manager").GetComponent<PreviewingLevels>();
        playerRunning = firstRun = false; 
        grabObj = this.GetComponentInChildren<GrabLogic>();
        playerRigidbody = this.GetComponent<Rigidbody>();
        playerAnimator = this.GetComponent<Animator>();
        playerCollider = this.GetComponent<BoxCollider>();
        eventhandler = GameObject.FindGameObjectWithTag("Hud").GetComponent<EventHandler>();
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.GameState.GAMEPLAY);
    }

    void Start()
    {
        x = y = 0;
        joystick = GameObject.FindGameObjectWithTag("Joystick").GetComponent<EasyMobileJoystick>();
        SingeltonBase<SoundManager>.Instance.setGameLevelSounds(GameManager.SoundState.GAMEPLAYSOUND);        
    }

	void FixedUpdate ()
    {
        NavigatePlayer();
    }

    public void NavigatePlayer()
    {
        if (!playerAnimator.GetBool("Attack"))
        {
            if (!refObj.LevelComplete)
            {
                x = joystick.position.x;
                y = joystick.position.y;
                RunSoundSystem();
                // Above 0.2 counts as running and exactly 0 as stopped; a value in between leaves
                // playerRunning as it was.
                if (y > 0.2)
                {
                    playerRunning = true;
                    runtime = 2;
                }
                else if (y == 0)
                {
                    runningEffect.enableEmission = false;
                    playerRunning = false;
                }

                if ((!firstRun) && (y > 0.2f))
                {
                    firstRun = true;
                }

                if ((!playerRunning) && (firstRun))
                {
                    // Coast speed scales with runtime/4: at runtime 2 it is 7 × 0.5 = 3.5 units
                    // per second, falling to zero as runtime runs out.
                    if ((playerAnimator.GetCurrentAnimatorStateInfo(0).IsName("AfterRun")) && (runtime > 0))
                    {
                        runtime -= Time.deltaTime;
                        playerRigidbody.MovePosition(transform.position + transform.forward * Time.deltaTime * translateSpeed * (Mathf.Abs(runtime / 4)));
                    }

                }

                // Dust is emitted only while pushing forward and not jumping.
                if ((!playerAnimator.GetBool("Jump")) && (y > 0.2))
                    runningEffect.enableEmission = true;
                else if ((playerAnimator.GetBool("Jump")) && (y > 0.2))
                    runningEffect.enableEmission = false;
                else if (y <= 0)
                    runningEffect.enableEmission = false;

                playerAnimator.SetFloat("MovementFactor", y);
                // Forward speed is proportional to y, so y = 0.5 gives 7 × 0.5 = 3.5 units per
                // second; backward uses a fixed 0.1 factor (0.7 units per second) however far the
                // stick is pulled, and values within ±0.1 do not move the body.
                if (playerAnimator.GetFloat("MovementFactor") > 0.1f)
                {
                    playerRigidbody.MovePosition(transform.position + transform.forward * Time.deltaTime * translateSpeed * y);
                }
                else if (playerAnimator.GetFloat("MovementFactor") < -0.1f)
                {
                    playerRigidbody.MovePosition(transform.position - transform.forward * Time.deltaTime * translateSpeed * (0.1f));
                }
                // x is applied as degrees per physics step, so turn rate depends on the fixed
                // timestep.
                transform.Rotate(0, x, 0);
            }

        }

        // Checked outside the Attack test so a completed level zeroes MovementFactor even
        // mid-attack.
        if (refObj.LevelComplete)
        {
            playerAnimator.SetFloat("MovementFactor", 0);
        }

        // y keeps its last value while input is skipped; in level 0 a firm push hides the joystick
        // hint every step, but justonce limits the analytics event to one per controller instance.
        if ((UserPrefs.currentLevel == 0) && (y > 0.5f))
        {
            previewingLevelsObj.JoystickPopup.SetActive(false); 
            if(!justonce)
            {
                justonce = true;
                SingeltonBase<GAManager>.Instance.LogDesignEvent("Tutorial:JoystickUsed");
            }
        }
    }
        
    /// <summary>
    /// Stop then Play restarts the effect from its beginning even if it is still playing.
    /// </summary>
    public void AttackPlayer()
    {
        attackEffectOnPlayer.Stop();
        attackEffectOnPlayer.Play();      
    }

    #region SoundPart
    /// <summary>
    /// Called every physics step, so play or stop is requested repeatedly, using the same 0.2
    /// threshold as running.
    /// </summary>
    private void RunSoundSystem()
    {
        if (y > 0.2f)
        {
            SingeltonBase<SoundManager>.Instance.playRunSound();
        }
        else
        {
            SingeltonBase<SoundManager>.Instance.stopRunSound();
        }
    }
#endregion
}
