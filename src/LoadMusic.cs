/*
 * Plays looping background music from a URL, then starts the pavilion scripts on the OnLine
 * object. A URL already in DataClass.AudioData plays from the cache; otherwise it is downloaded,
 * cached and played. Either way PavTest.Ha and then PPlayerInfo.MyStart run after playback is set
 * up.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public class LoadMusic : MonoBehaviour  {
    public AudioSource audio;
    private DataClass _dataClass;
    public void loadMusic(string url)
    {
        _dataClass = DataClass.Initialize();
        if (_dataClass.AudioData.ContainsKey(url))
        {
            readData(_dataClass.AudioData[url]);
        }
        else
        {
            StartCoroutine(loadMusicData(url));
        }
    }
    private IEnumerator loadMusicData(string url)
    {
        Debug.Log("加载音乐");
        WWW www = new WWW(url);
        yield return www;
        if (www.error == null)
        {
            audio.clip = www.audioClip;
            // Cached by URL so a later call with the same URL skips the download.
            _dataClass.AudioData.Add(url, www.audioClip);
            audio.playOnAwake = true;
            audio.loop = true;
            audio.Play();
            Resources.UnloadAsset(www.audioClip);
        }

        // These run even when the download failed, so the pavilion starts without music.
        GameObject.Find("OnLine").GetComponent<PavTest>().Ha();//调用展馆场景中的内容
        GameObject.Find("OnLine").GetComponent<PPlayerInfo>().MyStart();//调用展馆场景中的内容
    }
    private void readData(AudioClip audioData)
    {
        audio.clip = audioData;
        audio.playOnAwake = true;
        audio.loop = true;
        audio.Play();
        GameObject.Find("OnLine").GetComponent<PavTest>().Ha();//调用展馆场景中的内容
        GameObject.Find("OnLine").GetComponent<PPlayerInfo>().MyStart();//调用展馆场景中的内容
    }

    /// <summary>
    /// PlayMusic and PauseMusic ignore their argument and act on the same AudioSource.
    /// </summary>
    public void PlayMusic(string str)
    {
        Debug.Log("播放音乐");
        audio.Play();
    }
    public void PauseMusic(string str)
    {
        Debug.Log("暂停音乐");
        audio.Pause();
    }
}
