/*
 * Grass that takes its standing scale at start. On the first GetHit only, it flattens to a lower
 * scale and emits 30 particles, ignoring the amount.
 */
using UnityEngine;

public class Grass : MonoBehaviour
{
    public ParticleSystem fxHit;
    private bool isHit;

    // Start is called before the first frame update
    void Start()
    {
        transform.localScale = new Vector3(1.3f, 1.8f, 1.9f);
    }

    public void GetHit(int amount)
    {
        if (!isHit)
        {
            isHit = true;
            transform.localScale = new Vector3(1.1f, 0.55f, 1.28f);
            fxHit.Emit(30);
        }
    }
}
