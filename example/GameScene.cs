using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Loads the game's scene in code, as Unity would from the scene file: its objects, the references
/// set in the Inspector, then one frame so that each manager has set its instance.
/// </summary>
public static class GameScene
{
    public static GameObject trampoline;

    public static void Load()
    {
        Engine.NewScene();
        new GameObject("GameManager").AddComponent<GameManager>();
        new GameObject("DataManager").AddComponent<DataManager>();
        SoundManager soundManager = new GameObject("SoundManager").AddComponent<SoundManager>();
        soundManager.audioSource_1 = new GameObject("AudioSource_1").AddComponent<AudioSource>();
        soundManager.audioSource_2 = new GameObject("AudioSource_Button").AddComponent<AudioSource>();
        soundManager.audioSource_3 = new GameObject("AudioSource_Jump").AddComponent<AudioSource>();

        trampoline = new GameObject("Trampoline");
        trampoline.tag = "Trampoline";
        trampoline.AddComponent<Animator>();
        trampoline.AddComponent<Event_Trampoline>();

        GUIManager gui = new GameObject("GUIManager").AddComponent<GUIManager>();
        gui.player = new GameObject("Player");
        gui.player.AddComponent<Animator>();
        gui.player.AddComponent<Rigidbody2D>();
        gui.player.AddComponent<PlayerController>();
        gui.player.SetActive(false);
        gui.Spawnpoint_Player = new GameObject("Spawnpoint_Player");
        gui.Spawnpoint_Player.transform.position = new Vector3(0, 2, 0);

        gui.UIHomeScreen = new GameObject("UIHomeScreen");
        gui.UIGameplay = Screen("UIGameplay");
        gui.UIPauseScreen = Screen("UIPauseScreen");
        gui.UILevelFailed = Screen("UILevelFailed");

        gui.text_FrontFlip_Gameplay = Text("text_FrontFlip_Gameplay");
        gui.text_BackFlip_Gameplay = Text("text_BackFlip_Gameplay");
        gui.text_FrontFlip_LevelFailed = Text("text_FrontFlip_LevelFailed");
        gui.text_BackFlip_LevelFailed = Text("text_BackFlip_LevelFailed");
        gui.text_Left_Gameplay = Text("text_Left_Gameplay");
        gui.text_Right_Gameplay = Text("text_Right_Gameplay");
        gui.text_Score_Gameplay = Text("text_Score_Gameplay");
        gui.text_Score_LevelFailed = Text("text_Score_LevelFailed");

        Engine.RunFrames(1);
    }

    /// <summary>
    /// What physics does when the player falls onto the trampoline: the collision reaches the player
    /// only while it is shown and its body awake.
    /// </summary>
    public static void Land()
    {
        GameObject player = GUIManager.instance.player;
        if (player.activeSelf && !player.GetComponent<Rigidbody2D>().IsSleeping())
            player.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = trampoline });
    }

    static GameObject Screen(string name)
    {
        GameObject screen = new GameObject(name);
        screen.SetActive(false);
        return screen;
    }

    static Text Text(string name)
    {
        return new GameObject(name).AddComponent<Text>();
    }
}
