/*
 * Switches sound effects on or off and remembers the choice in the PlayerPrefs int "StateSound",
 * with 0 for on and 1 for off. Effects play as one-shots through the au source. The AudioSources
 * on this object's children always get the opposite volume of au. The on/off buttons are swapped
 * so the visible one offers the other state.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    public GameObject btSoundOn;
    public GameObject btSoundOff;
    public int stateSound;

    public AudioSource au;

    public AudioClip soundButton;
    public AudioClip offPanel;
    public AudioClip soundWater;
    public AudioClip soundCook;

    static SoundManager _soundManager;
    public static SoundManager sound
    {
        get
        {
            if (_soundManager == null)
            {
                _soundManager = FindObjectOfType<SoundManager>();
            }
            return _soundManager;
        }
    }
    // Start is called before the first frame update
    void Start()
    {
        CheckSound();
    }
    public void CheckSound()
    {
        // Without a saved key nothing changes, so volumes and buttons stay as the scene set them.
        if(PlayerPrefs.HasKey("StateSound"))
        {
            stateSound = PlayerPrefs.GetInt("StateSound");
            if (stateSound == 0)
            {
                // Every child is expected to carry an AudioSource; a child without one makes
                // GetComponent return null and this line throw.
                for (int i = 0; i < transform.GetChildCount(); i++)
                {
                    gameObject.transform.GetChild(i).GetComponent<AudioSource>().volume = 0;
                }
                au.volume = 1;
                if (btSoundOn != null && btSoundOff != null)
                {
                    btSoundOn.SetActive(false);
                    btSoundOff.SetActive(true);
                }
            }
            else
            {
                for (int i = 0; i < transform.GetChildCount(); i++)
                {
                    gameObject.transform.GetChild(i).GetComponent<AudioSource>().volume = 1;


                }
                au.volume = 0;
                if (btSoundOn != null && btSoundOff != null)
                {
                    btSoundOn.SetActive(true);
                    btSoundOff.SetActive(false);
                }
            }
           
        }
    }

    public void PlayClickButton()
    {
        au.PlayOneShot(soundButton);
    }
    public void PlayClickExit()
    {
        au.PlayOneShot(offPanel);
    }

    public void PlayWater()
    {
        au.PlayOneShot(soundWater);
    }
    public void PlayCook()
    {
        au.PlayOneShot(soundCook);
    }


    public void OnSound()
    {
        // The click is played through au before its volume is set.
        PlayClickButton();

        au.volume = 1;
        stateSound = 0;
        // The state is saved at once, so CheckSound restores it at the next Start.
        PlayerPrefs.SetInt("StateSound", stateSound);
        PlayerPrefs.Save();



        for (int i = 0; i < transform.GetChildCount(); i++)
        {
            gameObject.transform.GetChild(i).GetComponent<AudioSource>().volume = 0;
        }
        btSoundOn.SetActive(false);
        btSoundOff.SetActive(true);
    }
    public void OffSound()
    {
        PlayClickButton();
        au.volume = 0;
        stateSound = 1;
        PlayerPrefs.SetInt("StateSound", stateSound);
        PlayerPrefs.Save();



        // The children get volume 1 while au is muted, the reverse of OnSound.
        for (int i = 0; i < transform.GetChildCount(); i++)
        {
            gameObject.transform.GetChild(i).GetComponent<AudioSource>().volume = 1;
        }
        btSoundOn.SetActive(true);
        btSoundOff.SetActive(false);
    }

}
