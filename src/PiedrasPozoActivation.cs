/*
 * Activates stones from allStones in growing batches, waiting time seconds before each pass, and
 * starts another pass until the last stone is active.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PiedrasPozoActivation : MonoBehaviour
{
    public List<GameObject> allStones;
    public int cantidadActivar;
    public float time;
    public int count;

    void Start()
    {
        StartCoroutine(ActiveStoines());
    }

    public IEnumerator ActiveStoines()
    {
        yield return new WaitForSeconds(time);        

        // Example: cantidadActivar 3 and count 0 activate stones 0 to 2 and leave count at 2; the
        // next pass targets 5 stones, then 9, until the last stone is reached.
        cantidadActivar = count + cantidadActivar;       

        for (int i = 0; i < cantidadActivar; i++)
        {
            allStones[i].SetActive(true);
            count = i;
            
            if (allStones[allStones.Count - 1].activeSelf)
            {
                break;
            }           
        }

        if (!allStones[allStones.Count - 1].activeSelf)
        {
            StartCoroutine(ActiveStoines());
        }
    }
}
