/*
 * Central tuning store that the enemy scripts look up at startup and read each frame. It holds the
 * hit colors, the player's transform and death flag, and per-enemy values for slime, boss and orc:
 * wait times, turn speed, stopping distances for attacking and roaming, damage and hit layers.
 * SlimeAI reads the slime values, the player position and playerIsDead.
 */
using UnityEngine;

public class GameManager : MonoBehaviour
{

    [Header("Config Damega")]
    public Color[] cores;
    
    [Header("Config Player")]
    //Player
    public Transform player;
    public bool playerIsDead;

    [Header("Config Slime")]
    //Slime
    public Transform[] slimeWayPoint;
    public float distanceToAttackSlime ;
    public float distanceToNormalSlime ;
    public float SlimeWaitTime = 5f;
    public float SlimeWaitAlert = 5f;
    public float slimeLookAtSpeed = 2f;
    public int damegaSlime = 10;
    public LayerMask slimeHitmask;

    [Header("Config Boss")]
    //BOSS BODY
    public float bossWaitTime = 5f;
    public float bossWaitAlert = 5f;
    public float bossLookAtSpeed = 2f;
    public float distanceToAttackBoss;
    public float distanceToNormalBoss ;
    public int damegaBoss = 20;
    public LayerMask bossHitmask;

    //ORC BODY
    [Header("config Orc Normal")]
    public float orcWaitTime = 5f;
    public float orcWaitAlert = 5f;
    public float orcLookAtSpeed = 2f;
    public float distanceToAttackOrc;
    public float distanceToNormalOrc;
    public int damegaOrc = 10;
    public int damegaOrcBig = 30;
    public LayerMask orcHitmask;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    /// <summary>
    /// Sets the shared death flag, which SlimeAI checks every frame to leave its chase states and
    /// in its triggers.
    /// </summary>
    public void PlayerIsDead(bool estado)
    {
        playerIsDead = estado;
    }
}
