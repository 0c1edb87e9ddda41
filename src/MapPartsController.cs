/*
 * Switches map sections on and off based on the player's z position relative to this object. Each
 * frame, until EndZone is called, CheckPart1And2 keeps part1 on and turns on part2, the two foot
 * objects and the intermediate part only while the player is below the threshold z. EndZone stops
 * these checks, turns part1 and the foot objects off, and turns part2 on.
 */
using UnityEngine;

public class MapPartsController : MonoBehaviour
{
    public static MapPartsController instance;

    [Header("Parts")]
    public GameObject part1;
    public GameObject partIntermedio;
    public GameObject part2;

    [Header("Player Parts")]
    public GameObject pies1;
    public GameObject pies2;

    [Header("Ditance")]
    public float distanceForCheck;

    GameObject player;

    bool ignore;

    private void Awake()
    {
        instance = this;
    }

    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");
        ActiveDesactivePart1(true);
        ActiveDesactivePart2(false);
    }

    void Update()
    {
        if (!ignore)
        {
            CheckPart1And2();
        }
    }

    public void CheckPart1And2()
    {
        // E.g. this object at z 100 with distanceForCheck 20: a player at z 110 is below 120, so
        // every part shows; at z 130, part2, the feet and the intermediate part are hidden.
        if (player.transform.position.z < gameObject.transform.position.z + distanceForCheck)
        {
            ActiveDesactivePart1(true);
            ActiveDesactivePart2(true);
            ActiveDesactivePartIntermedio(true);
        }
        else
        {
            ActiveDesactivePart1(true);
            ActiveDesactivePart2(false);
            ActiveDesactivePartIntermedio(false);
        }
    }

    public void EndZone()
    {
        ignore = true;
        part1.SetActive(false);
        part2.SetActive(true);
        pies1.SetActive(false);
        pies2.SetActive(false);
    }

    public void ActiveDesactivePart1(bool state)
    {
        part1.SetActive(state);
    }

    /// <summary>
    /// The two foot objects always follow part2's state.
    /// </summary>
    public void ActiveDesactivePart2(bool state)
    {
        part2.SetActive(state);
        pies1.SetActive(state);
        pies2.SetActive(state);
    }

    public void ActiveDesactivePartIntermedio(bool state)
    {
        partIntermedio.SetActive(state);
    }
}
