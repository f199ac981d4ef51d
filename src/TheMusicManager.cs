/*
 * Plays a random clip from an Inspector list on one persistent AudioSource. The first instance is
 * kept in Instance, and later copies are destroyed before they touch any state.
 */
using System.Collections.Generic;
using UnityEngine;

public class TheMusicManager : MonoBehaviour
{
    public static TheMusicManager Instance;
    public List<AudioClip> LIST_SOUNDTRACK;
    private int iTotalSoundTrack;
    private int iIndexOfSoundtrackList;

    private float fAudioClipLength;

    public AudioSource _audioSource;

    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        else
        {
            DestroyImmediate(this.gameObject);
            return;
        }

        DontDestroyOnLoad(this.gameObject);
        _audioSource = GetComponent<AudioSource>();
        iTotalSoundTrack = LIST_SOUNDTRACK.Count;
    }

    private void Start()
    {
        // The flag returned by TheGameInfomation is applied directly as the mute state, so that
        // singleton must exist by Start.
        _audioSource.mute = TheGameInfomation.Instance.GetMusicStatus(); 
    }

    public void PlaySoundTrack(float _volume = 1f)
    {
        // A clip that is already playing is left alone, so repeated calls do not restart or change
        // the track.
        if (_audioSource.isPlaying)
        {
            return;
        }

        _audioSource.Stop();

        _audioSource.volume = _volume;

        // Integer Random.Range excludes the upper bound, so with three clips the index is 0, 1 or
        // 2; an empty list makes the lookup throw.
        iIndexOfSoundtrackList = Random.Range(0, iTotalSoundTrack);
        _audioSource.clip = LIST_SOUNDTRACK[iIndexOfSoundtrackList];
        fAudioClipLength = LIST_SOUNDTRACK[iIndexOfSoundtrackList].length;
        _audioSource.Play();
    }

    public void Stop()
    {
        _audioSource.Stop();
    }
}
