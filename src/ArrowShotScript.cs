using UnityEngine;

public class ArrowShotScript : MonoBehaviour
{
    public int Dano;
    private SystemControllePlayer controllePlayer;

    // Start is called before the first frame update
    void Start()
    {

        // Damage is read once at spawn, so later upgrades affect only arrows fired afterwards.
        controllePlayer = FindObjectOfType(typeof(SystemControllePlayer)) as SystemControllePlayer;

        this.DamegaArrow(controllePlayer.arrowDamage);
    }

    public void DamegaArrow(int valor)
    {
        Dano = valor;
        // Each arrow takes one from the player's count when it spawns.
        controllePlayer.numberArrows -= 1;
    }

    private void OnTriggerEnter(Collider other)
    {
        // Use layer mask to see if it has the same layer mask.

        if ((1 << other.gameObject.layer & controllePlayer.hitmask) != 0)
        {
            // Only objects whose layer is in hitmask receive GetHit; objects without that method
            // are skipped silently.
            other.gameObject.SendMessage("GetHit", Dano, SendMessageOptions.DontRequireReceiver);
            Debug.Log("Chave Encontrada");
        }
    }
}
