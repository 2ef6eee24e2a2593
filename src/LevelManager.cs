/*
 * Runs a single mission scene. Start reads the mission name from
 * MadLevelManager.MadLevel.arguments, hides every pooled animal, fox, camera and start image and
 * the first five canvases, then turns back on the subset that mission uses and sets how many
 * targets must be cleared. Other scripts feed it through UpdateTarget, Updatehealth and UpdateScr.
 * Update checks health and targets every frame, turns them into levelDecsion, and plays the win or
 * fail sequence once. The win sequence saves the running total to PlayerPrefs "TotalScore" and
 * marks the level completed in the MadLevel profile.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class LevelManager : MonoBehaviour
{
	/// <summary>
	/// Set once the fail sequence starts, so Update runs that sequence only a single time.
	/// </summary>
	private bool levelfailed;

	public bool isBusy;

	public Text Screentext;

	public Text targettext;

	public GameObject[] arowLoc;

	public int PlayerStartHealth = 100;

	public int PlayerMaxHealth = 100;

	public static int score = 0;

	/// <summary>
	/// Static, so it is shared by all instances and survives scene loads; PlayerController.Die
	/// decrements it.
	/// </summary>
	public static int lives = 3;

	/// <summary>
	/// Set by MarkLevelCompleted. It keeps Update from replaying the win sequence while
	/// levelDecsion stays 1.
	/// </summary>
	private bool completed;

	public Scrollbar bar;

	private float timeConsumed;

	public float slowtimeallowed;

	public int scorePoints;

	public int prevScore;

	public int levelScore;

	/// <summary>
	/// Static copies read by PlayerController, whose DieAndAgain resets playerH to playerMH after a
	/// death.
	/// </summary>
	public static int playerH;

	public static int playerMH;

	public GameObject OurPlayer;

	public int targets;

	public int targets1;

	public int targets2;

	public int targets3;

	public int totaltargets;

	public GameObject target;

	public GameObject[] StartImages;

	public int PlayerHealth;

	public GameObject blodParticles;

	public GameObject BloodParticle;

	public Camera Cam1;

	public Camera Cam2;

	public GameObject[] Cam3;

	[HideInInspector]
	public bool bear;

	[HideInInspector]
	public bool deer;

	[HideInInspector]
	public bool rabbit;

	[HideInInspector]
	public bool cow;

	[HideInInspector]
	public bool fox;

	[HideInInspector]
	public bool zebra;

	[HideInInspector]
	public bool crocodile;

	[HideInInspector]
	public bool cheetah;

	[HideInInspector]
	public bool wolf;

	[HideInInspector]
	public bool stag;

	[HideInInspector]
	public bool rhino;

	[HideInInspector]
	public bool goat;

	[HideInInspector]
	public bool tiger;

	[HideInInspector]
	public bool gorilla;

	[HideInInspector]
	public bool childfox;

	[HideInInspector]
	public bool mate;

	private bool soundPlayed;

	private int pausescore;

	private int congscore;

	private int failscore;

	private int s2;

	private int s3;

	private int animalIndex;

	private int s4;

	public AudioClip soundwin;

	public AudioClip soundfail;

	public Canvas[] Canvases;

	public GameObject[] WildAnimal;

	private PlayerController playercon;

	public GameObject backgroundeffect;

	public GameObject cfpp;

	public GameObject gameplayobj;

	private bool m2var;

	/// <summary>
	/// -1 while playing, 1 once targets reach zero or below, 0 once health does; Update acts on the
	/// value.
	/// </summary>
	public int levelDecsion;

	public string curMissions;

	public GameObject questSystem;

	public GameObject[] foxobj;

	private new AudioSource audio;

	/// <summary>
	/// Counts down the remaining targets, and Update treats zero or below as a win: with targets 2,
	/// two calls with 1 end the mission.
	/// </summary>
	public void UpdateTarget(int count)
	{
		targets -= count;
	}

	/// <summary>
	/// The win check reads only targets, so the counters raised by these three methods never end a
	/// mission.
	/// </summary>
	public void UpdateTarget1(int count)
	{
		targets1 += count;
	}

	public void UpdateTarget2(int count)
	{
		targets2 += count;
	}

	public void UpdateTarget3(int count)
	{
		targets3 += count;
	}

	public void Updatehealth(int damage)
	{
		PlayerHealth -= damage;
		// The bar always scales against 100 health points, whatever PlayerMaxHealth is: 100 minus
		// 25 damage gives size 0.75.
		bar.size = PlayerHealth / 100f;
	}

	public void Updatehealths(float amount)
	{
	}

	/// <summary>
	/// Heals by amount and mirrors the result into the static playerH as well as the bar.
	/// </summary>
	public void Updatehealthrs(int amount)
	{
		PlayerHealth += amount;
		playerH = PlayerHealth;
		bar.size = PlayerHealth / 100f;
	}

	private void Start()
	{
		// Writes the Inspector target count to the label before any mission branch changes it;
		// Update refreshes the label each frame.
		settargets();
		gameplayobj.SetActive(true);
		levelfailed = false;
		Screen.orientation = ScreenOrientation.LandscapeLeft;
		// timeScale is global and survives scene loads, so a frozen win or fail screen would
		// otherwise carry over into this scene.
		Time.timeScale = 1f;
		levelDecsion = -1;
		// Defaults the saved mission key to M1 on first run; the mission actually built below
		// comes from MadLevel.arguments, not from this value.
		curMissions = PlayerPrefs.GetString("Missionrs");
		if (string.IsNullOrEmpty(curMissions))
		{
			PlayerPrefs.SetString("Missionrs", "M1");
			curMissions = PlayerPrefs.GetString("Missionrs");
		}
		questSystem.SetActive(true);
		cfpp.SetActive(true);
		// All animal flags start true; of these, only childfox is cleared in this class.
		bear = true;
		deer = true;
		rabbit = true;
		cow = true;
		zebra = true;
		fox = true;
		crocodile = true;
		cheetah = true;
		wolf = true;
		rhino = true;
		tiger = true;
		gorilla = true;
		stag = true;
		goat = true;
		childfox = true;
		Cam1.enabled = false;
		Cam2.enabled = false;
		playercon = UnityEngine.Object.FindObjectOfType(typeof(PlayerController)) as PlayerController;
		bar.size = PlayerHealth;
		SetHealth();
		pausescore = 0;
		congscore = 0;
		failscore = 0;
		// playerH is overwritten further down with PlayerStartHealth, so that is the value it ends
		// with.
		playerH = PlayerHealth;
		// Captured before the mission branches assign targets, so it holds the Inspector value.
		totaltargets = targets;
		// prevScore has not been loaded from PlayerPrefs yet at this point; the Setscore call in
		// Update shows the loaded total from the next frame on.
		scorePoints = prevScore;
		Setscore();
		playerH = PlayerStartHealth;
		playerMH = PlayerMaxHealth;
		// The running score continues from the saved total, so UpdateScr and MarkLevelCompleted
		// carry it across levels.
		prevScore = PlayerPrefs.GetInt("TotalScore");
		// These loops use fixed counts, so WildAnimal needs at least 28 entries, Canvases 5 here
		// (and 9 for Mate and Children), foxobj 8, Cam3 6 and StartImages 12, or Start stops with
		// an IndexOutOfRangeException.
		for (animalIndex = 0; animalIndex < 28; animalIndex++)
		{
			WildAnimal[animalIndex].SetActive(value: false);
		}
		for (int i = 0; i < 5; i++)
		{
			Canvases[i].enabled = false;
		}
		for (int j = 0; j < 8; j++)
		{
			foxobj[j].SetActive(value: false);
		}
		for (int k = 0; k < 6; k++)
		{
			Cam3[k].SetActive(value: false);
		}
		for (int l = 0; l < 12; l++)
		{
			StartImages[l].SetActive(value: false);
		}
		// Canvases[3] is the only one of the first five canvases left on for every mission.
		Canvases[3].enabled = true;
		// At most one branch can match a given argument. If none does, targets keeps its Inspector
		// value, and a value of zero or less is read as a win on the first Update.
		if (MadLevelManager.MadLevel.arguments == "M1")
		{
			WildAnimal[26].SetActive(value: true);
			WildAnimal[27].SetActive(value: true);
			Canvases[4].enabled = true;
			StartImages[0].SetActive(value: true);
			Cam3[0].SetActive(value: true);
			targets = 1;
		}
		// From M2 on, each mission moves the player to its own arowLoc spawn, from index 0 for M2
		// up to index 10 for M12, so arowLoc needs 11 entries.
		if (MadLevelManager.MadLevel.arguments == "M2")
		{
			OurPlayer.transform.position = arowLoc[0].transform.position;
			WildAnimal[26].SetActive(value: true);
			WildAnimal[27].SetActive(value: true);
			WildAnimal[5].SetActive(value: true);
			WildAnimal[21].SetActive(value: true);
			Canvases[4].enabled = true;
			StartImages[1].SetActive(value: true);
			Cam3[1].SetActive(value: true);
			foxobj[0].SetActive(value: true);
			targets = 2;
		}
		if (MadLevelManager.MadLevel.arguments == "M3")
		{
			OurPlayer.transform.position = arowLoc[1].transform.position;
			Canvases[4].enabled = true;
			StartImages[2].SetActive(value: true);
			Cam3[2].SetActive(value: true);
			targets = 1;
		}
		if (MadLevelManager.MadLevel.arguments == "M4")
		{
			OurPlayer.transform.position = arowLoc[2].transform.position;
			Canvases[4].enabled = true;
			StartImages[3].SetActive(value: true);
			Cam3[3].SetActive(value: true);
			for (int i = 0; i < 8; i++)
			{
				foxobj[i].SetActive(value: true);
			}
			targets = 1;
		}
		// M5 to M7 and M10 to M12 enable nearly the whole WildAnimal pool. They run the startM1
		// intro instead of a Cam3 view and set higher target counts.
		if (MadLevelManager.MadLevel.arguments == "M5")
		{
			OurPlayer.transform.position = arowLoc[3].transform.position;
			StartImages[4].SetActive(value: true);
			StartCoroutine(startM1());
			// Reuses the animalIndex field as loop counter; enabling all 28 then turning index 10 back
			// off leaves 27 active.
			for (animalIndex = 0; animalIndex < 28; animalIndex++)
			{
				WildAnimal[animalIndex].SetActive(value: true);
			}
			WildAnimal[10].SetActive(value: false);
			targets = 4;
		}
		if (MadLevelManager.MadLevel.arguments == "M6")
		{
			OurPlayer.transform.position = arowLoc[4].transform.position;
			StartImages[5].SetActive(value: true);
			StartCoroutine(startM1());
			for (animalIndex = 0; animalIndex < 28; animalIndex++)
			{
				WildAnimal[animalIndex].SetActive(value: true);
			}
			WildAnimal[10].SetActive(value: false);
			foxobj[0].SetActive(value: true);
			targets = 5;
		}
		if (MadLevelManager.MadLevel.arguments == "M7")
		{
			OurPlayer.transform.position = arowLoc[5].transform.position;
			StartImages[6].SetActive(value: true);
			StartCoroutine(startM1());
			for (animalIndex = 0; animalIndex < 28; animalIndex++)
			{
				WildAnimal[animalIndex].SetActive(value: true);
			}
			for (int i = 0; i < 8; i++)
			{
				foxobj[i].SetActive(value: true);
			}
			WildAnimal[10].SetActive(value: false);
			// Enabling all foxes and then turning foxobj[0] back off leaves 7 of the 8 active.
			foxobj[0].SetActive(value: false);
			targets = 6;
		}
		if (MadLevelManager.MadLevel.arguments == "M8")
		{
			OurPlayer.transform.position = arowLoc[6].transform.position;
			WildAnimal[10].SetActive(value: false);
			WildAnimal[6].SetActive(value: true);
			WildAnimal[3].SetActive(value: true);
			WildAnimal[23].SetActive(value: true);
			WildAnimal[25].SetActive(value: true);
			Canvases[4].enabled = true;
			StartImages[7].SetActive(value: true);
			Cam3[4].SetActive(value: true);
			foxobj[0].SetActive(value: true);
			targets = 2;
		}
		if (MadLevelManager.MadLevel.arguments == "M9")
		{
			OurPlayer.transform.position = arowLoc[7].transform.position;
			Canvases[4].enabled = true;
			StartImages[8].SetActive(value: true);
			targets = 1;
			WildAnimal[8].SetActive(value: true);
			WildAnimal[14].SetActive(value: true);
			foxobj[1].SetActive(value: true);
			Cam3[5].SetActive(value: true);
		}
		if (MadLevelManager.MadLevel.arguments == "M10")
		{
			OurPlayer.transform.position = arowLoc[8].transform.position;
			StartImages[9].SetActive(value: true);
			StartCoroutine(startM1());
			// M10 to M12 leave all 28 animals active, including index 10.
			for (animalIndex = 0; animalIndex < 28; animalIndex++)
			{
				WildAnimal[animalIndex].SetActive(value: true);
			}
			for (int i = 0; i < 8; i++)
			{
				foxobj[i].SetActive(value: true);
			}
			targets = 4;
		}
		if (MadLevelManager.MadLevel.arguments == "M11")
		{
			OurPlayer.transform.position = arowLoc[9].transform.position;
			StartImages[10].SetActive(value: true);
			StartCoroutine(startM1());
			for (animalIndex = 0; animalIndex < 28; animalIndex++)
			{
				WildAnimal[animalIndex].SetActive(value: true);
			}
			for (int i = 0; i < 8; i++)
			{
				foxobj[i].SetActive(value: true);
			}
			targets = 5;
		}
		if (MadLevelManager.MadLevel.arguments == "M12")
		{
			OurPlayer.transform.position = arowLoc[10].transform.position;
			StartImages[11].SetActive(value: true);
			StartCoroutine(startM1());
			for (animalIndex = 0; animalIndex < 28; animalIndex++)
			{
				WildAnimal[animalIndex].SetActive(value: true);
			}
			for (int i = 0; i < 8; i++)
			{
				foxobj[i].SetActive(value: true);
			}
			targets = 6;
		}
		// Group 2 Level Select turns on Cam1 right away and sets 50 targets.
		if (MadLevelManager.MadLevel.arguments == "Group 2 Level Select")
		{
			StartCoroutine(startM2());
			Cam1.enabled = true;
			targets = 50;
		}
	}

	public void Setscore()
	{
		// Shows prevScore, which UpdateScr keeps equal to scorePoints.
		Screentext.text = prevScore.ToString();
	}

	public void SetHealth()
	{
		bar.size = PlayerHealth / 100f;
	}

	/// <summary>
	/// Saves scorePoints, the cumulative total, not only what was gained in this level.
	/// </summary>
	private void MarkLevelCompleted()
	{
		MadLevelManager.MadLevelProfile.SetCompleted(MadLevelManager.MadLevel.currentLevelName, value: true);
		PlayerPrefs.SetInt("TotalScore", scorePoints);
		completed = true;
	}

	/// <summary>
	/// Adds to every counter: a saved total of 200 plus scr 50 makes both prevScore and scorePoints
	/// 250.
	/// </summary>
	public void UpdateScr(int scr)
	{
		pausescore += scr;
		congscore += scr;
		failscore += scr;
		prevScore += scr;
		scorePoints = prevScore;
	}

	/// <summary>
	/// Win ending: the orbit camera Cam2 runs for 3 seconds, then the Canvases[1] screen appears
	/// and time freezes. The wait uses scaled time, so it only finishes because timeScale is still
	/// 1 while it runs.
	/// </summary>
	private IEnumerator WaitThreeSeconds()
	{
		Cam1.enabled = false;
		Cam2.enabled = true;
		yield return new WaitForSeconds(3f);
		Canvases[1].enabled = true;
		Time.timeScale = 0f;
	}

	/// <summary>
	/// Fail ending, with the same steps but a 2-second wait and the Canvases[0] screen.
	/// </summary>
	private IEnumerator WaitTwoSeconds()
	{
		Cam1.enabled = false;
		Cam2.enabled = true;
		yield return new WaitForSeconds(2f);
		Canvases[0].enabled = true;
		Time.timeScale = 0f;
	}

	private void Play_WIN()
	{
		// Stopping first leaves isPlaying false, so the win clip replaces any sound that is
		// playing.
		GetComponent<AudioSource>().Stop();
		if (!GetComponent<AudioSource>().isPlaying)
		{
			GetComponent<AudioSource>().clip = soundwin;
			GetComponent<AudioSource>().volume = 1f;
			GetComponent<AudioSource>().Play();
			// Started by its name as a string, so a rename of waitSeconds has to be matched in
			// this call.
			StartCoroutine("waitSeconds");
		}
	}

	private void Play_FAil()
	{
		GetComponent<AudioSource>().Stop();
		if (!GetComponent<AudioSource>().isPlaying)
		{
			GetComponent<AudioSource>().clip = soundfail;
			GetComponent<AudioSource>().volume = 1f;
			GetComponent<AudioSource>().Play();
			StartCoroutine("waitSeconds");
		}
	}

	public void settargets()
	{
		targettext.text = targets.ToString();
	}

	private IEnumerator waitSeconds()
	{
		// soundPlayed stays true for two seconds after a win or fail clip starts.
		soundPlayed = true;
		yield return new WaitForSeconds(2f);
		soundPlayed = false;
	}

	/// <summary>
	/// Intro for the large missions. timeScale is set to 1 before the wait so the 3 seconds can
	/// pass, then the view moves from Cam2 to Cam1.
	/// </summary>
	private IEnumerator startM1()
	{
		Time.timeScale = 1f;
		Canvases[4].enabled = true;
		yield return new WaitForSeconds(3f);
		Cam2.enabled = false;
		Cam1.enabled = true;
	}

	/// <summary>
	/// Shows Canvases[7] for 5 seconds; Update starts this each time mate is set.
	/// </summary>
	private IEnumerator Mate()
	{
		Canvases[7].enabled = true;
		yield return new WaitForSeconds(5f);
		Canvases[7].enabled = false;
	}

	/// <summary>
	/// Shows Canvases[8] for 5 seconds after a layer-21 pickup.
	/// </summary>
	private IEnumerator Children()
	{
		Canvases[8].enabled = true;
		yield return new WaitForSeconds(5f);
		Canvases[8].enabled = false;
	}

	/// <summary>
	/// Group 2 intro; after its 3-second wait it also hides Canvases[7] and sets timeScale back to
	/// 1.
	/// </summary>
	private IEnumerator startM2()
	{
		Canvases[4].enabled = true;
		yield return new WaitForSeconds(3f);
		Cam2.enabled = false;
		Cam1.enabled = true;
		Canvases[7].enabled = false;
		Time.timeScale = 1f;
	}

	private void Update()
	{
		// Keeps the target label in step with changes made by other scripts.
		settargets();
		if (Cam2.enabled)
		{
			// LookAt followed by RotateAround circles Cam2 around the player at 5 degrees per
			// second about the world up axis.
			Cam2.transform.LookAt(OurPlayer.transform.position);
			Cam2.transform.RotateAround(OurPlayer.transform.position, Vector3.up, Time.deltaTime * 5f);
		}
		if (mate)
		{
			StartCoroutine(Mate());
			// Cleared at once, so each time mate is set it starts exactly one Mate coroutine.
			mate = false;
		}
		// The decision checks run before this frame's health and target checks, so a decision set
		// below takes effect on the next frame.
		if (levelDecsion == 1 && !completed)
		{
			Play_WIN();
			MarkLevelCompleted();
			StartCoroutine(WaitThreeSeconds());
		}
		if (levelDecsion == 0 && !levelfailed)
		{
			Play_FAil();
			StartCoroutine(WaitTwoSeconds());
			levelfailed = true;
		}
		SetHealth();
		Setscore();
		// Runs every frame while health is zero or below; Die ignores repeat calls while the
		// player is dead.
		if (PlayerHealth <= 0)
		{
			GameObject.FindGameObjectWithTag("Player").SendMessage("Die");
			levelDecsion = 0;
		}
		// Checked last, so when health and targets both reach zero in one frame, levelDecsion ends
		// as 1 and the win plays.
		if (targets <= 0)
		{
			levelDecsion = 1;
		}
	}

	private void OnTriggerEnter(Collider collision)
	{
		// Objects on layer 21 are picked up: each one is hidden, the Children message is shown and
		// childfox is cleared.
		if (collision.gameObject.layer == 21)
		{
			collision.gameObject.SetActive(value: false);
			StartCoroutine(Children());
			childfox = false;
		}
	}
}
