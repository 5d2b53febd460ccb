/*
 * Picks the background episode from menu and gameplay state and swaps the scene backdrop when it
 * changes. Update polls SetEpisode every 0.05 s. ChangeBG instantiates the matching prefab at most
 * once per 0.3 s and hands the previous backdrop to Create.DisappearingBG. Start must load prefabs
 * 1 to 8 before any swap.
 */
using UnityEngine;
public class BG :MonoBehaviour
{
	public static GameObject[]
		prefabBG = new GameObject[20];

	public static int
		stopAnim = 0,
		episode,
		episodeOLD;

	private
	int startTipBG = 0;

	private
		float
		timeChange,
		localTime;

	public
	static GameObject
		back,
		backOLD,
		disBG;

	void Update ()
	{
		if (Time.time - localTime > 0.05f) 
		{
			localTime = Time.time;
			SetEpisode();
		}
		ChangeBG();
	}

	private void ChangeBG ()
	{
		if (episode != episodeOLD && Time.time - timeChange > 0.3f)
		{
			timeChange = Time.time;
			C_BG(episode);
			// Updated only after C_BG, so DisappearingBG still receives the outgoing episode
			// rather than the new one.
			episodeOLD = episode;
		}
	} // END ChangeBG()

	private void C_BG (int tip)
	{
		tip = (int)Utilites.FixValue(tip, 1, 8);
		if (backOLD != null) 
		{
			Create.DisappearingBG(backOLD, episodeOLD);
		}
		// Start loads only indices 1 to 8, which match the bounds passed to Utilites.FixValue
		// above.
		back = (GameObject)Instantiate(prefabBG[tip]);
		backOLD = back;
		BGa newTipBG = back.GetComponent("BGa") as BGa;
		// Set right after Instantiate and before BGa.Start runs, which reads tip to find its child
		// objects.
		newTipBG.tip = tip;
	} // END C_BG ()

	private void SetEpisode ()
	{
		switch (O_Menu.menuLevel)
		{
		case 12 :
			episode = Player.adventureCurrentEpisode;
			break;
		case 14 :
			episode = 2;
			break;
		case 17 :
			episode = 5;
			break;
		case 18 :
			episode = 8;
			break;
		default :
			// Above 80, episode keeps its last value unless menuLevel is 100 in Adventure mode.
			if (O_Menu.menuLevel > 80) 
			{
				if (O_Menu.menuLevel == 100) 
				{
					switch (O_Gameplay.gameMode) 
					{
					case "Adventure" :
						episode = Player.adventureCurrentEpisode;
						break;
					default :
						break;
					}
				}
			} 
			else 
			{
				episode = startTipBG;
			}
		break;
		}
	}

	private void O_CheatsSetEpisode()
	{
		if (Input.GetKeyDown(KeyCode.Alpha1)) {episode = 1;}
		if (Input.GetKeyDown(KeyCode.Alpha2)) {episode = 2;}
		if (Input.GetKeyDown(KeyCode.Alpha3)) {episode = 3;}
		if (Input.GetKeyDown(KeyCode.Alpha4)) {episode = 4;}
		if (Input.GetKeyDown(KeyCode.Alpha5)) {episode = 5;}
		if (Input.GetKeyDown(KeyCode.Alpha6)) {episode = 6;}
		if (Input.GetKeyDown(KeyCode.Alpha7)) {episode = 7;}
	}

	void  Start ()
	{
		disBG = Resources.Load ("BG/disBG") as GameObject;
		for (int i = 1; i <= 8; i++) 
		{ 
			prefabBG[i] = Resources.Load ("BG/BG0"+i+"p") as GameObject;
		}
		startTipBG=1;
		episode =startTipBG;
		episodeOLD = startTipBG;
		if (back == null)
			C_BG(startTipBG);
		O_Gameplay.currentEpisode=startTipBG;
	}
} // END BG :MonoBehaviour
