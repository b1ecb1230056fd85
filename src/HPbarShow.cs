/*
 * Fades a sprite health bar in, holds it, then fades it out, driven by three fixed-step timers.
 * Setting _use with _firstChk starts the cycle. FixedUpdate fades the bar in until _timer passes
 * its limit, waits on _timer2, then fades it out while _timer3 counts. At the end it clears _use
 * and all three timers.
 */
using UnityEngine;

public class HPbarShow : MonoBehaviour
{
    public bool _use;
    public bool _firstChk;
    public GameObject _barBg;
    public GameObject _bar;

    public float _timerForLim;
    public float _timer;

    public float _timer2ForLim;
    public float _timer2;

    public float _timer3ForLim;
    public float _timer3;

    // Use this for initialization
    void Start()
    {
        // Both sprites start fully transparent, so the bar stays hidden until a fade-in runs.
        _barBg.GetComponent<SpriteRenderer>().color = new Color(0f, 0f, 0f, 0f);
        _bar.GetComponent<SpriteRenderer>().color = new Color(0f, 0f, 0f, 0f);
    }
    
    void FixedUpdate()
    {
        if (_use)
        {
            // With _firstChk false, the fade-in is skipped and the cycle begins at the hold wait.
            if (_firstChk)
            {
                if (_timer > _timerForLim)
                {
                    _firstChk = false;
                    _timer = 0;
                    _timer2 = 0;
                    _timer3 = 0;
                }
                else
                {
                    ShowUpObj();
                    _timer += Time.fixedDeltaTime;
                }
            }
            else
            {
                // Fading out starts only after the hold time, and it repeats every step until
                // _timer3 passes its limit.
                if (_timer2 > _timer2ForLim)
                {
                    ShowDownObj();
                    if (_timer3 > _timer3ForLim)
                    {
                        _use = false;
                        _firstChk = false;
                        _timer = 0;
                        _timer2 = 0;
                        _timer3 = 0;
                    }
                    else
                    {
                        _timer3 += Time.fixedDeltaTime;
                    }
                }
                else
                {
                    _timer2 += Time.fixedDeltaTime;
                }
            }
        }
    }

    /// <summary>
    /// Restarts only the fade-in timer; _timer2 and _timer3 keep their values.
    /// </summary>
    void TimerReset()
    {
        _timer = 0;
    }

    void ShowUpObj()
    {
        // Each call moves 10% of the remaining way to the target. From alpha 0 the background goes
        // to 0.05, then 0.095, and only approaches 0.5.
        _barBg.GetComponent<SpriteRenderer>().color = Color.Lerp(_barBg.GetComponent<SpriteRenderer>().color, new Color(0f, 0f, 0f, 0.5f), 0.1f);
        _bar.GetComponent<SpriteRenderer>().color = Color.Lerp(_bar.GetComponent<SpriteRenderer>().color, new Color(1f, 0f, 0f, 1f), 0.1f);
    }

    void ShowDownObj()
    {
        _barBg.GetComponent<SpriteRenderer>().color = Color.Lerp(_barBg.GetComponent<SpriteRenderer>().color, new Color(0f, 0f, 0f, 0f), 0.1f);
        _bar.GetComponent<SpriteRenderer>().color = Color.Lerp(_bar.GetComponent<SpriteRenderer>().color, new Color(1f, 0f, 0f, 0f), 0.1f);
    }

}
