/*
 * Runs the end-of-run table: on start it adds the collected stars to the saved gold and writes the
 * total back, then counts the shown stars down and the gold and score up over several frames. Each
 * counter moves 25 units per second and is cut short after 150 frames of counting; once the stars
 * reach zero, another 150 frames pass before the "Car" animator flag is set. OnGUI draws labels
 * while Score or Star is true and, under Score, three buttons that restart, return to the menu or
 * open the leaderboard.
 */
using UnityEngine;
using System.Collections.Generic;

public class EndTableScript : MonoBehaviour
{
    public GUIStyle Style;
    public GUIStyle Button;
    public bool Star;
    public bool Score;
    public static bool TwoStar;
    public List<Sprite> ListSpriteCar = new List<Sprite>();
    float StarCount;
    float Money;
    float ScoreS;
    float BestScore;
    int StarFrames;
    int MoneyFrames;
    int ScoreFrames;
    int TotalGold;
    int CarFrames;
    private Animator anim;
    public SpriteRenderer render;
    private bool sad;

    void Start()
    {
        SetCurrentCar();
        Money = PlayerPrefs.GetInt("Gold");
        BestScore = PlayerPrefs.GetInt("Best");
        // Gold is saved only once, here; Money starts from the old total so the display can climb
        // to the new one, e.g. 120 stored plus 30 stars counts from 120 up to 150.
        TotalGold = PlayerPrefs.GetInt("Gold") + Coll.starcount;
        PlayerPrefs.SetInt("Gold", TotalGold);
        FirstMenu.Gold = TotalGold;
        anim = gameObject.GetComponent<Animator>();
        Score = false;
        Star = false;
        Style.fontSize = Screen.width / 10;
        StarCount = Coll.starcount;
    }
    void Update()
    {
        if (Star)
        {
            if (StarCount > 0)
            {
                // At 25 per second, 50 stars take 2 seconds to count down; 200 stars would take 8
                // seconds, but the 150-frame cap below ends the count sooner.
                StarCount -= Time.deltaTime * 25;
                StarFrames++;
                if (StarFrames >= 150)
                {
                    StarCount = 0;
                    StarFrames = 0;
                    // Setting CarFrames to 200 makes the car animation start on the very next
                    // frame instead of waiting another 150 frames.
                    CarFrames = 200;
                }
                if (StarCount < 0)
                {
                    StarCount = .0f;
                    StarFrames = 0;
                }
            }
            else
            {
                CarFrames++;
                if (CarFrames >= 150)
                {
                    anim.SetBool("Car", true);
                }
            }
        }
        // Runs whatever the Star and Score flags are, so the gold count starts as soon as the
        // table exists.
        if (Money < TotalGold)
        {
            Money += Time.deltaTime * 25;
            MoneyFrames++;
            if (MoneyFrames >= 150)
            {
                Money = TotalGold;
                MoneyFrames = 0;
            }
        }
        if (Score && ScoreS < Coll.score)
        {
            ScoreS += Time.deltaTime * 25;
            ScoreFrames++;
            if (ScoreFrames >= 150)
            {
                ScoreS = Coll.score;
                ScoreFrames = 0;
            }
            // Clamps the last step so the shown score never passes Coll.score.
            if (ScoreS > Coll.score)
            {
                ScoreS = Coll.score;
            }
        }
    }
    void OnGUI()
    {
        if (Score)
        {
            // GUI.Button with a style serves here only as a labelled box; its click result is
            // ignored.
            GUI.Button(new Rect(Screen.width / 2 - Screen.width / 3, Screen.height / 1.9f, Screen.width / 3, Screen.width / 3 / 2), "Best" + "\n" + BestScore, Style);
            GUI.Button(new Rect(Screen.width / 2, Screen.height / 1.9f, Screen.width / 3, Screen.width / 3 / 2), "Score" + "\n" + (int)ScoreS, Style);
            // Each action button is a square a third of the screen wide, e.g. 360 pixels on a
            // 1080-wide screen, placed right, left and centre along the bottom edge.
            if (GUI.Button(new Rect(Screen.width - Screen.width / 3, Screen.height - Screen.width / 2.5f, Screen.width / 3, Screen.width / 3), string.Empty, Button))
            {
                Move.SetPropertyCurrentCar();
                AutoFade.LoadLevel(1, 0.3f, 0.1f, Color.black);
            }
            if (GUI.Button(new Rect(0, Screen.height - Screen.width / 2.5f, Screen.width / 3, Screen.width / 3), string.Empty, Button))
            {
                CarControllerScripts.StartCarSwipe = false;
                Swipe.NloInt = SkillScripts.CurrentNumberCar;
                Swipe.FirstAnimation = false;
                // TwoStar tells FirstMenu.Start to skip the intro and show the skill and car
                // tables straight away.
                TwoStar = true;
                AutoFade.LoadLevel(0, 0.3f, 0.1f, Color.black);
            }
            if (GUI.Button(new Rect(Screen.width / 2 - Screen.width / 3 / 2, Screen.height - Screen.width / 2.5f, Screen.width / 3, Screen.width / 3), string.Empty, Button))
            {
                if (RangScripts.IsAuthenticated)
                {
                    RangScripts.ReportScore();
                    RangScripts.ShowRating();
                }
                else
                {
                    // Score reporting and the rating display run straight after the authentication
                    // call, in the same click.
                    RangScripts.Authenticate();
                    RangScripts.ReportScore();
                    RangScripts.ShowRating();
                }
            }
        }
        if (Star)
        {
            GUI.Button(new Rect(Screen.width / 2 - Screen.width / 3, Screen.height / 1.9f, Screen.width / 3, Screen.width / 3 / 2), "Money" + "\n" + (int)Money, Style);
            GUI.Button(new Rect(Screen.width / 2, Screen.height / 1.9f, Screen.width / 3, Screen.width / 3 / 2), "Star" + "\n" + (int)StarCount, Style);
        }
    }
    private void SetCurrentCar()
    {
        render.sprite = ListSpriteCar[SkillScripts.CurrentNumberCar];
    }
}
