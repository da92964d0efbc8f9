using System;
using UnityEngine;


/// <summary>
/// Road colour slowly moves, one step per channel per frame, toward a target that is re-picked
/// about every two seconds.
/// </summary>
public class GetTexture : MonoBehaviour
{
    public static Color32 CurrentCorol;
    public static Color32 CurrentCorol2;
    public static int itemroad=1;
    private Color32[] mass;
    private SpriteRenderer mesh;
    private Color temp;
    private float timer;
    private int i;
    void Start()
    {
        mass = new Color32[] { new Color(0, 0, 225), new Color(0, 255, 0), new Color(255, 0, 0), new Color(0, 255, 255), new Color(255, 0, 255), new Color(255, 255, 0) };
        CurrentCorol = mass[UnityEngine.Random.Range(0, 6)];
        CurrentCorol2 = mass[UnityEngine.Random.Range(0, 6)];
        mesh = gameObject.GetComponent<SpriteRenderer>();
    }
    void Update()
    {
        timer += Time.deltaTime;
        // i counts the picks, so a new target is chosen once for every 2 seconds of timer;
        // itemroad counts the picks too.
        if (timer / 2 >= i)
        {
            temp = mass[UnityEngine.Random.Range(0, 6)];
            CurrentCorol2 = temp;
            itemroad++;
            i++;
        }
        // Each channel moves by 1 per frame, so going from 0 to 255 takes 255 frames.
        if (CurrentCorol.r != CurrentCorol2.r)
        {
            if (CurrentCorol.r < CurrentCorol2.r)
            {
                CurrentCorol.r++;
            }
            else if (CurrentCorol.r > CurrentCorol2.r)
            {
                CurrentCorol.r--;
            }
        }
        if (CurrentCorol.g != CurrentCorol2.g)
        {
            if (CurrentCorol.g < CurrentCorol2.g)
            {
                CurrentCorol.g++;
            }
            else if (CurrentCorol.g > CurrentCorol2.g)
            {
                CurrentCorol.g--;
            }
        }

        if (CurrentCorol.b != CurrentCorol2.b)
        {
            if (CurrentCorol.b < CurrentCorol2.b)
            {
                CurrentCorol.b++;
            }
            else if (CurrentCorol.b > CurrentCorol2.b)
            {
                CurrentCorol.b--;
            }
        }
        mesh.color = CurrentCorol;
    }
}
