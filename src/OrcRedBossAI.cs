/*
 * Runs the boss as a state machine on its NavMeshAgent and Animator, using the boss's own
 * GameManager distances, timings and damage. ChangeState stops all coroutines, resets isAlert and
 * isAttack, aims the agent and starts the new state's coroutine, which later picks the next state,
 * often through the weighted roll in StayStill. Update passes isAttackPlayer into StateManager,
 * which pauses re-targeting during attacks and otherwise chases in FOLLOW, FURY and WHAT, starting
 * a wind-up once the agent stops in range. Attacks pick an animation variant through an integer
 * parameter, hits are counted to choose a heavy or light reaction, and a separate tree attack runs
 * alongside the current state.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public class OrcRedBossAI : MonoBehaviour
{
    private GameManager _gamemanager;
    private NavMeshAgent agent;
    private Vector3 destinations;
    /// <summary>
    /// Player position saved on trigger exit and used as the EXPLORE target; Vector3.zero until the
    /// first exit.
    /// </summary>
    private Vector3 whatIsVisiblePlayer;
    private int idwaypoints;
    /// <summary>
    /// Set to 1 in FOLLOW and 2 in FURY by StateManager; ATTACK and TREEATTACK read it to pick the
    /// state to return to.
    /// </summary>
    private int tipodeataque;
    /// <summary>
    /// Last waypoint taken; starting at 20 makes the first roll count as new unless it lands on
    /// index 20.
    /// </summary>
    private int Pontoatual = 20;
    private Animator anim;

    public enemyState state = enemyState.IDLE;
    public ParticleSystem fxHit;
    public bool isStatePlay;
    /// <summary>
    /// Read once by BossControlMethod, where it takes priority over isStatePlay.
    /// </summary>
    public bool isFuryBoss;
    /// <summary>
    /// DAMAGE recolours the Renderer on this object.
    /// </summary>
    [Header("Config Boss Body Enemy")]
    public GameObject bossBody;

    /// <summary>
    /// Example: 30 HP survives two hits of 10 and dies on the third.
    /// </summary>
    [Header("Config Enemy")]
    public int HP = 30;
    private bool isdead = false;
    private bool isWalk;
    /// <summary>
    /// True in ALERT and while standing still in a chase, false after any other state change and
    /// while moving.
    /// </summary>
    private bool isAlert = false;
    private bool isWhat;
    private bool isAttack;
    private bool isAttackPlayer = false;
    private bool Visibleplayer = false;
    /// <summary>
    /// Hits since the last heavy reaction; reset to 0 on every third hit.
    /// </summary>
    private int contador = 0 ;

    [Header("Config Damege Enemy")]
    public Transform hitBox;
    [Range(0.2f, 4)]
    public float hitRange = 0.5f;
    /// <summary>
    /// Each particle event emits a single particle from one of these systems.
    /// </summary>
    public ParticleSystem fxHitAttack;
    public ParticleSystem fxHitAttack2;
    /// <summary>
    /// Second damage sphere, used only by EventDamageBossBig and drawn green in the editor.
    /// </summary>
    public Transform hitBox2;
    [Range(0.2f, 4)]
    public float hitRange2 = 0.5f;
    /// <summary>
    /// Spawn pose and prefab for EventParticlesExplosions.
    /// </summary>
    public Transform particlePosition;
    public GameObject particleSystemBoss;

    //STARTS
    private void Start()
    {
        // The agent and GameManager must be ready before BossControlMethod, since ChangeState uses
        // both at once.
        _gamemanager = FindObjectOfType(typeof(GameManager)) as GameManager;
        anim = GetComponent<Animator>();
        agent = GetComponent<NavMeshAgent>();

        BossControlMethod(isFuryBoss);
    }
    private void Update()
    {
        if (!isdead)
        {
            // Passing isAttackPlayer makes StateManager skip its chase switch while ATTACK or
            // TREEATTACK runs.
            StateManager(isAttackPlayer);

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
        // Set before the first yield, so ChangeState returns early from here on and cannot stop
        // the removal.
        isdead = true;
        yield return new WaitForSeconds(2.5f);
        Destroy(this.gameObject);
    }
    IEnumerator Patrel()
    {
        Debug.Log("ESTOU PATROL");
        // After the path is fully walked, a 21 percent roll patrols again, otherwise the boss
        // idles.
        yield return new WaitUntil(() => !agent.pathPending && agent.remainingDistance <= 0);
        StayStill(20, enemyState.PATROL, enemyState.IDLE);
    }
    IEnumerator EXPLORE()
    {
        Debug.Log("ESTOU EXPLORE");
        // At the last exit point isWhat plays for bossWaitTime, then a 91 percent roll patrols,
        // otherwise idles.
        yield return new WaitUntil(() => !agent.pathPending && agent.remainingDistance <= 0);
        isWhat = true;
        yield return new WaitForSeconds(_gamemanager.bossWaitTime);
        isWhat = false;
        StayStill(90, enemyState.PATROL, enemyState.IDLE);
    }
    IEnumerator Idle()
    {
        Debug.Log("ESTOU IDLE");
        // After bossWaitTime a 51 percent roll patrols; otherwise IDLE restarts this wait.
        yield return new WaitForSeconds(_gamemanager.bossWaitTime);
        StayStill(50, enemyState.PATROL, enemyState.IDLE);
    }
    IEnumerator Alert()
    {
        Debug.Log("ESTOU ALERTA");
        // After bossWaitAlert the boss chases if the player is still in the trigger, else walks to
        // the last exit point.
        yield return new WaitForSeconds(_gamemanager.bossWaitAlert);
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
        // ChangeState clears isAttack just before starting this, so the check passes on entry.
        if (!isAttack)
        {
            Debug.Log("ESTOU FOLLOW");
            // Every 6 seconds FOLLOW is re-entered while the player stays in range, stopping any
            // wind-up; otherwise a 51 percent roll idles, else patrols.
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
        // isAttack keeps StateManager and TreeAttack from starting another action during the 5
        // seconds.
        isAttack = true;
        tipodeataque = estado;
        Debug.Log("ESTOU ESPERANDO PARA ATTACK");
        yield return new WaitForSeconds(5);
        isAttack = false;

        // Out of range after the wait, the chase simply continues and a new wind-up starts once
        // the agent halts in range again.
        if (agent.remainingDistance <= agent.stoppingDistance)
        {
            ChangeState(enemyState.WHAT);
        }
    }
    IEnumerator ATTACK()
    {
        Debug.Log("ESTOU ATTACK");
        // The agent is not halted here: ChangeState aimed it at the player's position when
        // entering WHAT, and isAttackPlayer stops re-targeting for the 2 seconds.
        isAttack = false;
        isAttackPlayer = true;
        // Variant 1 on a roll of 0 to 50 (51 percent), otherwise variant 3.
        TypeOfAttack(50, 1, 3);
        yield return new WaitForSeconds(2);
        isAttackPlayer = false;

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
    IEnumerator TREEATTACK()
    {
        Debug.Log("ESTOU ATTACK AS ARVORES");

        // isAttack blocks both the wind-up and a second TreeAttack while the agent is halted at
        // its own position for 3 seconds.
        isAttack = true;
        isAttackPlayer = true;
        agent.stoppingDistance = _gamemanager.distanceToNormalBoss;
        destinations = transform.position;
        agent.destination = destinations;
        // Variant 2 on a roll of 0 to 50, otherwise variant 4.
        TypeOfAttack(50, 2, 4);
        yield return new WaitForSeconds(3);

        isAttackPlayer = false;
        isAttack = false;

        // tipodeataque holds the value the last chase state stored; if the boss has never chased
        // it is still 0 and no state is entered.
        if (tipodeataque == 1)
        {
            ChangeState(enemyState.FOLLOW);
        }
        else if(tipodeataque == 2)
        {
            ChangeState(enemyState.FURY);
        }
        else
        {
            Debug.Log("NÃO ESTA FUNCIONANDO");
        }
    }
    public IEnumerator DAMAGE()
    {
        // Alternates cores[1] and cores[0] at 0.2 second steps, ending on cores[0], so cores needs
        // at least two entries; if this runs on this component, a ChangeState stops it at whatever
        // colour was last set.
        bossBody.GetComponent<Renderer>().material.color = _gamemanager.cores[1];
        yield return new WaitForSeconds(0.2f);
        bossBody.GetComponent<Renderer>().material.color = _gamemanager.cores[0];
        yield return new WaitForSeconds(0.2f);
        bossBody.GetComponent<Renderer>().material.color = _gamemanager.cores[1];
        yield return new WaitForSeconds(0.2f);
        bossBody.GetComponent<Renderer>().material.color = _gamemanager.cores[0];
    }
    public void GetHit(int amount)
    {
        if (!isdead)
        {
            HP -= amount;
            // Counted before the HP check, so the fatal hit also increments it.
            contador++;

            if (HP > 0)
            {
                isAttack = false;
                isAttackPlayer = false;
                // Example: hits one and two play GetHitLeve, the third plays Gethit and resets the
                // count to 0.
                if(contador >= 3)
                {
                    anim.SetTrigger("Gethit");
                    contador = 0;
                }
                else
                {
                    anim.SetTrigger("GetHitLeve");
                }
                // Entering FURY through ChangeState stops any ATTACK, TREEATTACK or wind-up in
                // progress.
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
    public void StateManager(bool stopMoviment)
    {
        // As in the regular orc, a flag left over in a state that does not chase is cleared.
        if (state != enemyState.FURY && state != enemyState.FOLLOW)
        {
            if (isAttack)
            {
                isAttack = false;
            }
        }

        // While the player is dead, a chase state is left on the same frame for IDLE (51 percent)
        // or PATROL, so this fires once.
        if (_gamemanager.playerIsDead)
        {
            if (state == enemyState.FURY || state == enemyState.FOLLOW || state == enemyState.WHAT)
            {
                StayStill(50, enemyState.IDLE, enemyState.PATROL);
            }
        }

        if (!stopMoviment)
        {
            switch (state)
            {
                case enemyState.ALERT:
                    LookAT();
                    break;
                // FOLLOW and FURY differ only in the tipodeataque value: both re-target and face
                // the player each frame and start a wind-up tagged with it once the agent stops
                // within stopping distance.
                case enemyState.FOLLOW:
                    destinations = _gamemanager.player.position;
                    agent.stoppingDistance = _gamemanager.distanceToAttackBoss;
                    agent.destination = destinations;
                    LookAT();
                    tipodeataque = 1;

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
                    agent.stoppingDistance = _gamemanager.distanceToAttackBoss;
                    agent.destination = destinations;
                    LookAT();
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
                // WHAT keeps steering at the player; the ATTACK coroutine decides what follows.
                case enemyState.WHAT:
                    destinations = _gamemanager.player.position;
                    agent.stoppingDistance = _gamemanager.distanceToAttackBoss;
                    agent.destination = destinations;
                    break;
                default: break;
            }
        }
    }
    /// <summary>
    /// A dead boss keeps its state; otherwise the stop-all and flag resets leave isAlert true only
    /// when ALERT is entered.
    /// </summary>
    void ChangeState(enemyState newstate)
    {
        if (isdead)
        {
            return;
        }

        StopAllCoroutines();
        state = newstate;
        isAlert = false;
        // A stopped wind-up or tree attack can no longer clear its flag.
        isAttack = false;

        switch (state)
        {
            case enemyState.IDLE:
                agent.stoppingDistance = _gamemanager.distanceToNormalBoss;
                destinations = this.transform.position;
                agent.destination = destinations;
                StartCoroutine("Idle");
                break;
            case enemyState.ALERT:
                agent.stoppingDistance = _gamemanager.distanceToNormalBoss;
                destinations = this.transform.position;
                agent.destination = destinations;
                isAlert = true;
                isWhat = false;
                StartCoroutine("Alert");
                break;
            case enemyState.EXPLORE:
                agent.stoppingDistance = _gamemanager.distanceToNormalBoss;
                // EXPLORE targets whatIsVisiblePlayer, still Vector3.zero if the player has never
                // left the trigger.
                agent.destination = whatIsVisiblePlayer;
                StartCoroutine("EXPLORE");
                break;
            case enemyState.WHAT:
                destinations = _gamemanager.player.position;
                agent.stoppingDistance = _gamemanager.distanceToAttackBoss;
                agent.destination = destinations;
                isAlert = false;
                StartCoroutine("ATTACK");
                break;
            case enemyState.PATROL:
                // The int overload excludes the upper bound, so the index fits the array; an empty
                // array makes the lookup throw.
                idwaypoints = Random.Range(0, _gamemanager.slimeWayPoint.Length);
                destinations = _gamemanager.slimeWayPoint[idwaypoints].position;

                if (idwaypoints != Pontoatual || _gamemanager.slimeWayPoint.Length <= 1)
                {
                    Pontoatual = idwaypoints;
                    agent.stoppingDistance = _gamemanager.distanceToNormalBoss;
                    agent.destination = destinations;
                    StartCoroutine("Patrel");
                }
                else
                {
                    // A repeat of the current waypoint re-enters PATROL for a new roll; with one
                    // waypoint the branch above accepts the repeat.
                    ChangeState(enemyState.PATROL);
                }
                break;
            case enemyState.FOLLOW:
                destinations = _gamemanager.player.position;
                agent.stoppingDistance = _gamemanager.distanceToAttackBoss;
                agent.destination = destinations;
                StartCoroutine("FOLLOW");
                isAlert = false;
                break;
            // FURY starts no coroutine and lasts until a wind-up, a hit or the player's death
            // moves the boss on.
            case enemyState.FURY:
                destinations = _gamemanager.player.position;
                agent.stoppingDistance = _gamemanager.distanceToAttackBoss;
                agent.destination = destinations;
                isAlert = false;
                break;
            default: break;
        }
    }

    public void BossControlMethod(bool control)
    {
        // With neither switch set no state is entered, so the boss waits in its Inspector state
        // until the trigger or a hit.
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
        // condition is an inclusive cutoff on 0 to 99, giving Original (condition + 1) percent
        // odds.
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
    #region PersonalBossFunctions
    /// <summary>
    /// Skipped while isAttack is set; outside FOLLOW and FURY StateManager clears that flag on the
    /// next Update, so there the guard holds only until then.
    /// </summary>
    public void TreeAttack()
    {
        if (!isAttack)
        {
            isAttack = true;
            // Nothing is stopped here, so the tree attack runs alongside the current state's
            // coroutine.
            StartCoroutine("TREEATTACK");
        }
    }
    private void TypeOfAttack(int condition, int typesOfAttacksOriginal, int typesOfAttacksNew)
    {

        // The same Attack trigger fires either way; only the TiposDeAtaque integer differs, with
        // the first value chosen at (condition + 1) percent odds.
        if (RAND() <= condition)
        {
            anim.SetTrigger("Attack");
            anim.SetInteger("TiposDeAtaque", typesOfAttacksOriginal);
        }
        else
        {
            anim.SetTrigger("Attack");
            anim.SetInteger("TiposDeAtaque", typesOfAttacksNew);
        }
    }
    #endregion
    void LookAT()
    {
        // Slerp by bossLookAtSpeed times the frame time turns part of the remaining angle each
        // frame; the vertical part is kept, so height differences tilt the boss.
        Quaternion rotation = Quaternion.LookRotation((_gamemanager.player.position - transform.position).normalized);
        transform.rotation = Quaternion.Slerp(transform.rotation, rotation, _gamemanager.bossLookAtSpeed * Time.deltaTime);
    }
    void OnTriggerEnter(Collider other)
    {
        // Only idle-type states react, so an entry during a chase leaves Visibleplayer unchanged.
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
        // Handled in every state, so the next FOLLOW check can give up mid-chase.
        if (other.gameObject.tag == "Player" && !_gamemanager.playerIsDead)
        {
            Visibleplayer = false;
            whatIsVisiblePlayer = _gamemanager.player.position;
        }
    }

    //Damege

    public void EventDamageBoss()
    {
        // Each collider on bossHitmask inside the first sphere receives GetHit with damegaBoss
        // once per collider; DontRequireReceiver skips colliders without a handler.
        Collider[] hit = Physics.OverlapSphere(hitBox.position, hitRange, _gamemanager.bossHitmask);
        foreach (Collider other in hit)
        {
            other.gameObject.SendMessage("GetHit", _gamemanager.damegaBoss, SendMessageOptions.DontRequireReceiver);
        }
    }

    public void EventParticlesHitBoss()
    {
        fxHitAttack.Emit(1);
    }

    public void EventParticlesHit02Boss()
    {
        fxHitAttack2.Emit(1);
    }

    public void EventParticlesExplosions()
    {
        // Each call spawns a new instance at particlePosition's pose; nothing here removes it.
        Instantiate(particleSystemBoss, particlePosition.transform.position, particlePosition.transform.rotation);
    }

    public void EventDamageBossBig()
    {
        // Uses the second sphere and doubles damegaBoss, so 15 becomes 30.
        Collider[] hit = Physics.OverlapSphere(hitBox2.position, hitRange2, _gamemanager.bossHitmask);
        foreach (Collider other in hit)
        {
            other.gameObject.SendMessage("GetHit", _gamemanager.damegaBoss * 2, SendMessageOptions.DontRequireReceiver);
        }
    }
    public void EventDamageTree()
    {
        Collider[] hit = Physics.OverlapSphere(hitBox.position, hitRange, _gamemanager.bossHitmask);
        foreach (Collider other in hit)
        {
            // Both messages carry the same amount, so an object handling GetHitTree and GetHit
            // takes the damage twice.
            other.gameObject.SendMessage("GetHitTree", _gamemanager.damegaBoss, SendMessageOptions.DontRequireReceiver);
            other.gameObject.SendMessage("GetHit", _gamemanager.damegaBoss, SendMessageOptions.DontRequireReceiver);
        }
    }

    void OnDrawGizmosSelected()
    {
        // Each sphere is drawn only while selected and only when its transform is assigned.
        if (hitBox != null)
        {
            Gizmos.color = Color.red;
            Gizmos.DrawWireSphere(hitBox.position, hitRange);
        }
        if (hitBox2 != null)
        {
            Gizmos.color = Color.green;
            Gizmos.DrawWireSphere(hitBox2.position, hitRange2);
        }
    }

}
