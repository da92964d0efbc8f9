/*
 * Drives the main menu: it loads the saved gold, shows the menu buttons either after the logo
 * animation or at once when returning from the end table, and maps the Escape key to quitting or
 * stepping back out of open panels. Button presses here only set animator flags on other scripts.
 */
using UnityEngine;

public class FirstMenu : MonoBehaviour
{
    //кнопка Play отрисовывается после перехода по AnimationEvent
    public static bool ButtonOneMenu;
    public static bool GoldBool;
    public GameObject PlayButton;
    public GameObject RangButton;
    public GameObject SkillsTable;
    public GameObject CarTable;
    public GUIStyle Button;
    public GUIStyle GoldTableStyle;
    public static int Gold;

    private Animator anim;
    void Start()
    {
        anim = gameObject.GetComponent<Animator>();
        Gold = PlayerPrefs.GetInt("Gold");
        GoldTableStyle.fontSize = Screen.width / 15;
        // On return from the end table the tables and the Play button are created at once, with
        // Play placed at y -5.
        if (EndTableScript.TwoStar)
        {
            anim.Play("logo 1");
            Instantiate(SkillsTable);
            Instantiate(CarTable);
            Instantiate(PlayButton, new Vector2(+.0f, -5), Quaternion.identity);
        }
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))//выход из приложения
        {
            EscButton();
        }
    }

    void OnGUI()
    {
        if (ButtonOneMenu && !CarControllerScripts.StartCarSwipe)
        {
            // An invisible button at the screen centre; it works only while ButtonOneMenu is set
            // and StartCarSwipe is false.
            if (GUI.Button(new Rect(Screen.width / 4f, Screen.height / 2.7f, Screen.width / 2, Screen.height / 8), string.Empty, Button))
            {
                PlayScripts.anim.SetBool("End", true);
                RangScripts.anim.SetBool("End", true);
            }
        }
        if (GoldBool)
        {
            GUI.Button(new Rect(Screen.width - Screen.width / 1.85f, 0, Screen.width / 2, Screen.width / 2 / 4), "$ " + Gold, GoldTableStyle);
        }
    }
    void Void_LogoAnim()
    {
        // Skipped on return from the end table, because Start has already created the buttons.
        if (!EndTableScript.TwoStar)
        {
            ButtonOneMenu = true;
            Instantiate(PlayButton);
            Instantiate(RangButton);
        }
    }

    void EscButton()
    {
        if (!CarControllerScripts.StartCarSwipe)
        {
            Application.Quit();//выход из приложения
        }
        else if ((CarControllerScripts.StartCarSwipe) && (!SkillScripts.BuyTable))
        {
            // Skills 0 means no skill panel is open, so Escape sets End on the car, skill and play
            // animators; values 1 to 4 clear the star, magnet, rip or x2 flag and reset Skills to
            // 0.
            if (SkillScripts.Skills == 0)
            {
                CarControllerScripts.anim.SetBool("End", true);
                SkillScripts.anim.SetBool("End", true);
                PlayScripts.anim.SetBool("End", true);
            }
            else if (SkillScripts.Skills == 1)
            {
                SkillScripts.anim.SetBool("star", false);
                SkillScripts.Skills = 0;
            }
            else if (SkillScripts.Skills == 2)
            {
                SkillScripts.anim.SetBool("magnet", false);
                SkillScripts.Skills = 0;
            }
            else if (SkillScripts.Skills == 3)
            {
                SkillScripts.anim.SetBool("rip", false);
                SkillScripts.Skills = 0;
            }
            else if (SkillScripts.Skills == 4)
            {
                SkillScripts.anim.SetBool("x2", false);
                SkillScripts.Skills = 0;
            }
        }
    }
}
