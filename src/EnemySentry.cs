/*
 * Starts a sentry's animation on request. Start caches the Animator of enemyControlle and
 * ActiveAnimation sets its Active bool, so ActiveAnimation must not run before Start.
 */
using UnityEngine;

public class EnemySentry : MonoBehaviour
{
    public GameObject enemyControlle;
    Animator anim;
    bool isActive;
    // Start is called before the first frame update
    void Start()
    {
        this.anim = enemyControlle.GetComponent<Animator>();
    }

    public void ActiveAnimation(bool active)
    {
        Debug.Log("ESTA ATIVANDO A ANIMAÇÂO!!");
        this.isActive = active;
        this.anim.SetBool("Active", this.isActive);
    }
}
