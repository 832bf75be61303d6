/*
 * Switches the game between its four UI panels and keeps GameManager's state in step with the
 * panel shown. Each Display method turns on exactly one of the home, gameplay, pause and
 * level-failed panels and hides the other three. The on-screen left and right buttons only set
 * hold flags on PlayerController, which reads them every frame. Display_Gameplay resets the player
 * for a new run. PlayerController calls back into Display_LevelFailed after a bad landing, which
 * shows the run's totals and stores a new best score in PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GUIManager : MonoBehaviour
{
    public GameObject player;
    public GameObject Spawnpoint_Player;

    public GameObject UIHomeScreen;
    public GameObject UIGameplay;
    public GameObject UIPauseScreen;
    public GameObject UILevelFailed;

    public Text text_FrontFlip_Gameplay;
    public Text text_BackFlip_Gameplay;
    public Text text_FrontFlip_LevelFailed;
    public Text text_BackFlip_LevelFailed;
    public Text text_Left_Gameplay;
    public Text text_Right_Gameplay;
    public Text text_Score_Gameplay;
    public Text text_Score_LevelFailed;

    /// <summary>
    /// Assigned in Start, so other scripts that read it before then get null.
    /// </summary>
    public static GUIManager instance;

    /// <summary>
    /// Best score kept under the PlayerPrefs key "highest_Score". GetInt returns 0 when the key has
    /// never been written.
    /// </summary>
    public int highest_Score;

    // Start is called before the first frame update
    void Start()
    {
        instance = this;
        LoadAllData();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Plays the button sound here because Display_Gameplay does not play it itself. Restart
    /// follows the same pattern.
    /// </summary>
    public void Button_Play_HomeScreen()
    {
        SoundManager.instance.Sound_Button();
        Display_Gameplay();
    }

    /// <summary>
    /// Down and Up handlers come in pairs. A flag stays set until its Up call arrives, and
    /// PlayerController turns the player every frame while it is set.
    /// </summary>
    public void Button_Left_Down()
    {
        PlayerController.instance.isDown_Left = true;
    }

    public void Button_Left_Up()
    {
        PlayerController.instance.isDown_Left = false;
    }

    public void Button_Right_Down()
    {
        PlayerController.instance.isDown_Right = true;
    }

    public void Button_Right_Up()
    {
        PlayerController.instance.isDown_Right = false;
    }
    /// <summary>
    /// Unlike the other Display methods, this one plays the button sound itself. It also
    /// deactivates the player, so the player's Update stops running.
    /// </summary>
    public void Display_HomeScreen()
    {
        SoundManager.instance.Sound_Button();
        GameManager.instance.gameState = GameManager.GameState.HomeScreen;
        UIHomeScreen.SetActive(true);
        UIGameplay.SetActive(false);
        UIPauseScreen.SetActive(false);
        UILevelFailed.SetActive(false);
        player.SetActive(false);
    }

    public void Display_Gameplay()
    {
        GameManager.instance.gameState = GameManager.GameState.Gameplay;
        UIHomeScreen.SetActive(false);
        UIGameplay.SetActive(true);
        UIPauseScreen.SetActive(false);
        UILevelFailed.SetActive(false);
        player.SetActive(true);

        // State 0 is the idle animation. PlayerController switches it to 1 while a turn button is
        // held.
        player.GetComponent<Animator>().SetInteger("State", 0);

        PlayerController player_script = player.GetComponent<PlayerController>();
        player_script.isDown_Left = false;
        player_script.isDown_Right = false;
        // Cancels the level-failed screen still pending from a run that has just ended.
        player_script.CancelInvoke();
        // Undoes the Sleep that PlayerController calls on a failed landing, so the body simulates
        // again.
        player.GetComponent<Rigidbody2D>().WakeUp();
        player.transform.position = Spawnpoint_Player.transform.position;
        player.transform.rotation = Spawnpoint_Player.transform.rotation;
        player.GetComponent<PlayerController>().score = 0;
        player.GetComponent<PlayerController>().total_FrontFlips = 0;
        player.GetComponent<PlayerController>().total_BackFlips = 0;
        // WindupRotation and currentRotation must be reset with the counters, or the rotation left
        // from the last run would count toward the first flip.
        player.GetComponent<PlayerController>().WindupRotation = 0;
        // Taking the spawn angle as the previous angle makes the first frame's rotation change
        // near zero. Otherwise the jump from the old run's angle would count as rotation.
        player.GetComponent<PlayerController>().currentRotation = player.transform.eulerAngles.z;
        // Concatenating with string.Empty turns the int into its decimal text, for example 300
        // becomes "300".
        text_Score_Gameplay.text = string.Empty + player.GetComponent<PlayerController>().score;
        text_FrontFlip_Gameplay.text = string.Empty + player.GetComponent<PlayerController>().total_FrontFlips;
        text_BackFlip_Gameplay.text = string.Empty + player.GetComponent<PlayerController>().total_BackFlips;
        
        text_Left_Gameplay.gameObject.SetActive(true);
        text_Right_Gameplay.gameObject.SetActive(true);

        // The left/right hints stay visible for 2 seconds, then Disable_Left_Right_Text hides
        // them.
        Invoke(nameof(Disable_Left_Right_Text), 2);
    }

    void Disable_Left_Right_Text()
    {
        text_Left_Gameplay.gameObject.SetActive(false);
        text_Right_Gameplay.gameObject.SetActive(false);
    }

    /// <summary>
    /// The player stays active here. Its Update returns early because gameState is no longer
    /// Gameplay.
    /// </summary>
    public void Display_PauseScreen()
    {
        GameManager.instance.gameState = GameManager.GameState.GamePauseScreen;
        UIHomeScreen.SetActive(false);
        UIGameplay.SetActive(false);
        UIPauseScreen.SetActive(true);
        UILevelFailed.SetActive(false);
    }

    /// <summary>
    /// Reached through PlayerController one second after a failed landing, reading that run's
    /// counters before the next reset.
    /// </summary>
    public void Display_LevelFailed()
    {
        GameManager.instance.gameState = GameManager.GameState.LevelFailed;
        UIHomeScreen.SetActive(false);
        UIGameplay.SetActive(false);
        UIPauseScreen.SetActive(false);
        UILevelFailed.SetActive(true);

        text_Score_LevelFailed.text = string.Empty + PlayerController.instance.score;
        text_FrontFlip_LevelFailed.text = string.Empty + PlayerController.instance.total_FrontFlips;
        text_BackFlip_LevelFailed.text = string.Empty + PlayerController.instance.total_BackFlips;

        // The comparison is strict, so only a higher score is saved. A score of 500 against a best
        // of 500 saves nothing; 600 replaces it.
        if (PlayerController.instance.score > highest_Score)
        {
            highest_Score = PlayerController.instance.score;
            SaveAllData();
        }
    }

    public void Restart()
    {
        SoundManager.instance.Sound_Button();
        Display_Gameplay();
    }

    public void SaveAllData()
    {
        PlayerPrefs.SetInt("highest_Score", highest_Score);
    }

    public void LoadAllData()
    {
        highest_Score = PlayerPrefs.GetInt("highest_Score");
    }
}
