/*
 * Switches between a default camera CamA, a zone camera CamB and extra cameras. Standing in a
 * trigger zone tagged "Can Trigger" turns on CamB and sets CanTrigger, which setCameraGame reads
 * to know which base camera to bring back.
 */
using UnityEngine;

public class DymCameras : MonoBehaviour
{
    [Header("Cameras")]
    public GameObject CamA;
    public GameObject CamB;
    public bool CanTrigger;
    public GameObject[] Camextras;

    private void OnTriggerEnter(Collider other)
    {
        switch (other.gameObject.tag)
        {
            case "Can Trigger":              
                    CamB.SetActive(true);
                    CanTrigger = true;    
                break;
        }
    }

    private void OnTriggerExit(Collider other)
    {
        switch (other.gameObject.tag)
        {
            case "Can Trigger":
                    CamB.SetActive(false);
                    CanTrigger = false;                
                break;
        }
    }

    /// <summary>
    /// Turning an extra camera on hides both base cameras. Turning it off restores CamB inside the
    /// zone or CamA outside it. Example: outside the zone, (1, false) hides Camextras[1] and shows
    /// CamA.
    /// </summary>
    public void setCameraGame(int camera, bool estado)
    {
        switch (CanTrigger)
        {
            case true:               
                    Camextras[camera].SetActive(estado);
                    CamB.SetActive(!estado);
                    CamA.SetActive(false);                
                break;
            default:                
                    Camextras[camera].SetActive(estado);
                    CamB.SetActive(false);
                    CamA.SetActive(!estado);               
                break;
        }    
    }



   
}
