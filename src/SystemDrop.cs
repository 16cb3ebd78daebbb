/*
 * Breakable object that, on its first hit, spawns one random item and a sound object in its place,
 * then removes itself.
 */
using UnityEngine;

public class SystemDrop : MonoBehaviour
{

    public GameObject gameSound;

    [Header("Configurações de Drop: ")]
    public GameObject[] items;

    private bool stop;

    void Start()
    {
        
    }

    public void GetHit()
	{
        if(!stop)
        {
            // Set first so that extra hits before the Destroy takes effect spawn nothing.
            stop = true;
            // With int arguments the upper bound is excluded, so any index from 0 to items.Length
            // - 1 can drop. items must not be empty.
            var select = Random.Range(0, items.Length);

            Instantiate(items[select], gameObject.transform.position, gameObject.transform.rotation);
            SoundEffects();

            Destroy(gameObject);
        }
	}

    public void SoundEffects()
    {
        GameObject sound = Instantiate(gameSound, transform.position, transform.rotation);

        Destroy(sound, 9f);
    }
}
