/*
 * Shows a timed slideshow of intro images while the game is paused, and records in PlayerPrefs
 * under IntroChk whether it has been seen. Start shows it unless that key is 1. Update then calls
 * NextScene after each time limit, and SkipIntro hides it, restores time and marks it seen.
 */
using UnityEngine;
using System.Collections.Generic;

public class IntroManager : MonoBehaviour {
    public List<GameObject> _imgList = new List<GameObject>();
    public GameObject _introObj;
    public bool _nextScene = true;

    public int _num;

    public float _timer;
    public float _timerForLim;
    public GameObject _closeImg;

    void Start() {
        if (PlayerPrefs.GetInt("IntroChk") != 1) {
            _timerForLim = 20f;
            ShowIntro();
        }
        else {
            SkipIntro();
        }
    }

    void Update() {
        if (_nextScene == false)
        {
            if (_timer > _timerForLim)
            {
                _timer = 0;
                NextScene();
            }
            else
            {
                // Unscaled time is needed because ShowIntro sets Time.timeScale to 0, which stops
                // scaled time.
                _timer += Time.unscaledDeltaTime;
            }
        }
    }

    public void ShowIntro() {
        _nextScene = false;
        _closeImg.SetActive(false);
        _timerForLim = 20f;
        // The key stays 0 until SkipIntro runs, so leaving before skipping shows the intro again.
        PlayerPrefs.SetInt("IntroChk", 0);
        Time.timeScale = 0;
        _num = 0;
        for (int i = 0; i < _imgList.Count; i++)
        {
            _imgList[i].SetActive(false);
        }
        // Needs at least one image in _imgList; the first image stays 20 seconds.
        _imgList[0].SetActive(true);
        _introObj.SetActive(true);
    }

    public void SkipIntro() {
        Time.timeScale = 1;
        _introObj.SetActive(false);
        _nextScene = true;
        _num = 0;
        if (PlayerPrefs.GetInt("IntroChk") != 1) {
            PlayerPrefs.SetInt("IntroChk", 1);
        }
    }

    public void NextScene() {
        _nextScene = false;
        _timer = 0;
        Debug.Log("Next");
        _num++;
        // Images 1 and 2 show 10 seconds each. Once _num reaches 3 the close image appears, and
        // because _nextScene stays false, later calls only reactivate it as _num keeps rising.
        if (_num < 3)
        {
            _timerForLim = 10f;
            for (int i = 0; i < _imgList.Count; i++)
            {
                if (i == _num)
                {
                    _imgList[i].SetActive(true);
                }
                else
                {
                    _imgList[i].SetActive(false);
                }
            }
        }
        else {
            _closeImg.SetActive(true);
        }
    }
}   
