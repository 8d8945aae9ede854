/*
 * Keeps a music toggle button's sprite and the saved "Music" setting in step, and tells the menu's
 * background music to follow. On the first run it writes "On" once, guarded by a separate flag;
 * each toggle flips the setting and re-syncs through CheckMusic.
 */
using UnityEngine;
using UnityEngine.UI;

public class MusicOnOff : MonoBehaviour {
    public Sprite onTexture;
    public Sprite OffTexture;


	
    void Awake()
    {
       FirstTimeMusicOn();
        CheckMusic();
    }

    void FirstTimeMusicOn()
    {
        if (PlayerPrefs.GetInt("OneTimeMusicCheck") == 0)
        {
            Debug.Log("MusicOn");
            PlayerPrefs.SetString("Music", "On");
            PlayerPrefs.SetInt("OneTimeMusicCheck", 1);
        }
    }

    void CheckMusic()
    {

        // Any value other than "On", including empty, shows the off sprite.
        if (PlayerPrefs.GetString("Music") != "On")
            transform.GetComponent<Image>().sprite = OffTexture;
        else
            transform.GetComponent<Image>().sprite = onTexture;
        
        if(MenuMonster.instance)
            MenuMonster.instance.CheckBgMusic();
    }

    public void SwitchMusic()
    {
        if (PlayerPrefs.GetString("Music") != "On")
        {

            transform.GetComponent<Image>().sprite = onTexture;
            Debug.Log("On");
            PlayerPrefs.SetString("Music", "On");
        }
        else
        {
            transform.GetComponent<Image>().sprite = OffTexture;
            PlayerPrefs.SetString("Music", "Off");
            Debug.Log("Off");

        }
        CheckMusic();
    }
}
