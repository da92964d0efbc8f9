/*
 * Sets up the opening track: one of three backgrounds is shown, then eleven blocks are stacked 20
 * units apart from y 4 to y 204, with Block0 at both ends and nine random picks from Block in
 * between.
 */
using UnityEngine;

public class Generation : MonoBehaviour
{
    public GameObject Block0;
    public GameObject[] Block;
    public int a;
    public GameObject bg;
    public GameObject bg1;
    public GameObject bg2;
    void Awake()
    {
        // All three start hidden so that Start shows exactly one.
        bg.SetActive(false);
        bg1.SetActive(false);
        bg2.SetActive(false);
    }
    void Start()
    {
        a = Random.Range(0, 3);
        if (a == 0) { bg.SetActive(true); }
        if (a == 1) { bg1.SetActive(true); }
        if (a == 2) { bg2.SetActive(true); }
        Instantiate(Block0, new Vector3(0, 4, 0), new Quaternion(0f, 0f, 180, 180));
        // The integer Random.Range excludes its upper bound, so indices 0 to 4 are drawn and Block
        // needs at least five entries.
        Instantiate(Block[Random.Range(0, 5)], new Vector3(0, 24, 0), new Quaternion(0f, 0f, 180, 180));
        Instantiate(Block[Random.Range(0, 5)], new Vector3(0, 44, 0), new Quaternion(0f, 0f, 180, 180));
        Instantiate(Block[Random.Range(0, 5)], new Vector3(0, 64, 0), new Quaternion(0f, 0f, 180, 180));
        Instantiate(Block[Random.Range(0, 5)], new Vector3(0, 84, 0), new Quaternion(0f, 0f, 180, 180));
        Instantiate(Block[Random.Range(0, 5)], new Vector3(0, 104, 0), new Quaternion(0f, 0f, 180, 180));
        Instantiate(Block[Random.Range(0, 5)], new Vector3(0, 124, 0), new Quaternion(0f, 0f, 180, 180));
        Instantiate(Block[Random.Range(0, 5)], new Vector3(0, 144, 0), new Quaternion(0f, 0f, 180, 180));
        Instantiate(Block[Random.Range(0, 5)], new Vector3(0, 164, 0), new Quaternion(0f, 0f, 180, 180));
        Instantiate(Block[Random.Range(0, 5)], new Vector3(0, 184, 0), new Quaternion(0f, 0f, 180, 180));
        Instantiate(Block0, new Vector3(0, 204, 0), new Quaternion(0f, 0f, 180, 180));
    }
}
