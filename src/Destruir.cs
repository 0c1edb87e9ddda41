/*
 * Makes a block break apart at a random time once the player gets close. Start picks a
 * whole-second lifetime from 30 to 44 and turns on the light-indication animator only for the
 * LuzSegunTiempoDeDestruccion type. While the player is within
 * TestimoniosController.instance.distanceForEsfera, Update starts a countdown coroutine. After the
 * lifetime, that coroutine replaces the block with destroyedVersion and a sphere, parents both
 * under lugarDeIntancia, and passes the sphere this block's audio source so its light follows the
 * same sound.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Destruir : MonoBehaviour
{
    [Header("Prefabs")]
    public DestructionType myBlockColor;
    public GameObject destroyedVersion;
    public GameObject esfera;
    public GameObject lugarDeIntancia;
    public LightAccordingAudio myLightAccordingAudio;
    GameObject player;
    int timeToDestoy;

    [Header("Animator")]
    public Animator roca_lightIndication;
    float timeToDestoySave;
    void Start()
    {
        timeToDestoy = Random.Range(30, 45);
        timeToDestoySave = timeToDestoy;
        player = GameObject.FindGameObjectWithTag("Player");

        if (myBlockColor == DestructionType.LuzSegunTiempoDeDestruccion)
        {
            roca_lightIndication.enabled = true;
            // The third argument sets the starting point of the animation on layer 0.
            roca_lightIndication.Play("Roca_light indication", 0, 10);
        }
        else
        {
            roca_lightIndication.enabled = false;
        }
    }

    void Update()
    {
        if (Vector3.Distance(player.transform.position, transform.position) <= TestimoniosController.instance.distanceForEsfera)
        {
            StartCoroutine(TimeDestoyInstanceEsfera());
        }
    }

    void DestoyInstanceEsfera()
    {
        Instantiate(destroyedVersion, transform.position, transform.rotation).transform.SetParent(lugarDeIntancia.transform);
        // The new sphere reads loudness from this block's audio source, so its light keeps
        // reacting after the block is destroyed.
        GameObject mySphere = Instantiate(esfera, transform.position, transform.rotation);
        mySphere.GetComponent<LightAccordingAudio>().GetSphereAudioSource(myLightAccordingAudio.myAudioSource);
        mySphere.transform.SetParent(lugarDeIntancia.transform);
        Destroy(gameObject);
    }

    IEnumerator TimeDestoyInstanceEsfera()
    {
        timeToDestoySave -= Time.deltaTime;
        // The remaining fraction of the lifetime sets the animation position; e.g. a lifetime of
        // 40 with 10 s taken off gives 30/40 = 0.75.
        float normalice = Mathf.Clamp(timeToDestoySave / timeToDestoy, 0, timeToDestoy);
        roca_lightIndication.Play("Roca_light indication", 0, normalice);


        yield return new WaitForSeconds(timeToDestoy);
        DestoyInstanceEsfera();
    }
}
