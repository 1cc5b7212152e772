/*
 * Measures elapsed level time from the level-load clock, leaving out paused intervals. Each frame
 * it shows the remaining time in TimerText, saves elapsed seconds to PlayerPrefs, and reports game
 * over with code 2 once the timer completes. The call order is InitTimer, then Start_timer, then
 * alternating Pause_time and Resume_time.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameTimer : MonoBehaviour {

    private float offset_time = 0.0f;
    private float start_time = 0.0f;

    private float pause_time = 0.0f;
    private float pause_offset = 0.0f;
    private bool timer_paused = false;

    public float current_time = 0.0f;
    private bool start_timer = false;

    GameObject timer_text;

    private int time_left;

    void Start()
    {
        timer_text = GameObject.Find("TimerText");
    }

    void Update()
    {
        // The index assumes level scenes start at build index 2.
        time_left = GameController.TimerPerlevel[Application.loadedLevel-2] - (int)current_time;
        // Minutes and seconds come from integer division and remainder: 125 shows as "2: 5", with
        // no zero padding.
        timer_text.GetComponent<Text>().text = (time_left / 60).ToString() + ": " + (time_left % 60).ToString();
        PlayerPrefs.SetInt("Seconds", (int)current_time);
        if (TimerCompleted() && !GameController.IsGameOver && !GameController.IsGamePaused)
        {
            print("Time over");
            GameObject.Find("GameManager").GetComponent<GameController>().GameOverMessage(2);
        }

    }

    public void InitTimer( int timeDuration )
    {
        start_time = timeDuration;
    }

    public void Start_timer()
    {
        start_timer = true;
        offset_time = start_time + Time.timeSinceLevelLoad;
    }

    public void Pause_time()
    {
        timer_paused = true;
        pause_offset = Time.timeSinceLevelLoad;
    }

    public void Resume_time()
    {
        timer_paused = false;
        pause_time = pause_time + (Time.timeSinceLevelLoad - pause_offset);
    }

    public bool TimerCompleted()
    {
        if (!timer_paused && start_timer)
        {
            if (offset_time > Time.timeSinceLevelLoad - pause_time)
            {
                // current_time works out to the elapsed unpaused time. After InitTimer(60) and
                // Start_timer at t=2 (offset 62), at t=32 with 5 s paused it gives 60 - (62 + 5 -
                // 32) = 25.
                current_time = start_time - (offset_time + pause_time - Time.timeSinceLevelLoad);
                return false;
            }
            else
                return true;
        }
        else
            return false;
    }
}
