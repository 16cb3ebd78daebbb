/*
 * Opens the Doors animator while the player is inside this trigger and closes it on exit, playing
 * a sound each time.
 */
using UnityEngine;

public class abrePlat : MonoBehaviour
{
    public Animator Doors;
    public GameObject gameSound;

    private void OnTriggerEnter(Collider hit)
    {
        if(hit.gameObject.tag== "Player")
        {
            this.SoundEffects();
            Doors.SetBool("Open", true);
        }

    }
    private void OnTriggerExit(Collider hit)
    {
        if (hit.gameObject.tag == "Player")
        {
            this.SoundEffects();
            Doors.SetBool("Open", false);
        }

    }

    /// <summary>
    /// Spawns the sound prefab at this object and destroys it after 9 seconds.
    /// </summary>
    public void SoundEffects()
    {
        GameObject obj = Instantiate(gameSound, transform.position, transform.rotation);
        Destroy(obj, 9);
    }
}
