using UnityEngine;
using System.Collections.Generic;
public class SoundManager : MonoBehaviour
{
	public AudioSource _audio;
	public List <AudioClip> _bgmList =new List <AudioClip>();
	public List <AudioClip> _effSoundList =new List <AudioClip>();

    void Awake()
    {
        // Registering in Awake makes this available to other scripts' Start methods.
        GameData.Instance._soundMN = this;
    }
    // Use this for initialization
    void Start ()
    {
        PlayBGM(0);
    }

	// Update is called once per frame
	void Update () 
	{

	}

	public void PlayBGM(int _num)
	{
		// _num must be a valid index, and Start needs at least one clip in _bgmList.
		_audio.clip=_bgmList[_num];
		_audio.Play();
	}
}
