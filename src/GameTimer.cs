/*
 * Tracks how long a level has been played and writes the formatted time to the game UI through
 * UIManager every frame while it runs. Time is kept as a stored total plus a live span since
 * startTime. Pausing folds that span into the total, and stopping does the same and also saves the
 * total as the completion time.
 */
using UnityEngine;

public class GameTimer : MonoBehaviour
{
    private float startTime;
    private float elapsedTime;
    private bool isRunning;
    private float levelCompletionTime;
    public float LevelCompletionTime 
    {
        get 
        {
            return levelCompletionTime;
        }
        private set 
        {
            levelCompletionTime = value;
        }
    }
    private void Start()
    {
        UIManager.instance.SetGameTimerText("00:00:00");
    }
    public void StartTimer()
    {
        if(!isRunning)
        {
            // Resuming starts a new live span here, because the earlier time is already held in
            // elapsedTime.
            startTime = Time.time;
            isRunning = true;
        }
    }
    public void PauseTimer()
    {
        if(isRunning)
        {
            UpdateElapsedTime();
            isRunning = false;
        }
    }
    public void StopTimer()
    {
        if(isRunning)
        {
            UpdateElapsedTime();
            // Only a running timer records a completion, so stopping while paused leaves the
            // previous completion time unchanged.
            LevelCompletionTime = elapsedTime;
            isRunning = false;
        }
    }
    public void ResetTimer()
    {
        elapsedTime = 0f;
        isRunning = false;
        UpdateTimerText();
    }
    private void Update()
    {
        if(isRunning)
        {
            UpdateTimerText();
        }
    }
    private void UpdateElapsedTime()
    {
        // Moving startTime to now after adding the span keeps that span from being counted twice
        // by a later fold or display.
        elapsedTime += Time.time - startTime;
        startTime = Time.time;
    }
    private void UpdateTimerText()
    {
        float timeToDisplay = isRunning ? elapsedTime + (Time.time - startTime) : elapsedTime;
        UIManager.instance.SetGameTimerText(FormatTime(timeToDisplay));
    }
    public string FormatTime(float timeToFormat)
    {
        // Example: 75.25 s gives 1 minute, 15 seconds and 25, shown as 01:15:25. The third field
        // holds hundredths of a second.
        int minutes = (int)(timeToFormat / 60f);
        int seconds = (int)(timeToFormat % 60f);
        int milliseconds = (int)((timeToFormat * 100f) % 100f);
        return string.Format("{0:00}:{1:00}:{2:00}", minutes, seconds, milliseconds);
    }
}
