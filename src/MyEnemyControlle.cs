using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI; // assegurar this enemies movementment

/// <summary>
/// Enemy state machine driven by coroutines; every state change goes through ChangeState, which
/// stops all running coroutines before starting the next one.
/// </summary>
public class MyEnemyControlle : MonoBehaviour
{
    GameManager _gamemanager;
    Animator anim;

    private int vida;
    public int vidaMax;
    private bool isVisiblePlayer;

    // logics animations: 
    private bool isdead;
    private bool iswalk;
    private bool isAlert;
    private bool isAttack;

    // Sstatus
    public enemyState states;
    [Header("Configurações do Dano: ")]
    public GameObject pointdano;
    public GameObject zonadono;
    bool ativado;

    NavMeshAgent agent;
    Vector3 destiny;
    int idpoint;
    

    // Start is called before the first frame update
    void Start()
    {
        _gamemanager = FindObjectOfType(typeof(GameManager)) as GameManager;
        anim = GetComponent<Animator>();
        agent = GetComponent<NavMeshAgent>();

        // Health starts full each spawn; GetHit counts it down and death happens at zero or
        // below.
        vida = vidaMax;

        // Applies the state set in the Inspector so its coroutine starts on the first frame.
        ChangeState(states);
    }

    // Update is called once per frame
    void Update()
    {
        if (!isdead)
        {
            StateManager();
 
            // Walk animation follows the agent's desired speed, not distance, so a stopped agent
            // with a pending path still reads as idle below 0.1.
            if (this.agent.desiredVelocity.magnitude >= 0.1f)
            {
                this.iswalk = true;
            }
            else
            {
                this.iswalk = false;
            }

            anim.SetBool("Walk", this.iswalk);
            anim.SetBool("Furry", this.isAlert);
        }

    }

    /////// SYSTEM DAMAGE OR HIT 
    public void GetHit(int dano)
    {
        // Once dead, further hits are ignored so the death trigger and destroy timer run only
        // once.
        if (isdead)
        {
            return;
        }


        vida -= dano;

        if (vida <= 0)
        {
            // Clears pending attack and state coroutines so a queued attack cannot fire during the
            // death animation.
            StopAllCoroutines();
            anim.SetTrigger("Dead");
            StartCoroutine("destruiobjeto");
        }
        else
        {
            // Clearing the flag lets ATTACK start again after the hit instead of waiting out its 5
            // second lock.
            isAttack = false;
            ChangeState(enemyState.FURY);
            anim.SetTrigger("Dano");
        }

    }

    // METHOD STATE MACHINE
    void StateManager()
    {

        switch (states)
        {
            case enemyState.FOLLOW:
                destiny = _gamemanager.player.position;
                agent.destination = destiny;
                // This runs every frame while in range, so WAITATTACK can be started many times;
                // each copy waits 5 seconds before rechecking distance.
                if (agent.remainingDistance <= agent.stoppingDistance)
                {
                    StartCoroutine("WAITATTACK");
                }
                break;

            case enemyState.FURY:
                agent.destination = destiny;
                if (agent.remainingDistance <= agent.stoppingDistance)
                {
                    StartCoroutine("WAITATTACK");
                }
                break;
        }
    }

    //method change states 
    void ChangeState(enemyState newstate)
    {

        // Blocks late coroutines or triggers from reviving a dead enemy.
        if (isdead)
        {
            return;
        }

        // Must come before starting the new state coroutine, otherwise the old state's timer would
        // still switch states later. The stopped ATTACK and DanoAttack can no longer clear their
        // flags, so they are cleared here.
        StopAllCoroutines();
        isAttack = false;
        ativado = false;
        states = newstate;

        switch (states)
        {
            case enemyState.IDLE:
                agent.stoppingDistance = 0;
                // Setting the destination to the current position halts the agent in place.
                destiny = transform.position;
                agent.destination = destiny;
                StartCoroutine("IDLE");
                break;

            case enemyState.ALERT:
                isAlert = true;
                destiny = transform.position;
                agent.destination = destiny;
                StartCoroutine("ALERT");
                break;

            case enemyState.PATROL:
                agent.stoppingDistance = 0;
                // Walks to a random waypoint of the shared list.
                idpoint = Random.Range(0, _gamemanager.slimeWayPoint.Length);
                destiny = _gamemanager.slimeWayPoint[idpoint].position;
                agent.destination = destiny;

                StartCoroutine("PATROL");
                break;

            case enemyState.FOLLOW:
                isAlert = false;
                break;

            case enemyState.FURY:
                isAlert = false;
                destiny = transform.position;
                agent.destination = destiny;
                break;

            case enemyState.EXPLORE:

                break;
        }
    }
    //method change states 

    ////// states Coroutine method 
    public IEnumerator IDLE()
    {
        Debug.Log("ESTOU IDLE");
        yield return new WaitForSeconds(_gamemanager.SlimeWaitTime);
        // 50 percent chance (values 0 to 50 of 0 to 99, so 51 in 100) to stay idle, otherwise
        // patrol.
        StayStill(50, enemyState.IDLE, enemyState.PATROL);
    }
    public IEnumerator PATROL()
    {
        Debug.Log("ESTOU PATROL");
        // Waits until the agent has no distance left to travel before rolling the next state.
        yield return new WaitUntil(() => !agent.pathPending && agent.remainingDistance <=0);      
        // Rolls 0 to 99; 70 or less (71 in 100) keeps patrolling, otherwise goes idle.
        StayStill(70, enemyState.PATROL, enemyState.IDLE);
    }
    public IEnumerator ALERT()
    {
        Debug.Log("ESTOU ALERTA");
        yield return new WaitForSeconds(_gamemanager.SlimeWaitAlert);
        this.isAlert = false;

        if (isVisiblePlayer)
        {
            ChangeState(enemyState.FOLLOW);
        }else
        {
            StayStill(50, enemyState.IDLE, enemyState.PATROL);
        }
    }
    public IEnumerator FOLLOW()
    {
        Debug.Log("ESTOU FOLLOW");
        yield return new WaitForSeconds(5);
        this.isAlert = false;

        if (isVisiblePlayer)
        {
            ChangeState(enemyState.FOLLOW);
        }else
        {
            StayStill(50, enemyState.IDLE, enemyState.PATROL);
        }
    }
    public IEnumerator WAITATTACK()
    {
        yield return new WaitForSeconds(5);
        // Attacks only if still within stopping distance after the wait.
        if (agent.remainingDistance <= agent.stoppingDistance)
        {
            StartCoroutine("ATTACK");
        }
            
    }
    public IEnumerator ATTACK()
    {
        // isAttack guards against overlapping attacks; it stays true for 5 seconds after the
        // trigger.
        if (!isAttack)
        {
            isAttack = true;

            anim.SetTrigger("Attak01");

            yield return new WaitForSeconds(5);
            isAttack = false;
        }
    }

    /// <summary>
    /// Called from an animation event on the attack clip to spawn the damage zone.
    /// </summary>
    public void EventAttackEnemy()
    {
        Debug.Log("ESTOU Causando Dano");
        StartCoroutine("DanoAttack");
    }

    public IEnumerator DanoAttack()
    {
        // ativado limits damage zones to one per SlimeWaitTime window.
        if (!ativado)
        {
            ativado = true;
            Debug.Log("esta funcionadno!!");
            Instantiate(zonadono, pointdano.transform.position, pointdano.transform.rotation);
            yield return new WaitForSeconds(_gamemanager.SlimeWaitTime);
            ativado = false;
        }
    }

    ////// states Coroutine method 

    // Random to changes loop IDLE AND PATROL 
    void StayStill(int condition, enemyState Original, enemyState NewState)
    {
        // Random.Range with int bounds excludes the maximum, so RAND gives 0 to 99.
        if(RAND() <= condition)
        {
            ChangeState(Original);

        }else
        {
            ChangeState(NewState);

        }
    }
    int RAND()
    {
        return Random.Range(0, 100);
    }


    // DELAY TIME TO DESTROY OBJECT
    public IEnumerator destruiobjeto()
    {
        // Set before the wait so Update and ChangeState stop acting during the 5 second delay.
        isdead = true;
        destiny = this.gameObject.transform.position;
        agent.destination = destiny;

        yield return new WaitForSeconds(5);
        Destroy(this.gameObject);
    }

    // Trigger to know where is player on zone area
    private void OnTriggerEnter(Collider other) {
        if (other.gameObject.tag == "Player")
        {
            // Only idle or patrolling enemies react to entering the zone; alert, follow and fury
            // only see the player again.
            isVisiblePlayer = true;
            if ((states == enemyState.IDLE) || (states == enemyState.PATROL))
            {
                ChangeState(enemyState.ALERT);
            }
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            isVisiblePlayer = false;

            // Leaving during FOLLOW starts a 5 second check that falls back to idle or patrol if
            // the player is still away.
            if (states == enemyState.FOLLOW)
            {
                StartCoroutine("FOLLOW");
            }
        }
    }


}
