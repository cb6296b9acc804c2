//图形抗锯齿选项

using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows and cycles the multisample anti-aliasing level, saving it under the aa key and its label
/// under aastring. Levels 2, 4 and 8 are labelled low, medium and high in Chinese.
/// </summary>
public class SetAA : MonoBehaviour {

	// Use this for initialization
	void Awake () {
	    // GetInt returns 0 for an unset key, so the first run saves the current quality setting,
	    // and a saved 0 is treated the same way.
	    if( PlayerPrefs.GetInt("aa") == 0)
        {
            PlayerPrefs.SetInt("aa", QualitySettings.antiAliasing);
        }

        QualitySettings.antiAliasing = PlayerPrefs.GetInt("aa");

        // Any level other than 2, 4 or 8 leaves the label text unchanged.
        if (QualitySettings.antiAliasing == 4)
        {
            PlayerPrefs.SetString("aastring", "中");
            this.GetComponent<Text>().text = PlayerPrefs.GetString("aastring");
        }
        else if (QualitySettings.antiAliasing == 8)
        {
            PlayerPrefs.SetString("aastring", "高");
            this.GetComponent<Text>().text = PlayerPrefs.GetString("aastring");
        }
        else if (QualitySettings.antiAliasing == 2)
        {
            PlayerPrefs.SetString("aastring", "低");
            this.GetComponent<Text>().text = PlayerPrefs.GetString("aastring");
        }
    }
	
	/// <summary>
	/// AA steps the level from 2 to 4 to 8 and back to 2, and at any other level it does nothing.
	/// </summary>
	public void AA()
    {
        if (QualitySettings.antiAliasing == 2)
        {
            QualitySettings.antiAliasing = 4;
            PlayerPrefs.SetInt("aa", 4);
            PlayerPrefs.SetString("aastring", "中");
            this.GetComponent<Text>().text = PlayerPrefs.GetString("aastring");
        }
        else if (QualitySettings.antiAliasing == 4)
        {
            QualitySettings.antiAliasing = 8;
            PlayerPrefs.SetInt("aa", 8);
            PlayerPrefs.SetString("aastring", "高");
            this.GetComponent<Text>().text = PlayerPrefs.GetString("aastring");
        }
        else if (QualitySettings.antiAliasing == 8)
        {
            QualitySettings.antiAliasing = 2;
            PlayerPrefs.SetInt("aa", 2);
            PlayerPrefs.SetString("aastring", "低");
            this.GetComponent<Text>().text = PlayerPrefs.GetString("aastring");
        }
    }
}
