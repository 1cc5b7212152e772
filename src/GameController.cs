using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// On "GameManager" beside GameTimer: starts the level's countdown, pauses and resumes, ends play.
/// </summary>
public class GameController : MonoBehaviour {

    public static bool IsGameOver;
    public static bool IsGamePaused;
    // Seconds of each level, indexed by build index - 2.
    public static int[] TimerPerlevel = { 60, 90, 120 };
    public Text message;

    void Start()
    {
        // Statics outlive a level, so each level starts them anew.
        IsGameOver = false;
        IsGamePaused = false;
        GetComponent<GameTimer>().InitTimer(TimerPerlevel[Application.loadedLevel - 2]);
        GetComponent<GameTimer>().Start_timer();
    }

    /// <summary>
    /// 1 level complete, 2 time over, 3 player died.
    /// </summary>
    public void GameOverMessage(int result)
    {
        if (IsGameOver) return;
        IsGameOver = true;
        message.text = result == 1 ? "Level complete" : result == 2 ? "Time over" : "You died";
    }

    public void PauseGame()
    {
        IsGamePaused = true;
        GetComponent<GameTimer>().Pause_time();
    }

    public void ResumeGame()
    {
        IsGamePaused = false;
        GetComponent<GameTimer>().Resume_time();
    }
}
