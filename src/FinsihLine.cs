using UnityEngine;

public class FinsihLine : MonoBehaviour
{
    private int PositionCount;           //This is necessary otherwise player will get GameOver notification
    private GameOverManager GameOverObj;
    private Refrences RefObj;
	private Vector3 FinsihLinePosition;
    private FadeInOut fadeInOut;
    private EventHandler handle;
    private LevelsPreview previewObj;

    //initializing variables
    void Awake()
    {
        PositionCount   = 0;
        GameOverObj     = GameObject.FindWithTag("Manager").GetComponent<GameOverManager>();
        RefObj          = GameObject.FindWithTag("Manager").GetComponent<Refrences>();
        previewObj      = GameObject.FindWithTag("Manager").GetComponent<LevelsPreview>();
        fadeInOut       = GameObject.FindWithTag("Manager").GetComponent<FadeInOut>();
        handle          = GameObject.FindWithTag("Hud").GetComponent<EventHandler>();
    }

    /// <summary>
    /// Every arrival increments PositionCount, so the count records the player's finishing place.
    /// </summary>
    void OnTriggerEnter(Collider collide)
    {
        if (collide.CompareTag("Player"))
        {
            // The player's own arrival is counted before the win or loss is decided.
            PositionCount++;
            LevelCompletionLogic();
            RefObj.LevelComplete = true;
            DisableAIMapDots();

        }

        if (collide.CompareTag("AIHorses"))
        {
            PositionCount++;
        }

    }

    /// <summary>
    /// This method controls level completion logic and calls GameOver Function
    /// </summary>
    void LevelCompletionLogic()
    {
        // A count of 1 means no AI horse crossed the line before the player.
        if (PositionCount == 1)                                                              //player finsihes first
        {
            GameOverObj.LevelComplete();
            WinningEffect();

        }

        // if multiple player enter into finish line then after first player it will notify player to restart the level
        else if (PositionCount > 1)                                                          //player finsihes 2nd or nth
        {
            GameOverObj.LevelFail();
        }

        // The HUD cross-fades to alpha 0 over 0.5 s whether the player won or lost.
        fadeInOut.CrossFade(handle.Text, handle.Images, 0, 0.5f);
    }

    void WinningEffect()
    {
        Invoke("PlayerJump", 0.0f);
        // Records a point 2 units past the player along the finish line's forward direction.
        FinsihLinePosition = RefObj.Player.transform.position + transform.forward * 2;

    }


    void DisableAIMapDots()
    {
        for (int i = 0; i < previewObj.AIPlayerDots.Length; i++)
        {
            previewObj.AIPlayerDots[i].enabled = false;
        }
    }

    /// <summary>
    /// Player jump on finsih line on the call of this method
    /// </summary>
    void PlayerJump()
    {
        RefObj.Player.GetComponent<Animator>().SetBool("Jump", true);
    }
}
