// Stand-in for the MediaPlayerCtrl video plug-in. A video player is a device, so this is a plain
// state machine: Play plays m_strFileName, Pause and Stop stop it, and a clip that plays for Length
// seconds reaches END.
using UnityEngine;

public class MediaPlayerCtrl : MonoBehaviour
{
    public enum MEDIAPLAYER_STATE { NOT_READY, READY, END, PLAYING, PAUSED, STOPPED }
    public enum MEDIA_SCALE { SCALE_Y_TO_X }

    public string m_strFileName;
    public MEDIA_SCALE m_ScaleValue;
    // The stand-in's clip length, in seconds.
    public float Length = 5;
    MEDIAPLAYER_STATE state = MEDIAPLAYER_STATE.NOT_READY;
    float position;

    public MEDIAPLAYER_STATE GetCurrentState() => state;

    public void Play()
    {
        if (state != MEDIAPLAYER_STATE.PAUSED) position = 0;
        state = MEDIAPLAYER_STATE.PLAYING;
        Debug.Log("[video] play " + m_strFileName);
    }

    public void Pause() => state = MEDIAPLAYER_STATE.PAUSED;
    public void Stop() => state = MEDIAPLAYER_STATE.STOPPED;

    void Update()
    {
        if (state != MEDIAPLAYER_STATE.PLAYING) return;
        position += Time.deltaTime;
        if (position >= Length) state = MEDIAPLAYER_STATE.END;
    }

    public override string ToString() => "MediaPlayerCtrl " + state + " " + m_strFileName;
}
