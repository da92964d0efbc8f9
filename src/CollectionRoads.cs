/*
 * Lays out a vertical track from sixteen road sprites kept in static lists and shows one star
 * group per road piece. Start collects three star groups under every road except those named
 * "start" and "end", optionally disables road colliders and builds the first layout. Both
 * generators hide all stars, put moved stars back, show one group per road and park every piece
 * but the first off to the side, then stack the chosen pieces 13 units apart. Update tints all
 * sixteen roads with GetTexture.CurrentColor each frame.
 */
using System;
using System.Linq;
using UnityEngine;
using System.Collections.Generic;

public class CollectionRoads : MonoBehaviour
{
    private static System.Random random;
    public List<GameObject> roads;
    public static List<GameObject> Roads;
    public static List<StarGroup> startsmini;
    public static List<GameObject> disposedstarts;
    public static List<Star> Allstarts;
    private SpriteRenderer[] meshes;
    private float position;
    public bool SetActiveCollider;
    static System.Random r = new System.Random();
    void Start()
    {
        Roads = roads;
        Allstarts = new List<Star>();
        startsmini = new List<StarGroup>();
        random = new System.Random();
        disposedstarts = new List<GameObject>();
        // Indices 0 to 15 are read here, so the roads list needs at least sixteen entries, the
        // same count the generators and Update rely on.
        meshes = new SpriteRenderer[16];
        for (int j = 0; j < meshes.Length; j++)
        {
            meshes[j] = Roads[j].GetComponent<SpriteRenderer>(); // Get Renderer component object
        }
        foreach (var road in Roads)
        {
            if (road.name != "start" && road.name != "end")
            {
                // Groups are added in threes per road, star1 to star3, so startsmini always grows
                // by a multiple of three and SetActiveStars can walk it in strides of three.
                startsmini.Add(new StarGroup(GameObject.Find("collection/" + road.name + "/star1"), "star1", road.name));
                GameObject.Find("collection/" + road.name + "/star1").SetActive(false);
                startsmini.Add(new StarGroup(GameObject.Find("collection/" + road.name + "/star2"), "star2", road.name));
                GameObject.Find("collection/" + road.name + "/star2").SetActive(false);
                startsmini.Add(new StarGroup(GameObject.Find("collection/" + road.name + "/star3"), "star3", road.name));
                GameObject.Find("collection/" + road.name + "/star3").SetActive(false);
            }
        }
        if (!SetActiveCollider)
        {
            CollectionRoads.GenerateCollider(SetActiveCollider);
        }
        CollectionRoads.GenerateRoad();
    }

    private static int roadIndex;
    private static void SetActiveStars()
    {
        SetStartPositionAllStars();
        // Each stride covers one road's three groups and r.Next(0, 3) returns 0 to 2, so exactly
        // one group per road is shown; for example j = 6 with x = 2 shows the third group of the
        // third road.
        for (int j = 0; j < startsmini.Count; j += 3)
        {
            int x = r.Next(0, 3);
            startsmini[j + x].stargroup.SetActive(true);
        }
        if (disposedstarts.Count > 0)
        {
            foreach (var g in disposedstarts)
            {
                g.SetActive(true);
            }
        }
        disposedstarts = new List<GameObject>();
    }
    private static void SetAllActiveFalse()
    {
        foreach (var g in startsmini)
        {
            g.stargroup.SetActive(false);
        }
    }
    private static void SetStartPositionAllStars()
    {
        if (Magnite.starts1.Count != 0)
        {
            foreach (var s in Magnite.starts1)
            {
                s.star.transform.localPosition = s.vector;
            }
            Magnite.starts1 = new List<Star>();
            Magnite.starts = new List<GameObject>();
        }
    }
    public static void GenerateRoad()
    {
        SetAllActiveFalse();
        SetActiveStars();
        SetNullPosition();
        // Two independent shuffles of 1 to 5: ForOne orders pieces 1 to 5, and ForTwo orders
        // pieces 6 to 10 once 5 is added.
        int[] ForOne = Enumerable.Range(1, 5).OrderBy(n => random.Next()).ToArray();
        int[] ForTwo = Enumerable.Range(1, 5).OrderBy(n => random.Next()).ToArray();
        Roads[0].transform.position = new Vector3(0, 0, 1);
        for (int j = 0; j < 5; j++)
        {
            roadIndex = ForOne[j];
            // Pieces are spaced 13 units apart: with ForOne = {3, 1, 5, 2, 4}, piece 3 lands at y
            // 13, piece 1 at y 26 and piece 4 at y 65.
            Roads[roadIndex].transform.position = new Vector3(0, j * 13 + 13, 1);
        }
        for (int j = 0; j < 5; j++)
        {
            roadIndex = ForTwo[j];
            Roads[roadIndex + 5].transform.position = new Vector3(0, 78 + j * 13, 1);
        }
        Roads[15].transform.position = new Vector3(0, 78 + 65, 1);
    }
    public static void GenerateRoadTen()
    {
        SetAllActiveFalse();
        SetActiveStars();
        SetNullPosition();
        Roads[0].transform.position = new Vector3(0, 0, 1);
        // All fourteen middle pieces are shuffled, but the loop reads entries 1 to 10, so ten
        // pieces land at y 13 to 130 and four stay parked.
        int[] ForAssembly = Enumerable.Range(1, 14).OrderBy(n => random.Next()).ToArray();
        for (int j = 1; j < 11; j++)
        {
            roadIndex = ForAssembly[j];
            Roads[roadIndex].transform.position = new Vector3(0, j * 13, 1);
        }
        Roads[15].transform.position = new Vector3(0, 78 + 65, 1);
    }
    public static void SetNullPosition()
    {
        // Index 0, the start piece, is never moved; the rest go to x -20, away from the x = 0
        // column the generators use.
        for (int j = 1; j < 16; j++)
        {
            Roads[j].transform.position = new Vector3(-20, 0, 1);
        }
    }

    public static void GenerateCollider(bool flag)
    {
        foreach (var r in Roads)
        {
            for (int j = 0; j < r.transform.childCount; j++)
            {
                Transform g = r.transform.GetChild(j);

                if (g.name == "colider")
                {
                    g.GetComponent<PolygonCollider2D>().enabled = flag;
                }
            }
        }
    }
    void Update()
    {
        foreach (var mesh in this.meshes)
        {
            mesh.color = GetTexture.CurrentColor;
        }
    }
}

/// <summary>
/// One of a road piece's three star groups; its children are the single stars.
/// </summary>
public class StarGroup
{
    public GameObject stargroup;
    public StarGroup(GameObject group, string star, string road)
    {
        this.stargroup = group;
    }
}
