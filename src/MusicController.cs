/*
 * Keeps background music on or off across sessions through the PlayerPrefs int "StateMusic", where
 * 0 plays at full volume and 1 mutes. It shows whichever of the on/off buttons offers the opposite
 * action. The static accessor music finds the component in the loaded scene the first time it is
 * used and caches it.
 */
using UnityEngine;

public class MusicController : MonoBehaviour
{
    public AudioSource backGoundMusic;
    public GameObject btMusicOn;
    public GameObject btMusicOff;
    public int stateMusic;
    static MusicController _musicCtr;
    public static MusicController music
    {
        get
        {
            if (_musicCtr == null)
            {
                _musicCtr = FindObjectOfType<MusicController>();
            }
            return _musicCtr;
        }
    }
    // Start is called before the first frame update
    void Start()
    {
        CheckMusic();
    }
    public void CheckMusic()
    {
        // With no saved key nothing changes, so the AudioSource and the buttons keep their scene
        // settings until OnMusic or OffMusic first writes the key.
        if (PlayerPrefs.HasKey("StateMusic"))
        {
            stateMusic = PlayerPrefs.GetInt("StateMusic");
            if (stateMusic == 0)
            {
                backGoundMusic.volume = 1;

                if (btMusicOn != null && btMusicOff != null)
                {
                    btMusicOn.SetActive(false);
                    btMusicOff.SetActive(true);
                }
            }
            else
            {
                backGoundMusic.volume = 0;
                if (btMusicOn != null && btMusicOff != null)
                {
                    btMusicOn.SetActive(true);
                    btMusicOff.SetActive(false);
                }
            }
           
        }
    }

    public void OnMusic()
    {
        backGoundMusic.volume = 1;
        stateMusic = 0;
        // The state is saved at once, so CheckMusic restores it at the next Start.
        PlayerPrefs.SetInt("StateMusic", stateMusic);
        PlayerPrefs.Save();


        // Unlike CheckMusic, this touches both buttons without a null check, so both are expected
        // to be assigned.
        btMusicOn.SetActive(false);
        btMusicOff.SetActive(true);
    }
    public void OffMusic()
    {
        backGoundMusic.volume = 0;
        stateMusic = 1;
        PlayerPrefs.SetInt("StateMusic", stateMusic);
        PlayerPrefs.Save();


        btMusicOn.SetActive(true);
        btMusicOff.SetActive(false);
    }
}
