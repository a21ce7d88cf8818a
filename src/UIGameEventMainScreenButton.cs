/*
 * Runs a once-per-second countdown on the main-screen event button for the first entry in the
 * game's event list. Before that event starts, the button shows the time until the start; after
 * that, it shows the time until the finish. When the finish is reached, the button hides itself,
 * stops the timer and resets the event's points. The timer starts on enable only if events exist,
 * and it is cancelled on disable.
 */
using System;
using UnityEngine;
using SimpleJson;

public class UIGameEventMainScreenButton : MonoBehaviour
{
    #region Public Fields
    public UILabel statusLabel, timerLabel;
    public UISprite eventIcon;
    #endregion

    #region Private Fields
    private DateTime currentTime;
    #endregion

    void OnEnable()
    {
        if(Game.Instance.GameEvents != null && Game.Instance.GameEvents.Count > 0)
        {
            // The tiny first delay makes the first update run almost at once; after that it
            // repeats every second.
            InvokeRepeating("UpdateTimer", 0.001f, 1f);   
        }
    }

    void OnDisable()
    {
        CancelInvoke("UpdateTimer");
    }
    
    void UpdateTimer()
    {        
        // The current time is UTC shifted by the game's time offset, so it can be compared with
        // the event dates.
        currentTime = DateTime.UtcNow.Add(Game.Instance.TimeOffset);
        TimeSpan timerCountdown = TimeSpan.Zero;

        if (Game.Instance.GameEvents != null && Game.Instance.GameEvents.Count > 0)
        {
            if (Game.Instance.GameEvents[0].StartDate > currentTime)
            {
                statusLabel.text = I2.Loc.ScriptLocalization.StartsIn + ":";
                timerCountdown = Game.Instance.GameEvents[0].StartDate.Subtract(currentTime);
            }
            else
            {
                statusLabel.text = I2.Loc.ScriptLocalization.EndsIn + ":";
                TimeSpan timeUntilEventFinish = Game.Instance.GameEvents[0].FinishDate.Subtract(currentTime);
                timerCountdown = timeUntilEventFinish;

                // Once the finish time has passed, the label line below still runs and formats the
                // zero or negative remaining seconds.
                if (timeUntilEventFinish <= TimeSpan.Zero)
                {
                    timerLabel.text = "00:00:00";
                    NGUITools.SetActive(gameObject, false);
                    CancelInvoke("UpdateTimer");
                    Game.Instance.GameEvents[0].ResetPoints();
                }
            }
            timerLabel.text = Utils.FormatTime((float)timerCountdown.TotalSeconds);
        }
    }
}
