/*
 * Tree that is replaced by a Deadtree instance on its first hit and notifies a Boss-tagged
 * collider that enters its trigger.
 */
using UnityEngine;

public class TreeDamage : MonoBehaviour
{
    public LayerMask slimeHitmask;
    public bool estacolidindo;

    [Header("Configurações do Morte: ")]
    public GameObject Deadtree;
    private bool isDead;

    /// <summary>
    /// amount is ignored, so any hit kills the tree. isDead stops a second instance from spawning
    /// before Destroy completes.
    /// </summary>
    public void GetHitTree(int amount)
    {
        if(!isDead)
        {
            isDead = true;
            Instantiate(Deadtree, transform.position, transform.rotation);

            Destroy(this.gameObject);
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.tag == "Boss")
        {
            estacolidindo = true;
            
           // The Boss-tagged collider must carry an OrcRedBossAI component.
           other.GetComponent<OrcRedBossAI>().TreeAttack();
        }
    }
}
