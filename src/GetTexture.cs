/*
 * Fades a shared colour between six preset colours and paints this sprite with it; CollectionRoads
 * reads CurrentColor to tint the roads.
 */
using System;
using UnityEngine;


public class GetTexture : MonoBehaviour
{
    public static Color32 CurrentColor;
    public static Color32 TargetColor;
    public static int itemroad=1;
    private Color32[] colors;
    private SpriteRenderer mesh;
    private float timer;
    private int i;
    void Start()
    {
        // Components above 1 are clamped when converted to Color32, so every channel of each entry
        // ends up as 0 or 255.
        colors = new Color32[] { new Color(0, 0, 225), new Color(0, 255, 0), new Color(255, 0, 0), new Color(0, 255, 255), new Color(255, 0, 255), new Color(255, 255, 0) };
        CurrentColor = colors[UnityEngine.Random.Range(0, colors.Length)];
        TargetColor = colors[UnityEngine.Random.Range(0, colors.Length)];
        mesh = gameObject.GetComponent<SpriteRenderer>();
    }
    void Update()
    {
        timer += Time.deltaTime;
        // i counts the targets picked so far, so a new target comes every 2 seconds, the first one
        // on the very first frame.
        if (timer / 2 >= i)
        {
            TargetColor = colors[UnityEngine.Random.Range(0, colors.Length)];
            itemroad++;
            i++;
        }
        // Each channel moves one step per frame toward the target, so a full 0-to-255 swing takes
        // 255 frames, over 4 seconds at 60 fps, and a new target can arrive before the old one is
        // reached.
        if (CurrentColor.r != TargetColor.r)
        {
            if (CurrentColor.r < TargetColor.r)
            {
                CurrentColor.r++;
            }
            else if (CurrentColor.r > TargetColor.r)
            {
                CurrentColor.r--;
            }
        }
        if (CurrentColor.g != TargetColor.g)
        {
            if (CurrentColor.g < TargetColor.g)
            {
                CurrentColor.g++;
            }
            else if (CurrentColor.g > TargetColor.g)
            {
                CurrentColor.g--;
            }
        }

        if (CurrentColor.b != TargetColor.b)
        {
            if (CurrentColor.b < TargetColor.b)
            {
                CurrentColor.b++;
            }
            else if (CurrentColor.b > TargetColor.b)
            {
                CurrentColor.b--;
            }
        }
        mesh.color = CurrentColor;
    }
}
