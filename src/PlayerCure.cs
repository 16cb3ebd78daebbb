/*
 * A pickup that reacts when an object tagged Player enters its trigger: it plays a sound, fully
 * restores the player's health or energy according to Tipodeelement, and destroys itself.
 */
using UnityEngine;

public class PlayerCure : MonoBehaviour
{
    private GameObject sonsgame;
    public AudioClip AudioCure;
    public TipoPostions Tipodeelement;
    public int cura = 50;

    private void Start()
    {
        sonsgame = GameObject.Find("AudioControlle");
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            
            switch (Tipodeelement)
            {
                case TipoPostions.CURA:
                    sonsgame.GetComponent<audiocontrolle>().ToqueSFX(AudioCure);
                    Debug.Log("Curou o player!!!!");
                    // Needs a Myplayercontrolle on the entering collider's own GameObject.
                    other.GetComponent<Myplayercontrolle>().HealThePlayedComplet();
                    Destroy(gameObject);
                    break;
                case TipoPostions.ENERGY:
                    sonsgame.GetComponent<audiocontrolle>().ToqueSFX(AudioCure);
                    Debug.Log("Energizou o player!!!!");
                    other.GetComponent<Myplayercontrolle>().EnergyPlayedComplet();
                    Destroy(gameObject);
                    break;
                default:
                    
                    // Any other type only logs, and the pickup stays in the scene.
                    Debug.Log("Não existe este tipo!!!!");
                    break;
            }
        }
    }
}
