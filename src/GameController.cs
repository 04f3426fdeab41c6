/*
 * Runs one in-game day of a drink-serving shop. Awake reads the saved day, gold, cup level and
 * gold multiplier from a JSON string in PlayerPrefs. Start flags boss days, fills the 60-second
 * shop timer, shows the unlocked cups and plays the day-goal panel. Each frame Update refreshes
 * counters, moves pending gold into the shown total, drains the timer unless the tutorial step
 * holds it, and opens the results panel with medals once time is up. Pause, recipe and exit
 * buttons switch Time.timeScale and load scenes after a fixed delay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameController : MonoBehaviour
{
	/// <summary>
	/// ContrlTutorial reads indices 0 to 2, so this list needs at least three entries.
	/// </summary>
	public List<GameObject> slotsBottle;
	public List<GameObject> listDrink;

	public GameObject blackPanel;
	[SerializeField] public GameObject pausePanel;
	[SerializeField] public GameObject goalPanel;
	[SerializeField] public Button btnPause;
	[SerializeField] public GameObject recipesPanel;
	[SerializeField] public Animator animPausePanel;
	[SerializeField] public Animator animGoalPanel;

	[SerializeField] public Text txtDayGoal;
	[SerializeField] public Text txtGoal;

	public GameObject loading;
	public Slider timeOpenShop;

	public GameObject badgedPanel;

	/// <summary>
	/// Day number from the save, or 1 when no save exists; days 10, 20, 30, 40 and 50 are boss
	/// days.
	/// </summary>
	public int currentDayMission1;

	/// <summary>
	/// Shown gold; IndexDay raises it by one per frame while plusGoldIngame is positive.
	/// </summary>
	public float totalGold;
	public float totalDiamond;
	public float plusGoldIngame;
	public Transform targetGold;

	[SerializeField] public GameObject medal1;
	[SerializeField] public GameObject medal2;
	[SerializeField] public GameObject medal3;

	[SerializeField] public Text txtTotalGold;
	[SerializeField] public Text txtTotalGuest;

	[HideInInspector] public int served;
	[SerializeField] public Text txtServed;

	[HideInInspector] public int missed;
	[SerializeField] public Text txtMissed;

	[HideInInspector] public int sold;
	public Text txtSold;

	[HideInInspector] public int wasted;
	[SerializeField] public Text txtWasted;

	[HideInInspector] public float earningGold;
	[SerializeField] public Text txtearningGold;

	[HideInInspector] public int earningTip;
	[SerializeField] public Text txtearningTip;

	/// <summary>
	/// Saved gold total; the results panel shows it plus the day's earnings times x2GoldIngame.
	/// </summary>
	[HideInInspector] public float currentGold;
	[SerializeField] public Text txtcurrentGold;

	/// <summary>
	/// Seconds to wait after the timer runs out before the results panel opens; Start sets it to 2.
	/// </summary>
	[SerializeField] public float timeDellay;

	/// <summary>
	/// Indexed by day minus one for non-boss days up to 19, so it needs at least 19 entries.
	/// </summary>
	[SerializeField] public List<int> listGuestDay;

	[HideInInspector] public bool checkMedal2;

	[SerializeField] public int levelCup;
	[SerializeField] public List<GameObject> listCup;
	[SerializeField] public List<GameObject> listIconCup;
	[SerializeField] public List<GameObject> cupTuto;

	public GameObject closeImg;

	public bool isCheckBoss;
	/// <summary>
	/// Multiplier on the day's gold and tips; it is 1 when no save exists.
	/// </summary>
	public int x2GoldIngame;
	public bool checkParticleTrashCan;

	public Text txtDayComplete;

	public enum StateGame
	{
		Begin,
		Pause,
		Finish
	}
	/// <summary>
	/// Static, so it is shared by every instance; the actual pausing comes from Time.timeScale, set
	/// in BeginState and PauseState.
	/// </summary>
	public static StateGame stateGame;

	static GameController _ctrl;
	/// <summary>
	/// Finds the scene's GameController on first use and caches it.
	/// </summary>
	public static GameController gameCtrl
	{
		get
		{
			if (_ctrl == null)
				_ctrl = FindObjectOfType<GameController>();
			return _ctrl;
		}
	}

	Data myData = new Data();

	void Awake()
	{
		// Runs before Start, so the day and cup level are loaded before Start and InitIngame read
		// them.
		LoadDataIngame();

	}

	void Start()
	{
		if (currentDayMission1 == 10 || currentDayMission1 == 20 || currentDayMission1 == 30 || currentDayMission1 == 40 || currentDayMission1 == 50)
		{
			isCheckBoss = true;
		}
		InitIngame();
		timeDellay = 2f;
		StartCoroutine(GoalPanel());

		TrackingForm.instance.TrackingSession("session_action", "GamePlay");

	}

	void Update()
	{
		IndexDay();
		ContrlTutorial();
	}

	/// <summary>
	/// Runs every frame and maps the current tutorial step to which bottle slots show and which
	/// cups accept clicks. Blocks run in order, so a later block can override an earlier one. For
	/// example, at step 38 the first block hides all three slots, then cupTuto[1] and cupTuto[0]
	/// both stop blocking raycasts.
	/// </summary>
	public void ContrlTutorial()
	{
		if (TutorialCtrl._tuto.tuto < 1 ||
			TutorialCtrl._tuto.tuto == 38 ||
			TutorialCtrl._tuto.tuto == 48 ||
			TutorialCtrl._tuto.tuto == 68)
		{
			if (slotsBottle[0].activeSelf && slotsBottle[1].activeSelf && slotsBottle[2].activeSelf)
			{
				slotsBottle[0].SetActive(false);
				slotsBottle[1].SetActive(false);
				slotsBottle[2].SetActive(false);
			}

		}

		// Steps in these ranges show only slot 0; the check on its state keeps SetActive from
		// running every frame.
		if ((TutorialCtrl._tuto.tuto >= 1 && TutorialCtrl._tuto.tuto < 4) ||
			(TutorialCtrl._tuto.tuto >= 16 && TutorialCtrl._tuto.tuto < 19) ||
			(TutorialCtrl._tuto.tuto >= 49 && TutorialCtrl._tuto.tuto < 52) ||
			(TutorialCtrl._tuto.tuto >= 59 && TutorialCtrl._tuto.tuto < 62))
		{
			if (!slotsBottle[0].activeSelf)
			{
				slotsBottle[1].SetActive(false);
				slotsBottle[2].SetActive(false);
				slotsBottle[0].SetActive(true);
				if (!cupTuto[0].GetComponent<CanvasGroup>().blocksRaycasts)
				{
					cupTuto[0].GetComponent<CanvasGroup>().blocksRaycasts = true;
				}
			}
		}

		if ((TutorialCtrl._tuto.tuto >= 9 && TutorialCtrl._tuto.tuto < 12) ||
			(TutorialCtrl._tuto.tuto >= 19 && TutorialCtrl._tuto.tuto < 22) ||
			(TutorialCtrl._tuto.tuto >= 39 && TutorialCtrl._tuto.tuto < 42) ||
			(TutorialCtrl._tuto.tuto >= 62 && TutorialCtrl._tuto.tuto < 65))
		{
			if (!slotsBottle[1].activeSelf)
			{
				slotsBottle[0].SetActive(false);
				slotsBottle[1].SetActive(true);
				slotsBottle[2].SetActive(false);
				if (!cupTuto[0].GetComponent<CanvasGroup>().blocksRaycasts)
				{
					cupTuto[0].GetComponent<CanvasGroup>().blocksRaycasts = true;
				}
			}
		}

		if ((TutorialCtrl._tuto.tuto >= 42 && TutorialCtrl._tuto.tuto < 45) ||
			(TutorialCtrl._tuto.tuto >= 52 && TutorialCtrl._tuto.tuto < 55) ||
			(TutorialCtrl._tuto.tuto >= 65 && TutorialCtrl._tuto.tuto < 68))
		{
			if (!slotsBottle[2].activeSelf)
			{
				slotsBottle[0].SetActive(false);
				slotsBottle[1].SetActive(false);
				slotsBottle[2].SetActive(true);
				if (!cupTuto[0].GetComponent<CanvasGroup>().blocksRaycasts)
				{
					cupTuto[0].GetComponent<CanvasGroup>().blocksRaycasts = true;
				}
			}
		}

		if ((TutorialCtrl._tuto.tuto >= 4 && TutorialCtrl._tuto.tuto < 9) ||
				(TutorialCtrl._tuto.tuto >= 14 && TutorialCtrl._tuto.tuto < 16) ||
				(TutorialCtrl._tuto.tuto >= 22 && TutorialCtrl._tuto.tuto < 25) ||
				(TutorialCtrl._tuto.tuto >= 45 && TutorialCtrl._tuto.tuto < 47) ||
				(TutorialCtrl._tuto.tuto >= 55 && TutorialCtrl._tuto.tuto < 59))
		{
			// Steps in these ranges hide every slot.
			if (slotsBottle[0].activeSelf || slotsBottle[1].activeSelf || slotsBottle[2].activeSelf)
			{
				slotsBottle[0].SetActive(false);
				slotsBottle[1].SetActive(false);
				slotsBottle[2].SetActive(false);
			}
		}

		// Steps 25, 47 and 70 show all three slots again.
		if (TutorialCtrl._tuto.tuto == 25 || TutorialCtrl._tuto.tuto == 47 || TutorialCtrl._tuto.tuto == 70)
		{
			if (!slotsBottle[0].activeSelf || !slotsBottle[1].activeSelf || !slotsBottle[2].activeSelf)
			{
				slotsBottle[0].SetActive(true);
				slotsBottle[1].SetActive(true);
				slotsBottle[2].SetActive(true);
				if (!cupTuto[0].GetComponent<CanvasGroup>().blocksRaycasts)
				{
					cupTuto[0].GetComponent<CanvasGroup>().blocksRaycasts = true;
				}
			}
		}

		// From 38 to 46 this runs every frame; from 48 to 70 it runs only while cupTuto[1] still
		// blocks raycasts.
		if ((TutorialCtrl._tuto.tuto >= 38 && TutorialCtrl._tuto.tuto < 47) ||
			(TutorialCtrl._tuto.tuto >= 48 && TutorialCtrl._tuto.tuto < 71 && cupTuto[1].GetComponent<CanvasGroup>().blocksRaycasts))
		{
			cupTuto[1].GetComponent<CanvasGroup>().blocksRaycasts = false;
		}

		if (TutorialCtrl._tuto.tuto == 0 ||
			TutorialCtrl._tuto.tuto == 7 ||
			TutorialCtrl._tuto.tuto == 8 ||
			TutorialCtrl._tuto.tuto == 14 ||
			TutorialCtrl._tuto.tuto == 15 ||
			TutorialCtrl._tuto.tuto == 38 ||
			TutorialCtrl._tuto.tuto == 48 ||
			TutorialCtrl._tuto.tuto == 57 ||
			TutorialCtrl._tuto.tuto == 58)
		{
			cupTuto[0].GetComponent<CanvasGroup>().blocksRaycasts = false;
		}

		// Step 1 turns cup 0 back on after step 0 turned it off.
		if (!cupTuto[0].GetComponent<CanvasGroup>().blocksRaycasts && TutorialCtrl._tuto.tuto == 1)
		{
			cupTuto[0].GetComponent<CanvasGroup>().blocksRaycasts = true;
		}

	}

	/// <summary>
	/// Shows the day goal for 1.5 s with the pause button disabled. Day 5 shows listGuestDay[4],
	/// day 20 shows the boss text, and day 25 shows 12 customers. A day of 0 or less matches no
	/// branch, so the goal text stays unchanged.
	/// </summary>
	IEnumerator GoalPanel()
	{
		btnPause.interactable = false;
		txtDayGoal.text = "Day " + currentDayMission1;

		if (currentDayMission1 > 0 && currentDayMission1 < 21 && currentDayMission1 !=10 && currentDayMission1 != 20 &&
			 currentDayMission1 != 30 && currentDayMission1 != 40 && currentDayMission1 != 50)
		{
			txtGoal.text = "Served " + listGuestDay[currentDayMission1 - 1] + "\nCustomers";
		}
		else if (currentDayMission1 ==10 || currentDayMission1 == 20 || currentDayMission1 == 30 ||
					currentDayMission1 == 40 || currentDayMission1 == 50)
		{
			txtGoal.text = "Serve the boss \ncustomer";
		}
		else if (currentDayMission1 >= 21)
		{
			txtGoal.text = "Served " + 12 + "\nCustomers";
		}

		animPausePanel.Play("OnPanelPause");
		blackPanel.SetActive(true);
		goalPanel.SetActive(true);
		yield return new WaitForSeconds(1.5f);

		animGoalPanel.Play("OffPanelPause");
		// The wait uses the length of the first clip in animPausePanel's controller, even though
		// animGoalPanel plays the closing animation.
		float timeAnim = animPausePanel.runtimeAnimatorController.animationClips[0].length;
		StartCoroutine(DellayOffPanelPause(timeAnim));

		yield return new WaitForSeconds(timeAnim);
		blackPanel.SetActive(false);
		goalPanel.SetActive(false);
		btnPause.interactable = true;

	}

	public void InitIngame()
	{
		// The slider doubles as a 60-second countdown that IndexDay drains by Time.deltaTime.
		timeOpenShop.maxValue = 60;
		timeOpenShop.value = timeOpenShop.maxValue;

		txtTotalGold.text = "" + totalGold;

		// Cups with index up to and including levelCup are shown. With levelCup 1, cups 0 and 1
		// show and the rest are hidden. listIconCup must be at least as long as listCup.
		for (int i = 0; i < listCup.Count; i++)
		{
			if (i <= levelCup)
			{
				listCup[i].SetActive(true);
				listIconCup[i].SetActive(true);
			}
			else
			{
				listCup[i].SetActive(false);
				listIconCup[i].SetActive(false);
			}
		}
	}

	public void IndexDay()
	{
		txtTotalGuest.text = "" + served;

		txtTotalGold.text = "" + totalGold;

		// The transfer is one unit per frame, so a pending 50 takes 50 frames. A pending 0.5 still
		// adds 1 and leaves -0.5, which stops the transfer.
		if (plusGoldIngame > 0)
		{
			totalGold = totalGold + 1;
			plusGoldIngame = plusGoldIngame - 1;
		}

		// The timer stays frozen on each listed tutorial step, so the day does not end while the
		// player follows an instruction.
		if (timeOpenShop.value > 0 && TutorialCtrl._tuto.tuto != 1 && TutorialCtrl._tuto.tuto != 4 &&
			TutorialCtrl._tuto.tuto != 7 && TutorialCtrl._tuto.tuto != 9 && TutorialCtrl._tuto.tuto != 12 &&
			TutorialCtrl._tuto.tuto != 14 && TutorialCtrl._tuto.tuto != 16 && TutorialCtrl._tuto.tuto != 19 &&
			TutorialCtrl._tuto.tuto != 22 && TutorialCtrl._tuto.tuto != 24 && TutorialCtrl._tuto.tuto != 29 &&
			TutorialCtrl._tuto.tuto != 31 && TutorialCtrl._tuto.tuto != 33
			&& TutorialCtrl._tuto.tuto != 34
			&& TutorialCtrl._tuto.tuto != 39
			&& TutorialCtrl._tuto.tuto != 42
			&& TutorialCtrl._tuto.tuto != 45
			&& TutorialCtrl._tuto.tuto != 49
			&& TutorialCtrl._tuto.tuto != 52
			&& TutorialCtrl._tuto.tuto != 55
			&& TutorialCtrl._tuto.tuto != 57
			&& TutorialCtrl._tuto.tuto != 59
			&& TutorialCtrl._tuto.tuto != 62
			&& TutorialCtrl._tuto.tuto != 65
			&& TutorialCtrl._tuto.tuto != 68
			&& TutorialCtrl._tuto.tuto != 70)
		{
			timeOpenShop.value -= Time.deltaTime;
		}

		if (timeOpenShop.value <= 0)
		{
			if (!closeImg.activeSelf)
			{
				closeImg.SetActive(true);
			}

			// Once badgedPanel is active this check fails, so the results are filled and InssMedal
			// starts only once. The countdown also waits until checkGuestScreen is zero or less.
			if (!badgedPanel.activeSelf && AllGuest.guest.checkGuestScreen <= 0)
			{
				if (timeDellay > 0)
				{
					timeDellay -= Time.deltaTime;
				}
				else if (timeDellay <= 0)
				{
					blackPanel.SetActive(true);
					badgedPanel.SetActive(true);
					txtDayComplete.text = "Day " + currentDayMission1 + " Completed!";
					txtServed.text = "" + served;
					txtMissed.text = "" + missed;
					txtSold.text = "" + sold;
					txtWasted.text = "" + wasted;
					txtearningGold.text = "" + earningGold;
					txtearningTip.text = "" + earningTip;
					// With currentGold 100, earningGold 30, earningTip 5 and x2GoldIngame 2, this
					// shows 100 + 35 × 2 = 170.
					txtcurrentGold.text = "" + (Mathf.Round(currentGold + (earningGold + earningTip) * x2GoldIngame));
					GoadStarluckVillage();
					StartCoroutine(InssMedal());
				}
			}
		}
	}

	/// <summary>
	/// Shows the three medals 0.2 s apart. Medal 1 needs the day's guest target; a boss day always
	/// gets it. Medal 2 needs no misses. Medal 3 needs at least one sale and no waste.
	/// </summary>
	private IEnumerator InssMedal()
	{
		yield return new WaitForSeconds(0.2f);
		// The target is the one the goal panel shows: listGuestDay by day - 1 up to day 20, then 12.
		if (currentDayMission1 % 10 == 0 || served >= (currentDayMission1 < 21 ? listGuestDay[currentDayMission1 - 1] : 12))
		{
			medal1.SetActive(true);
			// Hides the medal's empty background image once the medal shows.
			medal1.transform.parent.GetComponent<Image>().enabled = false;
		}
		yield return new WaitForSeconds(0.2f);
		// When checkMedal2 is true, medal 2 is withheld even with zero misses.
		if (missed <= 0 && !checkMedal2)
		{
			medal2.SetActive(true);
			medal2.transform.parent.GetComponent<Image>().enabled = false;
		}
		yield return new WaitForSeconds(0.2f);
		if (wasted <= 0 && sold > 0)
		{
			medal3.SetActive(true);
			medal3.transform.parent.GetComponent<Image>().enabled = false;
		}
	}

	/// <summary>
	/// Without the save key, only the multiplier and the day are set; gold, diamonds and levelCup
	/// keep their inspector values.
	/// </summary>
	public void LoadDataIngame()
	{
		if (PlayerPrefs.HasKey(SaveData.dataSave.keyJson))
		{
			SaveData.dataSave.jsonData = PlayerPrefs.GetString(SaveData.dataSave.keyJson);
			myData = JsonUtility.FromJson<Data>(SaveData.dataSave.jsonData);

			currentDayMission1 = myData.dayMission1;

			currentGold = myData.totalGold;
			totalDiamond = myData.totalDiamond;

			levelCup = myData.levelMixingCup;

			x2GoldIngame = myData.x2GoldIngame;
		}
		else
		{
			x2GoldIngame = 1;
			currentDayMission1 = 1;
		}
	}

	/// <summary>
	/// Re-reads the save first, so values just written by SaveData.SaveInGame are kept, then adds
	/// the day's takings. Earnings of 30 + 5 with a multiplier of 2 add 70 to both totalGold and
	/// allTotalGold.
	/// </summary>
	public void SaveAllGuestandGold()
	{
		if (PlayerPrefs.HasKey(SaveData.dataSave.keyJson))
		{
			SaveData.dataSave.jsonData = PlayerPrefs.GetString(SaveData.dataSave.keyJson);
			myData = JsonUtility.FromJson<Data>(SaveData.dataSave.jsonData);
		}

		myData.totalGold += (earningGold + earningTip) * x2GoldIngame;

		myData.allTotalGold += (earningGold + earningTip) * x2GoldIngame;

		myData.allTotalGuest += served;

		SaveData.dataSave.jsonData = JsonUtility.ToJson(myData);
		PlayerPrefs.SetString(SaveData.dataSave.keyJson, SaveData.dataSave.jsonData);

	}

	#region "Button Pause Panel"

	//===     !!! Button On Level !!!        ==
	public void GoadStarluckVillage()
	{
		txtDayComplete.text = "Day " + currentDayMission1 + " Completed!";
	}

	/// <summary>
	/// Time.timeScale drops to 0 only after the length of clip 1, so the opening animation plays
	/// before the game freezes.
	/// </summary>
	public void BtnOnPause()
	{
		MusicController.music.backGoundMusic.volume = 0.0f;
		SoundManager.sound.PlayClickButton();
		stateGame = StateGame.Pause;
		animPausePanel.Play("OnPanelPause");
		TrackingForm.instance.TrackingSession("session_action", "Pause");

		blackPanel.SetActive(true);
		pausePanel.SetActive(true);
		float time = animPausePanel.runtimeAnimatorController.animationClips[1].length;
		StartCoroutine(DellayTimeScale(time));

	}

	/// <summary>
	/// Time resumes at once; the panels are hidden after the closing clip's length.
	/// </summary>
	public void BtnResume()
	{
		if (MusicController.music.stateMusic == 0)
		{
			MusicController.music.backGoundMusic.volume = 1.0f;
		}
		SoundManager.sound.PlayClickExit();
		stateGame = StateGame.Begin;

		BeginState();

		animPausePanel.Play("OffPanelPause");
		float time = animPausePanel.runtimeAnimatorController.animationClips[1].length;
		StartCoroutine(DellayOffPanelPause(time));
	}

	/// <summary>
	/// Briefly resumes and then pauses again, so the net result is timeScale 0 with the recipes
	/// panel shown over the still-active blackPanel.
	/// </summary>
	public void BtnOnRecipesPanel()
	{
		SoundManager.sound.PlayClickButton();
		stateGame = StateGame.Begin;

		BeginState();
		TrackingForm.instance.TrackingSession("session_action", "Recipes");

		pausePanel.SetActive(false);
		recipesPanel.SetActive(true);

		stateGame = StateGame.Pause;
		PauseState();
	}

	public void BtnOffRecipesPanel()
	{
		if (MusicController.music.stateMusic == 0)
		{
			MusicController.music.backGoundMusic.volume = 1.0f;
		}
		SoundManager.sound.PlayClickExit();
		stateGame = StateGame.Begin;

		BeginState();
		recipesPanel.SetActive(false);
		blackPanel.SetActive(false);
	}

	//===     !!! Button In Level !!!        ==

	public void BtnBackToMap()
	{
		// The day is advanced, up to a cap of 50, before saving, so the next session starts on the
		// following day. Reaching day 9 or 11 moves the tutorial to step 38 or 48.
		MusicController.music.backGoundMusic.volume = 0.0f;

		if (currentDayMission1 < 50)
		{
			currentDayMission1++;
		}

		if (currentDayMission1 == 9)
		{
			TutorialCtrl._tuto.tuto = 38;
		}

		if (currentDayMission1 == 11)
		{
			TutorialCtrl._tuto.tuto = 48;
		}

		loading.SetActive(true);

		// SaveInGame runs before SaveAllGuestandGold, which re-reads the stored JSON and adds the
		// day's gold and guests on top.
		SaveData.dataSave.SaveInGame();
		SaveAllGuestandGold();
		TutorialCtrl._tuto.SaveAllTutorial();
		StartCoroutine(DelayExitInGame("Mainmenu"));
	}

	public void BtnRestart()
	{
		stateGame = StateGame.Begin;
		BeginState();
		loading.SetActive(true);
		blackPanel.SetActive(false);
		pausePanel.SetActive(false);
		StartCoroutine(DelayExitInGame("GamePlay"));
	}

	public void BtnExit()
	{
		SoundManager.sound.PlayClickExit();

		stateGame = StateGame.Begin;
		BeginState();

		loading.SetActive(true);
		StartCoroutine(DelayExitInGame("Mainmenu"));
	}

	/// <summary>
	/// Loads the scene in the background but holds activation for 3.5 s while the loading screen
	/// shows. WaitForSeconds counts scaled time, so it only finishes while Time.timeScale is above
	/// zero; BtnRestart and BtnExit set it to 1 first.
	/// </summary>
	IEnumerator DelayExitInGame(string secene)
	{
		AsyncOperation aop = Application.LoadLevelAsync(secene);
		aop.allowSceneActivation = false;
		yield return new WaitForSeconds(3.5f);
		aop.allowSceneActivation = true;
	}

	IEnumerator DellayOffPanelPause(float timer)
	{
		yield return new WaitForSeconds(timer);
		pausePanel.SetActive(false);
		blackPanel.SetActive(false);
	}

	/// <summary>
	/// WaitForSeconds still runs at normal speed here because Time.timeScale only becomes 0
	/// afterwards.
	/// </summary>
	IEnumerator DellayTimeScale(float timer)
	{
		yield return new WaitForSeconds(timer);
		PauseState();
	}

	public void BeginState()
	{
		Time.timeScale = 1f;
	}

	public void PauseState()
	{
		Time.timeScale = 0f;
	}

	/// <summary>
	/// Sets the same time scale as BeginState.
	/// </summary>
	public void FinishState()
	{
		Time.timeScale = 1f;
	}
	#endregion
}
