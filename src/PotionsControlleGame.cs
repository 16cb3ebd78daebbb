/*
 * A trigger pickup: when an object tagged Player enters, it plays a sound, adds postionsHealth
 * health or energy potions to the player's stock, and destroys itself.
 */
using UnityEngine;

public class PotionsControlleGame : MonoBehaviour
{
    
    private GameObject sonsgame;
    public AudioClip AudioFire;
    public PotionsModelos tipodepotions;
    public int postionsHealth = 10;

    private void Start()
    {
        sonsgame = GameObject.Find("AudioControlle");
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            // Values other than the two cases do nothing, and the pickup remains.
            switch (tipodepotions)
            {
                case PotionsModelos.HEALTHDRINK:
                    sonsgame.GetComponent<audiocontrolle>().ToqueSFX(AudioFire);
                    Debug.Log("o player pegou " + postionsHealth + " de Poções de Cura!!!!");
                    // The pickup is destroyed even when the load check in SetPointHealthPlayed
                    // refuses it. For example, 10 potions with only 5 load left add nothing, and
                    // the object still disappears.
                    other.GetComponent<Myplayercontrolle>().SetPointHealthPlayed(postionsHealth);
                    Destroy(gameObject);
                    break;
                case PotionsModelos.ENERGYDRINK:
                    sonsgame.GetComponent<audiocontrolle>().ToqueSFX(AudioFire);
                    Debug.Log("o player pegou " + postionsHealth + " de Poções de Energia!!!!");
                    other.GetComponent<Myplayercontrolle>().SetPointEnergyPlayed(postionsHealth);
                    Destroy(gameObject);
                    break;
                    
            }
        }
    }
}
