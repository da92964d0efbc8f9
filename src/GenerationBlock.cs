/*
 * Extends the track whenever a trigger is entered, stacking nine random blocks and a closing
 * Block0 above the height of Block0.
 */
using System;
using UnityEngine;

public class GenerationBlock : MonoBehaviour
{
    public GameObject[] Block;
    public GameObject Block0;
    float position;
    void Start()
    {
        // The height is read once here and not changed afterwards, so every trigger places its
        // blocks at the same offsets from it.
        position = Block0.transform.position.y;
    }
    void OnTriggerEnter()
    {
        // Indices 0 to 9 are drawn, so Block needs ten entries; pieces go 20 units apart, e.g. a
        // height of 200 gives blocks at 220 up to 380 and a closing Block0 at 400.
        Instantiate(Block[UnityEngine.Random.Range(0, 10)], new Vector3(0, position + 20, 0), new Quaternion(0f, 0f, 180, 180));
        Instantiate(Block[UnityEngine.Random.Range(0, 10)], new Vector3(0, position + 40, 0), new Quaternion(0f, 0f, 180, 180));
        Instantiate(Block[UnityEngine.Random.Range(0, 10)], new Vector3(0, position + 60, 0), new Quaternion(0f, 0f, 180, 180));
        Instantiate(Block[UnityEngine.Random.Range(0, 10)], new Vector3(0, position + 80, 0), new Quaternion(0f, 0f, 180, 180));
        Instantiate(Block[UnityEngine.Random.Range(0, 10)], new Vector3(0, position + 100, 0), new Quaternion(0f, 0f, 180, 180));
        Instantiate(Block[UnityEngine.Random.Range(0, 10)], new Vector3(0, position + 120, 0), new Quaternion(0f, 0f, 180, 180));
        Instantiate(Block[UnityEngine.Random.Range(0, 10)], new Vector3(0, position + 140, 0), new Quaternion(0f, 0f, 180, 180));
        Instantiate(Block[UnityEngine.Random.Range(0, 10)], new Vector3(0, position + 160, 0), new Quaternion(0f, 0f, 180, 180));
        Instantiate(Block[UnityEngine.Random.Range(0, 10)], new Vector3(0, position + 180, 0), new Quaternion(0f, 0f, 180, 180));
        Instantiate(Block0, new Vector3(0, position + 200, 0), new Quaternion(0f, 0f, 180, 180));
    }
}
