/*
 * Keeps a sine-wave beat that paces running. Once started, rythmTimer follows a sine of the time
 * since StartTimer and is sorted into left (at most -0.5), right (at least 0.5) and neutral bands.
 * Each time the wave comes back into the neutral band, the streak is reset unless DidForward was
 * called since the last re-arm. canGoForward is then set back to true.
 */
using UnityEngine;

public class RythmController : AppBehaviour
{
    private bool _timerStarted;
    public bool canGoForward
    {
        get { return _canGoForward; }
    }

    private bool _canGoForward = true;
    private float _timeOffset;
    [HideInInspector]
    public float rythmTimer;

    private void Awake()
    {
        _canGoForward = true;
    }

    private int _rythmState = 0;
    //-1 left
    // 1 right
    // 0 neutral

    private void Update()
    {
        if (!_timerStarted)
        {
            return;
        }

        _UpdateTimer();

        if (rythmTimer >= 0.5f)
        {
            if (_rythmState != 1)
            {
                _rythmState = 1;
            }
        }

        if (rythmTimer <= -0.5f)
        {
            if (_rythmState != -1)
            {
                _rythmState = -1;
            }
        }

        if (Mathf.Abs(rythmTimer) < 0.5f)
        {
            if (_rythmState != 0)
            {
                if (_canGoForward)
                {
                    app.controller.game.ResetStreak();
                }

                _rythmState = 0;
                _canGoForward = true;
            }
        }
        
    }

    private void _UpdateTimer()
    {
        // With a rythmTime of 1 a full cycle lasts about 6.28 seconds; doubling rythmTime doubles
        // it.
        rythmTimer = Mathf.Sin((Time.time - _timeOffset) / app.model.gameData.rythmTime);
    }

    public void StartTimer()
    {
        _timerStarted = true;
        _timeOffset = Time.time;
    }

    public void StopTimer()
    {
        _timerStarted = false;
    }

    public void DidForward()
    {
        _canGoForward = false;
    }
}
