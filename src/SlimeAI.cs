/*
 * Slime enemy built as a state machine on a NavMeshAgent. ChangeState stops every running
 * coroutine, runs the new state's entry actions and starts that state's timing coroutine by name.
 * StateManager re-targets the player each frame in FOLLOW, FURY and WHAT. When the player enters
 * the trigger during IDLE, PATROL or EXPLORE, the slime turns ALERT, then follows, or explores
 * where the player left. Stopping near the player starts a wind-up, then WHAT plays the attack and
 * returns to the chase state it came from.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public class SlimeAI : MonoBehaviour
{    
    //SCRIPTS
    private GameManager _gamemanager;
    //NAVMESHAGENT
    private NavMeshAgent agent;
    private Vector3 destinations;
    /// <summary>
    /// Player position recorded when the player leaves the trigger; EXPLORE walks here.
    /// </summary>
    private Vector3 whatIsVisiblePlayer;
    /// <summary>
    /// tipodeataque records which chase started the wind-up, 1 from FOLLOW and 2 from FURY; ATTACK
    /// uses it to pick the state to return to.
    /// </summary>
    private int idwaypoints, tipodeataque;
    public enemyState state;

    //ANIMATIONS
    private Animator anim;

    //FX
    public ParticleSystem fxHit;

    /// <summary>
    /// When false, Start does not call ChangeState, so the serialized state's entry actions and
    /// coroutine don't run until a trigger or hit changes state.
    /// </summary>
    public bool isStatePlay;
    private bool isdead, isWalk, isAlert, isWhat, isAttack, Visibleplayer;

    /// <summary>
    /// Index of the last waypoint picked; the initial 20 cannot match a pick unless there are more
    /// than 20 waypoints, so the first PATROL accepts any pick.
    /// </summary>
    private int Pontoatual =20;

    [Header("Config Enemy")]
    public int HP = 30;
    [Range(0.2f,1f)]
    public float hitRange = 0.5f;

    [Header("Config Damege Enemy")]
    public Transform hitBox;

    // Start is called before the first frame update
    void Start()
    {
        //MANAGER
        _gamemanager = FindObjectOfType(typeof(GameManager)) as GameManager;

        //ANIM
        anim = GetComponent<Animator>();
       
        //NAV
        agent = GetComponent<NavMeshAgent>();

        if (isStatePlay)
        {
            ChangeState(state);
        }
    }
    // Update is called once per frame
    void Update()
    {
        // After death the state machine and animator parameters stop being updated.
        if (!isdead)
        {
            StateManager();
        

            if (agent.desiredVelocity.magnitude >= 0.1f)
            {
                isWalk = true;
            }
            else
            {
                isWalk = false;
            }
            anim.SetBool("isWalk", isWalk);
            anim.SetBool("isAlert", isAlert);
            anim.SetBool("isWhat", isWhat);
        }

    }


    /// <summary>
    /// isdead makes GetHit, ChangeState and Update ignore the slime; the object is destroyed 2.5 s
    /// later.
    /// </summary>
    IEnumerator Died()
    {
        Debug.Log("ESTOU MORTO");
        isdead = true;
        yield return
        new WaitForSeconds(2.5f);
        Destroy(gameObject);
    }

    /// <summary>
    /// After reaching the waypoint, RAND gives 0 to 99, so values 0 to 20 (21%) patrol to a new
    /// waypoint and the other 79% go IDLE.
    /// </summary>
    IEnumerator Patrel()
    {
        Debug.Log("ESTOU PATROL");
        // remainingDistance may read 0 before the path has finished computing, so the wait also
        // needs the path planned.
        yield return new WaitUntil(() => !agent.pathPending && agent.remainingDistance <= 0);        
        StayStill(20,enemyState.PATROL,enemyState.IDLE);
    }

    /// <summary>
    /// Walks to the last seen player position, sets isWhat for SlimeWaitTime, then patrols with 91%
    /// chance (0 to 90) or idles.
    /// </summary>
    IEnumerator EXPLORE()
    {
        Debug.Log("ESTOU EXPLORE");
        yield return new WaitUntil(() => !agent.pathPending && agent.remainingDistance <= 0);
        isWhat = true;
        yield return new WaitForSeconds(_gamemanager.SlimeWaitTime);
        isWhat = false;
        StayStill(90, enemyState.PATROL, enemyState.IDLE);
    }

    /// <summary>
    /// Waits SlimeWaitTime in place, then goes to PATROL with 51% chance, or IDLE again with 49%,
    /// which restarts this wait.
    /// </summary>
    IEnumerator Idle()
    {
        Debug.Log("ESTOU IDLE");
        yield return new WaitForSeconds(_gamemanager.SlimeWaitTime);
        StayStill(50,enemyState.PATROL,enemyState.IDLE);
    }
    /// <summary>
    /// During the wait StateManager's ALERT case turns the slime toward the player; Visibleplayer
    /// is read only afterwards, so a player who left meanwhile sends it to EXPLORE.
    /// </summary>
    IEnumerator Alert()
    {
        Debug.Log("ESTOU ALERTA");
        yield return new WaitForSeconds(_gamemanager.SlimeWaitAlert);
        if (Visibleplayer)
        {
            ChangeState(enemyState.FOLLOW);
        }
        else
        {
            ChangeState(enemyState.EXPLORE);
        }
    }

    /// <summary>
    /// Runs alongside StateManager's chase. The 6 s timer keeps running through a wind-up, and when
    /// it fires, ChangeState stops any pending WAITATTACK. While the player is inside the trigger,
    /// FOLLOW restarts itself; otherwise it goes IDLE (51%) or PATROL (49%).
    /// </summary>
    IEnumerator FOLLOW()
    {
        if (!isAttack)
        {
            Debug.Log("ESTOU FOLLOW");
            yield return new WaitForSeconds(6f);
            isAlert = false;

            if (Visibleplayer)
            {
                ChangeState(enemyState.FOLLOW);
            }
            else
            {
                StayStill(50, enemyState.IDLE, enemyState.PATROL);
            }
        }
    }

    IEnumerator WAITATTACK(int estado) 
    {
        // isAttack stops StateManager from starting another wind-up every frame while this one
        // waits.
        isAttack = true;
        tipodeataque = estado;
        Debug.Log("ESTOU ESPERANDO PARA ATTACK");
        yield return new WaitForSeconds(5f);
        isAttack = false;
        // Strikes only if the slime is still within stopping distance after the wind-up. Otherwise
        // the coroutine ends and the next stop in range winds up again.
        if (agent.remainingDistance <= agent.stoppingDistance)
        {
            ChangeState(enemyState.WHAT);
        }
        
    }

    /// <summary>
    /// Damage is dealt by EventDamageSlime, an animation event, not here; after 2 s the slime
    /// returns to FOLLOW or FURY according to tipodeataque.
    /// </summary>
    IEnumerator ATTACK()
    {
        Debug.Log("ESTOU ATTACK");
        isAttack = false;
        anim.SetTrigger("Attack");
        yield return new WaitForSeconds(2f);
       
        if (tipodeataque == 1)
        {
            ChangeState(enemyState.FOLLOW);
        }
        else if (tipodeataque == 2)
        {
            ChangeState(enemyState.FURY);
        }
        else
        {
            Debug.Log("NÃO ESTA FUNCIONANDO");
           
        }
    }

    /// <summary>
    /// With the default 30 HP and hits of 10, the first two hits leave 20 and 10 and each switches
    /// to FURY; the third reaches 0 and starts Died. Entering FURY stops any running attack
    /// coroutine.
    /// </summary>
    public void GetHit(int amount)
    {
        if (!isdead)
        {
            HP -= amount;
            if (HP > 0)
            {
                anim.SetTrigger("Gethit");
                ChangeState(enemyState.FURY);
                fxHit.Emit(1);
            }
            else
            {
                anim.SetTrigger("Die");
                fxHit.Emit(1);
                StartCoroutine("Died");
            }
        }
    }

    /// <summary>
    /// Per-frame part of the state machine, called from Update while alive.
    /// </summary>
    public void StateManager()
    {
        // Outside the two chase states no wind-up should be pending, so the flag is cleared.
        if (state != enemyState.FURY && state != enemyState.FOLLOW)
        {
            if (isAttack)
            {
                isAttack = false;
            }
        }
        // Once the player is dead, chase states drop to IDLE (51%) or PATROL (49%); those no
        // longer match this check, so it fires once.
        if (_gamemanager.playerIsDead)
        {
            if (state == enemyState.FURY || state == enemyState.FOLLOW || state == enemyState.WHAT)
            {
                StayStill(50, enemyState.IDLE, enemyState.PATROL);
            }
        }
        switch (state)
        {
            case enemyState.ALERT:
                LookAT();
            break;
            case enemyState.FOLLOW:
                destinations = _gamemanager.player.position;
                agent.stoppingDistance = _gamemanager.distanceToAttackSlime;
                agent.destination = destinations;
                LookAT();
                tipodeataque = 1;
                // desiredVelocity falls below 0.1 once the agent is within stopping distance; then
                // the wind-up starts with type 1 and the isAlert animator flag is set.
                if (agent.desiredVelocity.magnitude >= 0.1f)
                {
                    isAlert = false;
                }
                else
                {
                    if (agent.remainingDistance <= agent.stoppingDistance && !isAttack)
                    {
                        StartCoroutine("WAITATTACK", 1);
                    }
                    isAlert = true;
                }
            break;
            case enemyState.FURY:
                destinations = _gamemanager.player.position;
                agent.stoppingDistance = _gamemanager.distanceToAttackSlime;
                agent.destination = destinations;
                LookAT();
                // Same as FOLLOW, but ChangeState starts no timer for FURY, so wind-ups and
                // attacks loop back into FURY until the player or the slime dies.
                tipodeataque = 2;

                if (agent.desiredVelocity.magnitude >= 0.1f)
                {
                    isAlert = false;
                }
                else
                {
                    if (agent.remainingDistance <= agent.stoppingDistance && !isAttack)
                    {
                        StartCoroutine("WAITATTACK", 2);
                    }
                    isAlert = true;
                }
            break;
            // Keeps the destination on the player while ATTACK plays.
            case enemyState.WHAT:
                destinations = _gamemanager.player.position;
                agent.stoppingDistance = _gamemanager.distanceToAttackSlime;
                agent.destination = destinations;
                
            break;
            case enemyState.EXPLORE:
            break;


        }
    }

    private void ChangeState(enemyState newstate)
    {
        if (isdead)
        {
            return;
        }
        // Each state owns at most one coroutine started by name, so stopping them all cancels the
        // previous state's timer before the new one starts.
        StopAllCoroutines();
        state = newstate;
        isAlert = false;
        // A stopped wind-up can no longer clear its flag.
        isAttack = false;

        switch (state)
        {
            case enemyState.IDLE:
                agent.stoppingDistance = _gamemanager.distanceToNormalSlime;
                destinations = transform.position;
                agent.destination = destinations;

                StartCoroutine("Idle");
            break;

            case enemyState.ALERT:
                agent.stoppingDistance = _gamemanager.distanceToNormalSlime;
                destinations = transform.position;
                agent.destination = destinations;
                isAlert = true;
                isWhat = false;
                StartCoroutine("Alert");
               
            break;
            case enemyState.EXPLORE:
                agent.stoppingDistance = _gamemanager.distanceToNormalSlime;
                agent.destination = whatIsVisiblePlayer;
                StartCoroutine("EXPLORE");
                break;

            case enemyState.WHAT:
                destinations = _gamemanager.player.position;
                agent.stoppingDistance = _gamemanager.distanceToAttackSlime;
                agent.destination = destinations;
                isAlert = false;
                StartCoroutine("ATTACK");
            break;
            case enemyState.PATROL:
                // Integer Random.Range excludes the upper bound, so any index is valid; the array
                // needs at least one waypoint. Picking the previous waypoint rerolls by calling
                // ChangeState again, unless there is only one, so with 2 waypoints each try
                // repeats half the time.
                idwaypoints = Random.Range(0, _gamemanager.slimeWayPoint.Length);
                destinations = _gamemanager.slimeWayPoint[idwaypoints].position;

                if (idwaypoints != Pontoatual || _gamemanager.slimeWayPoint.Length <= 1)
                {
                    Pontoatual = idwaypoints;
                    agent.stoppingDistance = _gamemanager.distanceToNormalSlime;
                    agent.destination = destinations;
                    StartCoroutine("Patrel");
                }
                else
                {
                    ChangeState(enemyState.PATROL);
                }
                  
            break;
            case enemyState.FOLLOW:
                destinations = _gamemanager.player.position;
                agent.stoppingDistance = _gamemanager.distanceToAttackSlime;
                agent.destination = destinations;
                StartCoroutine("FOLLOW");
                isAlert = false;
            break;
            case enemyState.FURY:
                destinations = _gamemanager.player.position;
                agent.stoppingDistance = _gamemanager.distanceToAttackSlime;
                agent.destination = destinations;
                isAlert = false;
            break;
        }
    }

    /// <summary>
    /// Chooses Original when RAND() (0 to 99) is at most condition, so condition 50 gives 51%
    /// Original and 49% NewState.
    /// </summary>
    private void StayStill(int condition, enemyState Original, enemyState NewState)
    {
        if (RAND() <= condition)
        {
            ChangeState(Original);
        }
        else
        {
            ChangeState(NewState);
        }
    }
    int RAND()
    {
        return Random.Range(0, 100);
    }

    /// <summary>
    /// Slerp covers a fraction speed × deltaTime of the remaining turn each frame, e.g. 2 × 0.0167
    /// ≈ 3.3% at 60 fps.
    /// </summary>
    private void LookAT()
    {
        Quaternion Rotation = Quaternion.LookRotation((_gamemanager.player.position - transform.position).normalized);
        transform.rotation = Quaternion.Slerp(transform.rotation, Rotation, _gamemanager.slimeLookAtSpeed * Time.deltaTime);
    }
    

    /// <summary>
    /// Only the roaming states react. ChangeState runs first, but Alert reads Visibleplayer only
    /// after its wait, so setting it afterwards still counts.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player"  && !_gamemanager.playerIsDead)
        {
            if(state == enemyState.IDLE || state == enemyState.PATROL || state == enemyState.EXPLORE)
            {
                ChangeState(enemyState.ALERT);
                Visibleplayer = true;
            }
            
        }

        
       
    }

    /// <summary>
    /// Records where the player left so EXPLORE has a target; a false Visibleplayer makes Alert
    /// explore and FOLLOW give up the chase.
    /// </summary>
    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "Player" && !_gamemanager.playerIsDead)
        {
            Visibleplayer = false;
            whatIsVisiblePlayer = _gamemanager.player.position;
        }
        
    }

    // Event Animation
    public void EventDamageSlime()
    {
        // Sends GetHit(damegaSlime) to every collider on slimeHitmask within hitRange of hitBox;
        // objects without a GetHit receiver are skipped without error.
        Collider[] hit = Physics.OverlapSphere(hitBox.position, hitRange, _gamemanager.slimeHitmask);
        foreach (Collider h in hit)
        {
            h.gameObject.SendMessage("GetHit", _gamemanager.damegaSlime, SendMessageOptions.DontRequireReceiver);
        }
    }


    /// <summary>
    /// Draws the attack sphere in the editor when the slime is selected.
    /// </summary>
    private void OnDrawGizmosSelected()
    {
        if (hitBox != null)
        {
            Gizmos.color = Color.red;
            Gizmos.DrawWireSphere(hitBox.position, hitRange);
        }
    }
}
