using UnityEngine;

/// <summary>
/// The rating button on the first menu, and the leaderboard and achievements for the whole game.
/// </summary>
public class RangScripts : MonoBehaviour {

	public static Animator anim;
	public static bool IsAuthenticated;
	// Star skill levels 0–3, magnet 4–7, rip 8–11, x2 12–15 (cars 1–4 report 12–15 too).
	public static string[] AchievementList = {
		"achievement_01", "achievement_02", "achievement_03", "achievement_04",
		"achievement_05", "achievement_06", "achievement_07", "achievement_08",
		"achievement_09", "achievement_10", "achievement_11", "achievement_12",
		"achievement_13", "achievement_14", "achievement_15", "achievement_16"
	};
	private const string LeaderBoard = "leaderboard_best";
	public GUIStyle ButtonStyle;

	void Start () {
		anim = gameObject.GetComponent<Animator>();
		ButtonStyle.fontSize = Screen.width / 15;
	}

	void OnGUI () {
		if(GUI.Button(new Rect(Screen.width / 4f, Screen.height / 2f, Screen.width / 2, Screen.height / 10), "Rating", ButtonStyle)){
			if(!IsAuthenticated){
				Authenticate();
			}
			ShowRating();
		}
	}

	public static void Authenticate(){
		Social.localUser.Authenticate(success => IsAuthenticated = success);
	}

	// The saved best score goes to the leaderboard; a refusal means the player is signed out.
	public static void ReportScore(){
		Social.ReportScore(PlayerPrefs.GetInt("Best"), LeaderBoard, success => IsAuthenticated = success);
	}

	public static void ShowRating(){
		Social.ShowLeaderboardUI();
	}

	public static void ReportScoreAchievement(string id){
		if(!IsAuthenticated){
			Authenticate();
		}
		Social.ReportProgress(id, 100.0, success => IsAuthenticated = success);
	}

	// AnimationEvent at the end of the "End" clip.
	void Void_Dest(){
		Destroy(gameObject);
	}
}
