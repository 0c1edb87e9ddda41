/*
 * Drives the end of the descent from the player's height each frame. At or below 7740 it calls
 * MapPartsController's EndZone. At or below 5700 it runs LastPart, which plays the impact sound,
 * shows the four plates and hides the intermediate map part; 30 seconds later it marks the game
 * done and lets the final menu offer a reset.
 */
using Cinemachine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Video;

public class OnTriggerEnterWithSound : MonoBehaviour
{

    public static OnTriggerEnterWithSound instance;

    //BBDD
    public bool gameIsDone;
    //------------------------------------------



    public GameObject player_Nico;
    /// <summary>
    /// Makes LastPart a one-shot, since Update keeps calling it every frame below 5700.
    /// </summary>
    private bool lastPart;

    public AudioSource golpeContraSsuelo;
    public GameObject placa1, placa2, placa3, placa4;

	private void Awake()
	{
        instance = this;
	}

	void Start()
	{
        // The plates stay hidden until LastPart shows them.
        placa1.SetActive(false);
        placa2.SetActive(false);
        placa3.SetActive(false);
        placa4.SetActive(false);
    }

	void Update()
    {
        if (player_Nico.transform.position.y <= 7740)
        {
            // Called on every frame while the player is below this height, not just once.
            MapPartsController.instance.EndZone();
        }

		if (player_Nico.transform.position.y <= 5700)
        {
            LastPart();
        }        
    }

    public void LastPart()
	{
        if(!lastPart)
		{
            golpeContraSsuelo.Play();
            placa1.SetActive(true);
            placa2.SetActive(true);
            placa3.SetActive(true);
            placa4.SetActive(true);
            MapPartsController.instance.ActiveDesactivePartIntermedio(false);
            StartCoroutine(MostrarMenu());
            lastPart = true;
		}
	}

    IEnumerator MostrarMenu()
    {
        // This wait uses scaled time, so a timeScale of zero also halts it.
        yield return new WaitForSeconds(30f);
        gameIsDone = true;
        CanvasMenuController.instance.OnOffTextResetGame(true);
        CanvasMenuController.instance.canvasMenuFinalIsOn = true;
        Debug.Log("termino el juego, se puede reiniciar");
        //Aca habilito lo segundo del canvas
    }

   
}
