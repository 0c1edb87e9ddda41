/*
 * Switches gm on or off; switching it off also switches gmToActive on when activeOtherGM is set.
 */
using UnityEngine;
using UnityEngine.Events;

public class OnOffGameObject : MonoBehaviour
{
    public bool activeOtherGM;
    public GameObject gm, gmToActive;
    
    public void ActiveGm()
    {
        gm.SetActive(true);
    }
    public void DesactiveGm()
    {
        gm.SetActive(false);
        if(activeOtherGM)
        gmToActive.SetActive(true);
    }
}
