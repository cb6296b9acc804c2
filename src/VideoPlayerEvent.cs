/*
 * Toggles the parent's MediaPlayerCtrl between playing and paused when this object is clicked, and
 * hides this sprite while playback runs.
 */
using UnityEngine;

public class VideoPlayerEvent : MonoBehaviour {

	private DataClass _dataClass;
	/// <summary>
	/// OnMouseDown needs a collider on this object, and the parent must carry a MediaPlayerCtrl.
	/// </summary>
	private void OnMouseDown(){
		Debug.Log("bofang");
        if(gameObject.transform.parent.GetComponent<MediaPlayerCtrl>().GetCurrentState()== MediaPlayerCtrl.MEDIAPLAYER_STATE.PLAYING)
        {
            Debug.Log("暂停");
            gameObject.transform.parent.GetComponent<MediaPlayerCtrl>().Pause();
        }
        else
        {
            Debug.Log("播放");
            gameObject.transform.parent.GetComponent<MediaPlayerCtrl>().Play();
        }
	}
    
    void Update()
    {
        // The state is checked every frame, so the sprite reappears whenever playback is no longer
        // in the PLAYING state.
        if (gameObject.transform.parent.GetComponent<MediaPlayerCtrl>().GetCurrentState() == MediaPlayerCtrl.MEDIAPLAYER_STATE.PLAYING)
        {
            gameObject.GetComponent<SpriteRenderer>().enabled = false;
        }
        else
        {
            gameObject.GetComponent<SpriteRenderer>().enabled = true;
        }
    }
	
}
