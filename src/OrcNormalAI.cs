/*
 * Runs one enemy as a state machine on its NavMeshAgent and Animator, reading timings, distances,
 * waypoints, damage values, the player transform and the player-dead flag from the scene's
 * GameManager. ChangeState enters a state: it stops every coroutine on the component, aims the
 * agent and starts that state's timed coroutine if it has one, and that coroutine later picks the
 * next state, often through the weighted roll in StayStill. Each frame Update calls StateManager,
 * which keeps FOLLOW, FURY and WHAT steering at the player and starts the attack wind-up once the
 * agent halts in range. Trigger events move the idle-type states to ALERT, and GetHit sends a
 * living enemy to FURY or starts its death.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public class OrcNormalAI : MonoBehaviour
{
    /// <summary>
    /// Found once in Start by a scene search; every state reads from it, so a scene without a
    /// GameManager fails on first use.
    /// </summary>
    private GameManager _gamemanager;
    private NavMeshAgent agent;
    private Vector3 destinations;
    /// <summary>
    /// Player position saved when the player leaves the trigger; EXPLORE walks the agent there, and
    /// it stays Vector3.zero until the first exit.
    /// </summary>
    private Vector3 whatIsVisiblePlayer;
    /// <summary>
    /// Index of the waypoint rolled on entering PATROL.
    /// </summary>
    private int idwaypoints;
    /// <summary>
    /// Set to 1 by the FOLLOW branch and 2 by the FURY branch of StateManager, then passed through
    /// WAITATTACK; ATTACK reads it to return to the chase state the attack came from.
    /// </summary>
    private int tipodeataque;
    /// <summary>
    /// Last waypoint taken; starting at 20 makes the first roll count as new unless it lands on
    /// index 20.
    /// </summary>
    private int Pontoatual = 20;
    private Animator anim;

    /// <summary>
    /// With isStatePlay on and isFuryOrc off, Start re-enters this Inspector value through
    /// ChangeState.
    /// </summary>
    public enemyState state = enemyState.IDLE;
    public ParticleSystem fxHit;
    /// <summary>
    /// Both switches are read once by OrcControlMethod, where isFuryOrc takes priority and sends
    /// the enemy straight to FURY.
    /// </summary>
    public bool isStatePlay;
    public bool isFuryOrc;

    /// <summary>
    /// GetHit lowers HP and kills at zero or below, so 30 takes three hits of 10.
    /// </summary>
    [Header("Config Enemy")]
    public int HP = 30;
    /// <summary>
    /// True for the length of ATTACK; while set, StateManager skips its chase switch so the halt
    /// ATTACK gave the agent holds.
    /// </summary>
    private bool isAttackPlayer = false;
    private bool isdead = false;
    private bool isWalk;
    /// <summary>
    /// Set by a surviving hit and cleared after an attack or a FOLLOW cycle; it raises the swing
    /// odds in ATTACK and keeps isWhat on while standing in range.
    /// </summary>
    public bool isAlert = false;
    private bool isWhat;
    /// <summary>
    /// Marks a running WAITATTACK wind-up so StateManager does not start a second one while the
    /// agent stands in range.
    /// </summary>
    private bool isAttack;
    /// <summary>
    /// Whether the player is inside this object's trigger; Alert and FOLLOW read it to choose
    /// between chasing and giving up.
    /// </summary>
    private bool Visibleplayer = false;

    [Header("Config Damege Enemy")]
    public Transform hitBox;
    [Range(0.2f, 1)]
    public float hitRange = 0.5f;

    //STARTS
    private void Start()
    {
        // Components are fetched before OrcControlMethod because ChangeState uses the agent and
        // GameManager at once.
        _gamemanager = FindObjectOfType(typeof(GameManager)) as GameManager;
        anim = GetComponent<Animator>();
        agent = GetComponent<NavMeshAgent>();

        OrcControlMethod(isFuryOrc);
    }
    private void Update()
    {
        // Once dead, states and animator flags are no longer driven; Died removes the object 2.5
        // seconds later.
        if (!isdead)
        {
            StateManager();

            // The animator's isWalk is recomputed from the agent's intended velocity after
            // StateManager runs, so it follows actual movement.
            if (agent.desiredVelocity.magnitude >= 0.1f)
            {
                isWalk = true;
            }
            else
            {
                isWalk = false;
            }

            anim.SetBool("isWalk", isWalk);
            anim.SetBool("isWhat", isWhat);
        }
    }

    //CONTROLLERS
    IEnumerator Died()
    {
        Debug.Log("ESTOU MORTO");
        // Set before the first yield, so it takes effect inside the StartCoroutine call;
        // ChangeState then returns early, cannot stop this coroutine, and destruction still
        // follows.
        isdead = true;
        yield return new WaitForSeconds(2.5f);
        Destroy(this.gameObject);
    }
    IEnumerator Patrel()
    {
        Debug.Log("ESTOU PATROL");
        // Waits until the path is computed and fully walked; a roll of 0 to 20 out of 0 to 99 (21
        // percent) then patrols to another waypoint, otherwise the enemy idles.
        yield return new WaitUntil(() => !agent.pathPending && agent.remainingDistance <= 0);
        StayStill(20, enemyState.PATROL, enemyState.IDLE);
    }
    IEnumerator EXPLORE()
    {
        Debug.Log("ESTOU EXPLORE");
        // After arriving at the last exit point it plays isWhat for orcWaitTime, then patrols on a
        // 91 percent roll or idles.
        yield return new WaitUntil(() => !agent.pathPending && agent.remainingDistance <= 0);
        isWhat = true;
        yield return new WaitForSeconds(_gamemanager.orcWaitTime);
        isWhat = false;
        StayStill(90, enemyState.PATROL, enemyState.IDLE);
    }
    IEnumerator Idle()
    {
        Debug.Log("ESTOU IDLE");
        // After orcWaitTime a 51 percent roll starts a patrol; otherwise IDLE is entered again,
        // restarting this wait.
        yield return new WaitForSeconds(_gamemanager.orcWaitTime);
        StayStill(50, enemyState.PATROL, enemyState.IDLE);
    }
    IEnumerator Alert()
    {
        Debug.Log("ESTOU ALERTA");
        // The agent stays halted while StateManager turns the enemy toward the player; afterward
        // it chases if the player is still in the trigger, else walks to the last exit point.
        yield return new WaitForSeconds(_gamemanager.orcWaitAlert);
        if (Visibleplayer)
        {
            ChangeState(enemyState.FOLLOW);
        }
        else
        {
            ChangeState(enemyState.EXPLORE);
        }
    }
    IEnumerator FOLLOW()
    {
        // ChangeState clears isAttack just before starting this coroutine, so the check passes on
        // entry.
        if (!isAttack)
        {
            Debug.Log("ESTOU FOLLOW");
            // Every 6 seconds the chase is re-entered while the player stays in the trigger, which
            // also stops any wind-up under way; once the player is out, a 51 percent roll idles,
            // otherwise patrols.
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
        // isAttack blocks a second wind-up for the 5 seconds; estado records which chase state
        // ATTACK returns to.
        isAttack = true;
        tipodeataque = estado;
        Debug.Log("ESTOU ESPERANDO PARA ATTACK");
        yield return new WaitForSeconds(5);
        isAttack = false;

        // If the agent is no longer in range, nothing changes: the chase goes on and StateManager
        // starts a new wind-up when it halts in range again.
        if (agent.remainingDistance <= agent.stoppingDistance)
        {
            ChangeState(enemyState.WHAT);
        }
    }
    IEnumerator ATTACK()
    {
        // Halts the agent at its own position for the swing; isAttackPlayer also stops
        // StateManager from re-targeting the player.
        agent.stoppingDistance = _gamemanager.distanceToAttackOrc;
        destinations = transform.position;
        agent.destination = destinations;
        Debug.Log("ESTOU ATTACK");
        isAttack = false;
        isAttackPlayer = true;
        // RAND gives 0 to 99, so an alerted enemy plays Swing Attack on 71 rolls in 100 and a calm
        // one on 21.
        if (isAlert)
        {
            if (RAND() <= 70)
            {
                anim.SetTrigger("Swing Attack");
            }
            else
            {
                anim.SetTrigger("Attack");
            }
        }
        else
        {
            if (RAND() <= 20)
            {
                anim.SetTrigger("Swing Attack");
            }
            else
            {
                anim.SetTrigger("Attack");
            }
        }
        yield return new WaitForSeconds(2.5f);
        isAlert = false;
        isAttackPlayer = false;

        // Any value other than 1 or 2 leaves the enemy in WHAT, which only keeps steering toward
        // the player.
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
    
    public void GetHit(int amount)
    {
        // Damage after death is ignored; a surviving hit enters FURY, whose ChangeState stops
        // ATTACK or a wind-up in progress.
        if (!isdead)
        {
            HP -= amount;

            // Example: HP 30 hit for 10 twice leaves 10 and FURY; a third hit reaches 0 and starts
            // Died.
            if (HP > 0)
            {
                isAlert = true;
                isAttackPlayer = false;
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
    public void StateManager()
    {
        // Clears an attack wind-up flag left over in a state that does not chase.
        if (state != enemyState.FURY && state != enemyState.FOLLOW)
        {
            if(isAttack)
            {
                isAttack = false;
            }
        }

        // While the player is dead, a chase state is left on the same frame by a 51 percent roll
        // to IDLE, otherwise PATROL; neither is a chase state, so this fires once.
        if (_gamemanager.playerIsDead)
        {
            if (state == enemyState.FURY || state == enemyState.FOLLOW || state == enemyState.WHAT)
            {
                StayStill(50, enemyState.IDLE, enemyState.PATROL);
            }
        }

        // Skipped during ATTACK so the agent keeps the halt ATTACK set.
        if (!isAttackPlayer)
        {
            switch (state)
            {
                case enemyState.ALERT:
                    LookAT();
                    break;
                // FOLLOW and FURY differ here only in the value stored in tipodeataque: each frame
                // they re-target the player, turn toward it, and once the agent stops within
                // stopping distance start a wind-up tagged with that value.
                case enemyState.FOLLOW:
                    destinations = _gamemanager.player.position;
                    agent.stoppingDistance = _gamemanager.distanceToAttackOrc;
                    agent.destination = destinations;
                    LookAT();
                    tipodeataque = 1;

                    if (agent.desiredVelocity.magnitude >= 0.1f)
                    {
                        isWhat = false;
                        isWalk = true;
                    }
                    else
                    {
                        if (agent.remainingDistance <= agent.stoppingDistance && !isAttack)
                        {
                            StartCoroutine("WAITATTACK", 1);
                        }

                        if (isAlert)
                        {
                            isWhat = true;
                        }
                        else
                        {
                            isWhat = isAlert;
                            isWalk = false;
                        }
                    }
                    break;

                case enemyState.FURY:
                    destinations = _gamemanager.player.position;
                    agent.stoppingDistance = _gamemanager.distanceToAttackOrc;
                    agent.destination = destinations;
                    LookAT();
                    tipodeataque = 2;

                    if (agent.desiredVelocity.magnitude >= 0.1f)
                    {
                        isWhat = false;
                        isWalk = true;
                    }
                    else
                    {
                        if (agent.remainingDistance <= agent.stoppingDistance && !isAttack)
                        {
                            StartCoroutine("WAITATTACK", 2);
                        }

                        if (isAlert)
                        {
                            isWhat = true;
                        }
                        else
                        {
                            isWhat = isAlert;
                            isWalk = false;
                        }
                    }
                    break;
                // WHAT only keeps steering; the ATTACK coroutine started on entering WHAT picks
                // the next state.
                case enemyState.WHAT:
                    destinations = _gamemanager.player.position;
                    agent.stoppingDistance = _gamemanager.distanceToAttackOrc;
                    agent.destination = destinations;
                    break;
                default: break;
            }
        }
    }
    /// <summary>
    /// Stopping every coroutine first means the old state's coroutine never completes after the
    /// switch; a dead enemy keeps its state.
    /// </summary>
    void ChangeState(enemyState newstate)
    {
        if (isdead)
        {
            return;
        }
    
        StopAllCoroutines();
        state = newstate;
        // A stopped wind-up can no longer clear its flag.
        isAttack = false;

        switch (state)
        {
            // IDLE and ALERT halt the agent by targeting its own position.
            case enemyState.IDLE:
                agent.stoppingDistance = _gamemanager.distanceToNormalOrc;
                destinations = this.transform.position;
                agent.destination = destinations;
                StartCoroutine("Idle");
                break;
            case enemyState.ALERT:
                agent.stoppingDistance = _gamemanager.distanceToNormalOrc;
                destinations = this.transform.position;
                agent.destination = destinations;
                isWhat = false;
                StartCoroutine("Alert");
                break;
            case enemyState.EXPLORE:
                agent.stoppingDistance = _gamemanager.distanceToNormalOrc;
                agent.destination = whatIsVisiblePlayer;
                StartCoroutine("EXPLORE");
                break;
            case enemyState.WHAT:
                destinations = _gamemanager.player.position;
                agent.stoppingDistance = _gamemanager.distanceToAttackOrc;
                agent.destination = destinations;
                StartCoroutine("ATTACK");
                break;
            case enemyState.PATROL:
                // The int overload of Random.Range excludes its upper bound, so the index fits the
                // array; an empty array makes the lookup throw.
                idwaypoints = Random.Range(0, _gamemanager.slimeWayPoint.Length);
                destinations = _gamemanager.slimeWayPoint[idwaypoints].position;

                if (idwaypoints != Pontoatual || _gamemanager.slimeWayPoint.Length <= 1)
                {
                    Pontoatual = idwaypoints;
                    agent.stoppingDistance = _gamemanager.distanceToNormalOrc;
                    agent.destination = destinations;
                    StartCoroutine("Patrel");
                }
                else
                {
                    // Rolling the current waypoint again recurses until a different index comes
                    // up; a single waypoint is taken again above instead.
                    ChangeState(enemyState.PATROL);
                }
                break;
            case enemyState.FOLLOW:
                destinations = _gamemanager.player.position;
                agent.stoppingDistance = _gamemanager.distanceToAttackOrc;
                agent.destination = destinations;
                StartCoroutine("FOLLOW");
                break;
            // FURY starts no coroutine; it lasts until a wind-up leads to an attack, a hit
            // re-enters it, or the player's death moves the enemy on.
            case enemyState.FURY:
                destinations = _gamemanager.player.position;
                agent.stoppingDistance = _gamemanager.distanceToAttackOrc;
                agent.destination = destinations;
                break;
            default: break;
        }
    }

    public void OrcControlMethod(bool control)
    {
        // With neither switch set no state is entered, so the enemy waits in its Inspector state
        // without a coroutine until the trigger or a hit changes it.
        if (control)
        {
            ChangeState(enemyState.FURY);
        }
        else
        {
            if (isStatePlay)
            {
                ChangeState(state);
            }
        }
    }
    private void StayStill(int condition, enemyState Original, enemyState NewState)
    {
        // condition is an inclusive cutoff on RAND's 0 to 99, so Original is chosen with
        // (condition + 1) percent odds; 50 gives 51 percent.
        if (RAND() <= condition)
        {
            ChangeState(Original);
        }
        else
        {
            ChangeState(NewState);
        }
    }
    private int RAND()
    {
        return Random.Range(0, 100);
    }
    void LookAT()
    {
        // The direction keeps its vertical part, so height differences tilt the enemy; at speed 5
        // and 60 frames per second each call covers about 8 percent of the remaining angle.
        Quaternion rotation = Quaternion.LookRotation((_gamemanager.player.position - transform.position).normalized);
        transform.rotation = Quaternion.Slerp(transform.rotation, rotation, _gamemanager.orcLookAtSpeed * Time.deltaTime);
    }
    void OnTriggerEnter(Collider other)
    {
        // Only idle-type states react, so a player entering during a chase or attack leaves
        // Visibleplayer unchanged.
        if (other.gameObject.tag == "Player" && !_gamemanager.playerIsDead)
        {
            if (state == enemyState.IDLE || state == enemyState.PATROL || state == enemyState.EXPLORE)
            {
                ChangeState(enemyState.ALERT);
                Visibleplayer = true;
            }
        }
    }
    void OnTriggerExit(Collider other)
    {
        // Exit is handled in every state, so Visibleplayer can turn false mid-chase and the next
        // FOLLOW check gives up.
        if (other.gameObject.tag == "Player" && !_gamemanager.playerIsDead)
        {
            Visibleplayer = false;
            whatIsVisiblePlayer = _gamemanager.player.position;
        }
    }

    //Damege

    public void EventDamageOrcNormal()
    {
        // Every collider on orcHitmask inside the sphere receives GetHit with damegaOrc, once per
        // collider, so an object with two colliders in range is hit twice; DontRequireReceiver
        // skips colliders without a handler.
        Collider[] hit = Physics.OverlapSphere(hitBox.position, hitRange, _gamemanager.orcHitmask);
        foreach (Collider other in hit)
        {
            other.gameObject.SendMessage("GetHit", _gamemanager.damegaOrc, SendMessageOptions.DontRequireReceiver);
        }
    }
    public void EventDamageOrcBig()
    {
        // Same sweep as above, sending damegaOrcBig.
        Collider[] hit = Physics.OverlapSphere(hitBox.position, hitRange, _gamemanager.orcHitmask);
        foreach (Collider other in hit)
        {
            other.gameObject.SendMessage("GetHit", _gamemanager.damegaOrcBig, SendMessageOptions.DontRequireReceiver);
        }
    }

    void OnDrawGizmosSelected()
    {
        // Drawn only while the object is selected in the editor, and skipped until hitBox is
        // assigned.
        if (hitBox != null)
        {
            Gizmos.color = Color.red;
            Gizmos.DrawWireSphere(hitBox.position, hitRange);
        }
    }

}
