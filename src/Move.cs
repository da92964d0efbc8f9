/*
 * Holds the power-up records and drives the player during a run. While Coll.IsPlayingGame is true,
 * Move scrolls the Collection object down by speed each frame, so the car keeps its height, and
 * steers the car sideways from touches on two on-screen textures. SetBufWithPercentAppear rolls
 * power-ups, each active Buf getting a chance set by its Level, and SetPropertyCurrentCar adds a
 * per-car bonus around that roll. Escape toggles a pause through Time.timeScale.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class Buf
{
    public TypeBuf type;
    public bool IsActivate;
    public int Level;
    /// <summary>
    /// Level also sets the chance, out of nine, that this power-up fires on a roll.
    /// </summary>
    public Buf(TypeBuf t, bool isActivate, int level)
    {
        this.type = t;
        this.IsActivate = isActivate;
        this.Level = level;
    }
}

/// <summary>
/// The four power-ups, in the order of Move.buflist.
/// </summary>
public enum TypeBuf
{
    FirstStarBuf,
    SecondMagniteBuf,
    ThirdRepocBuf,
    FourthDiubleBuf
}

public class Move : MonoBehaviour
{

    public static bool FirstStarBuf=false;
    public static bool ThirdRepicBuf=false;
    public static bool FourthDoubleBuf = false;
    bool IsGenerPause = false;
    public GUIStyle PauseButton;
    private float border = 2.9f;//граница машины
    public static float CarPositionX;
    int count;
    int c;
    public static float speed;//скорость объекта
    public static float speedrotation;
    public static int CountStarForStarBuf = 50;
    public GameObject Collection;
    public static float zero;
    bool IsPresButton1;
    bool IsPresButton2;
    bool IspButton1;
    bool IspButton2;
    bool IsTwoPressButton;
    public GameObject car;
    public GameObject car1;
    public Quaternion q0 { get; set; }
    public Quaternion qPlus25 { get; set; }
    public Quaternion qMinus25 { get; set; }
    public Transform tr { get; set; }
    public static GameObject main { get; set; }
    static GameObject maincar { get; set; }
    public Transform tr1 { get; set; }
    public GUITexture LeftTexture;
    public GUITexture RightTexture;
    public bool ISqMinus25 { get; set; }
    public bool IsqPlus25 { get; set; }

    public SpriteRenderer render;
    public static List<Buf> buflist;
    public List<Sprite> ListSpriteCar = new List<Sprite>();


    void Start()
    {
        PauseButton.fontSize = Screen.width / 5;
        SetNullValue();
        SetCurrentCar();
        Move.main = gameObject;
        Move.maincar = this.car1;
        // These rotations are built once and reused by the steering code: qPlus25 tilts for the
        // left texture, qMinus25 for the right.
        q0 = new Quaternion(Move.zero, Move.zero, Move.zero, 180);
        qPlus25 = new Quaternion(Move.zero, Move.zero, 25, 180);
        qMinus25 = new Quaternion(Move.zero, Move.zero, -25, 180);
        tr = this.car.transform;
        tr1 = this.car1.transform;
        Coll.Instance.SetStylesBuf();
    }
    public static void SetNullValue()
    {
        // Empties both Magnite lists and puts scroll and steering speeds back to their starting
        // values.
        Magnite.starts1 = new List<Star>();
        Magnite.starts = new List<GameObject>();
        speed = 7;
        speedrotation = 8;
        zero = .0f;
    }
    //функция взаимодействия с бустами. Вызывается как там происходит переход в некстлевел
    public static void SetBufWithPercentAppear()
    {
        // All flags are cleared and the magnet stopped first, so a power-up from the previous roll
        // never carries over.
        FirstStarBuf = false;
        ThirdRepicBuf = false;
        Magnite.StopMagnite();
        FourthDoubleBuf = false;
        foreach (var b in buflist)
        {
            if (b.IsActivate==true)
            {
                // The integer Random.Range excludes 10, so t is 1 to 9 and a power-up fires with
                // chance Level/9: Level 3 fires on 1, 2 or 3, Level 9 or more always fires, and
                // Level 0 or less never does.
                int t = UnityEngine.Random.Range(1, 10);
                if (b.type==TypeBuf.SecondMagniteBuf)
                {
                    if (t <= b.Level)
                    {
                        Magnite.StartMagnite();
                    }
                }
                else if (b.type==TypeBuf.FirstStarBuf)
                {
                    if (t <= b.Level)
                    {
                        FirstStarBuf = true;
                    }
                }
                else if (b.type == TypeBuf.ThirdRepocBuf)
                {
                    if (t <= b.Level)
                    {
                        ThirdRepicBuf = true;
                    }
                }
                else if (b.type == TypeBuf.FourthDiubleBuf)
                {
                    if (t <= b.Level)
                    {
                        FourthDoubleBuf = true;
                    }
                }
            }
        }
    }
    void Update()
    {
        if (Coll.IsPlayingGame)
        {
            CarPositionX = tr.position.x;

            // The world moves down rather than the car moving up; at speed 7 the collection drops
            // 7 units per second.
            Collection.transform.Translate(Move.zero, -speed * Time.deltaTime, Move.zero);

            mybutton();
        }
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (!IsGenerPause)
            {
                IsGenerPause = true;
                // A timeScale of 0 makes Time.deltaTime 0, so scrolling and steering stop while
                // paused even though Update keeps running.
                Time.timeScale = 0f;
            }
            else
            {
                IsGenerPause = false;
                Time.timeScale = 1f;
            }
        }
    }
    void OnGUI()
    {
        if (IsGenerPause)
        {
            // A full-screen button, so any click resumes.
            if (GUI.Button(new Rect(0, 0, Screen.width, Screen.height), "Pause", PauseButton))
            {
                Time.timeScale = 1f;
                IsGenerPause = false;
            }

        }
    }

    //переносит эллементы в нужное место
    public static void GoToStartPosition()
    {
        //проверка на бафы
        SetBufWithPercentAppear();
        // Buffs are rolled before the car is moved back to y -2.5 with its tilt cleared.
        Move.main.transform.position = new Vector2(Move.zero, -2.5f);
        Move.maincar.transform.localRotation = Quaternion.identity;
        Move.maincar.transform.position = new Vector3(Move.zero, -2.5f);
    }
    //переносит эллементы в нужное место. используется при нажатии кнопке повтороить уровень
    public static void SetNullPosition()
    {
        // Only y changes; both objects keep their current x.
        Move.main.transform.position = new Vector2(Move.main.transform.position.x, -3.5f);
        Move.maincar.transform.position = new Vector2(Move.maincar.transform.position.x, -3.5f);
    }
    //оуписываем передвижение машины
    void mybutton()
    {
        if (Input.touches.Length == 0)
            return;

        // Only Stationary touches steer: a finger that is sliding neither tilts nor moves the car,
        // and lifting it straightens the wheel.
        for (int i = 0; i < Input.touchCount; i++)
        {
            if (LeftTexture.HitTest(Input.GetTouch(i).position))
            {
                if (Input.GetTouch(i).phase == TouchPhase.Stationary)
                {
                    tr1.localRotation = qPlus25;
                    // CarPositionX is read once per frame before moving, so one frame can
                    // overshoot the border a little.
                    if (CarPositionX >= -border)
                    {
                        // Moves at 8 units per second; the -2.9 check stops further moves once the
                        // car is past the left border.
                        tr.Translate(-speedrotation * Time.deltaTime, Move.zero, Move.zero);
                    }
                }
                if (Input.GetTouch(i).phase == TouchPhase.Ended)//если отпустили кнопку, то руль выравнивается
                {
                    tr1.localRotation = q0;
                }
            }
        }
        if (Input.touches.Length == 0)
            return;

        for (int i = 0; i < Input.touchCount; i++)
        {
            if (RightTexture.HitTest(Input.GetTouch(i).position))
            {
                if (Input.GetTouch(i).phase == TouchPhase.Stationary)
                {
                    tr1.localRotation = qMinus25;
                    // Mirror of the left case, limited at x 2.9.
                    if (CarPositionX <= border)
                    {
                        tr.Translate(speedrotation * Time.deltaTime, Move.zero, Move.zero);
                    }
                }
                if (Input.GetTouch(i).phase == TouchPhase.Ended)
                {
                    tr1.localRotation = q0;
                }
            }
        }
    }
    //меняем машинку, если поменялись скилла
    private void SetCurrentCar()
    {
        render.sprite = ListSpriteCar[SkillScripts.CurrentNumberCar];
    }
    //используем прии старте игры. Установка параметра бафов при старте из меню
    public static void SetPropertyCurrentCar()
    {
        // Car 0 rolls with the stored levels; cars 1 to 4 each add one level to two buffs for this
        // roll only and then take it back; any other value rolls nothing.
        if (Swipe.NloInt == 0)
        {
            Move.SetBufWithPercentAppear();
        }
        else if (Swipe.NloInt == 1)
        {
            // Indices follow TypeBuf order: car 1 boosts star and magnet, car 2 ThirdRepocBuf and
            // magnet, car 3 ThirdRepocBuf and star, car 4 ThirdRepocBuf and double; e.g. a magnet
            // at Level 3 rises to a 4/9 chance for car 1.
            Move.buflist[0].Level += 1;
            Move.buflist[1].Level += 1;
            Move.SetBufWithPercentAppear();
            Move.buflist[0].Level -= 1;
            Move.buflist[1].Level -=1;
        }
        else if (Swipe.NloInt == 2)
        {
            Move.buflist[2].Level += 1;
            Move.buflist[1].Level += 1;
            Move.SetBufWithPercentAppear();
            Move.buflist[2].Level -= 1;
            Move.buflist[1].Level -= 1;
        }
        else if (Swipe.NloInt == 3)
        {
            Move.buflist[2].Level += 1;
            Move.buflist[0].Level += 1;
            Move.SetBufWithPercentAppear();
            Move.buflist[2].Level -= 1;
            Move.buflist[0].Level -=1;
        }
        else if (Swipe.NloInt == 4)
        {
            Move.buflist[2].Level += 1;
            Move.buflist[3].Level += 1;
            Move.SetBufWithPercentAppear();
            Move.buflist[2].Level -= 1;
            Move.buflist[3].Level -=1;
        }
    }
}
