/*
 * Keeps a light object in step with a post-processing volume and times the player's torch. While
 * ppv.weight is above 0.5 the lights are on, and below it they are off, checked every frame.
 * ActiveFire starts or restarts a countdown coroutine that calls UnequipTorchTime on the player
 * when it ends, and DesactiveFire cancels it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering.PostProcessing;

public class NewFirelight : MonoBehaviour
{
    public PostProcessVolume ppv;
    public GameObject player;
    private SystemControllePlayer controllePlayer;
    public bool activateLights;
    public GameObject lights;
    public float timeLife = 15f;

    private void Start()
    {
        controllePlayer = FindObjectOfType(typeof(SystemControllePlayer)) as SystemControllePlayer;
        if (ppv.weight > 0.5f)
        {
            lights.SetActive(true);
        }
        else
        {
            lights.SetActive(false);
        }
    }

    public void ActiveFire(float timer)
    {
        timeLife = timer;
        // A lifetime still running is replaced by the new one.
        DesactiveFire();
        // StopAllCoroutines in DesactiveFire cancels this wait, so a torch put away by hand never
        // triggers UnequipTorchTime.
        StartCoroutine("Died", timeLife);

    }

    public void DesactiveFire()
    {
        StopAllCoroutines();
    }

    //Desequipa a tocha do player depois do tempo de vida
    public IEnumerator Died(float timer)
    {
        
        Debug.Log("ESTA ESPERADO O TEMPO ACABA!!!");
        yield return new WaitForSeconds(timer);
        Debug.Log("Esta Desequipado");
        player.GetComponent<Myplayercontrolle>().UnequipTorchTime();
        
        
    }



    //Controlle da luz com a Torche Power
    private void Update()
    {
        ControlleLight();
    }

    private void ControlleLight()
    {
        if (ppv.weight > 0.5f)
        {
            lights.SetActive(true);
            activateLights = true;
        }
        // A weight of exactly 0.5 matches neither test, so the lights keep their previous state,
        // whereas Start turns them off at 0.5.
        if (ppv.weight < 0.5f)
        {
            lights.SetActive(false);
            activateLights = false;
        }
    }
}
