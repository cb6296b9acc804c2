/*
 * Toggles video playback on a clicked board while keeping the background music in step: the music
 * pauses while a video plays and restarts once it stops. The clicked object's parent carries the
 * MediaPlayerCtrl, and the object's own SpriteRenderer is the play icon, hidden during playback.
 * DataClass.PresentVideoHuaBan remembers the last board clicked, so a click on another board first
 * stops that board's video. Update polls the player state to restore the music and the icon.
 */
using UnityEngine;

public class PlayerEvent : MonoBehaviour
{

	private DataClass _dataClass;

	void OnMouseDown ()
	{Debug.Log ("播放");
		_dataClass = DataClass.Initialize ();
		//止用给gameObject赋值 
		if (_dataClass.PresentVideoHuaBan != this.gameObject && _dataClass.PresentVideoHuaBan != null) {
			// A different board was clicked last, so its video is stopped and its icon shown
			// before this board is toggled.
			_dataClass.PresentVideoHuaBan.transform.parent.GetComponent<MediaPlayerCtrl>().Stop();
			_dataClass.PresentVideoHuaBan.GetComponent<SpriteRenderer> ().enabled = true;
		}					
		//playing state
		if (this.gameObject.transform.parent.GetComponent<MediaPlayerCtrl>().
		    GetCurrentState () == MediaPlayerCtrl.MEDIAPLAYER_STATE.PLAYING) {
			Debug.Log ("停止");
			this.gameObject.transform.parent.GetComponent<MediaPlayerCtrl> ().Stop ();
			GameObject.Find ("Audio Source").GetComponent<AudioSource> ().Play ();
			this.gameObject.GetComponent<SpriteRenderer>().enabled=true;
		} else {
			Debug.Log("播放2");
			this.gameObject.transform.parent.GetComponent<MediaPlayerCtrl> ().m_ScaleValue = MediaPlayerCtrl.MEDIA_SCALE.SCALE_Y_TO_X;
			this.gameObject.transform.parent.GetComponent<MediaPlayerCtrl> ().Play ();
			GameObject.Find ("Audio Source").GetComponent<AudioSource> ().Pause ();
			this.gameObject.GetComponent<SpriteRenderer>().enabled=false;
		} 
		_dataClass.PresentVideoHuaBan = this.gameObject;

	}


	void Update ()
	{
		//当视频播放完成的时候重新播放音频
		if (this.gameObject.transform.parent.GetComponent<MediaPlayerCtrl>().
		    GetCurrentState() == MediaPlayerCtrl.MEDIAPLAYER_STATE.STOPPED ||
		    this.gameObject.transform.parent.GetComponent<MediaPlayerCtrl>().
		    GetCurrentState() == MediaPlayerCtrl.MEDIAPLAYER_STATE.END ||
		    this.gameObject.transform.parent.GetComponent<MediaPlayerCtrl>().
			GetCurrentState() == MediaPlayerCtrl.MEDIAPLAYER_STATE.READY) {
		    
			// Once this board's video (its icon hidden) is stopped, ended or ready, music restarts
			// and the play icon shows again; another board's video or paused music is left alone.
			if (!GameObject.Find ("Audio Source").GetComponent<AudioSource> ().isPlaying && !this.GetComponent<SpriteRenderer> ().enabled) {
				GameObject.Find ("Audio Source").GetComponent<AudioSource> ().Play ();
				//改变图标的颜色
				this.GetComponent<SpriteRenderer> ().enabled = true;
			}
		}
	}
}
