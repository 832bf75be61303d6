using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds the current screen state; instance is set in Start, like the other managers.
/// </summary>
public class GameManager : MonoBehaviour
{
    public enum GameState
    {
        HomeScreen,
        Gameplay,
        GamePauseScreen,
        LevelFailed
    }

    public GameState gameState;

    public static GameManager instance;

    // Start is called before the first frame update
    void Start()
    {
        instance = this;
    }
}
