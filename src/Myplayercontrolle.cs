/*
 * Drives a Unity third-person character. Each frame it applies accumulated gravity, reads the
 * movement axes into a normalized direction, turns the player to face it and moves the
 * CharacterController. It also reads Fire1 and Tab to attack or to toggle the item selected in
 * SystemControlleArms. Life, energy, inventory counts and the shared carry load all live on
 * SystemControllePlayer, and each change is pushed to HealthBar. Equipping freezes input through
 * isEquipPlayer until an equip or unequip event clears it. Attacks, potion effects, footsteps and
 * arrow spawning run from public event methods rather than from Update.
 */
using UnityEngine;

public class Myplayercontrolle : MonoBehaviour
{
    //============================
    //Pegar o componentes Internos
    private CharacterController controller;
    private HealthBar healthPlayer;
    private SystemControlleArms systemArms;
    private SystemControllePlayer controllePlayer;
    private GameManager _gamemanager;
    private Animator anim;
    private SetEquipment equip;

    [Header("Config Player")]
    public GameObject fireLight;
    public playerState playState;
    private GameObject soundGame;
    /// <summary>
    /// Scales both walking and falling in every Move call; at 3, a direction of length 1 moves the
    /// player 3 units per second.
    /// </summary>
    public float movimentspeed = 3f;
    public int setPotionsCura = 20;

    //-------------Sons do Player------------------
    public AudioClip audioAttackPlayer;
    public AudioClip audioDanoPlayer;
    public AudioClip audioDeadPlayer;
    public AudioClip[] audioWalkPlayer;


    //===========================
    //Variaveis e controlles de movimento
    private Vector3 direction;
    private Vector3 gravidade;

    //--------
    private bool iswalk;
    private bool isattack;
    /// <summary>
    /// Set when a drink starts and cleared only by EventEquipPlayer or EventUnequipPlayer; while it
    /// is set, setWeaponTipo refuses a second potion.
    /// </summary>
    private bool isDrinkPotions;
    /// <summary>
    /// Potion icon captured when the drink starts and read later by DrinkPostions.
    /// </summary>
    private StateIcons iconsDrinkPotions;
    /// <summary>
    /// Once true, input is no longer read and GetHit ignores further damage.
    /// </summary>
    public bool isDead;
    /// <summary>
    /// Set by Weaponfunction and cleared by the equip and unequip events; while it is true, inputs
    /// skips reading the axes.
    /// </summary>
    public bool isEquipPlayer;
    [Header("Config Point Shot")]
    public Transform arrowShotBridge;

    [Header("Config Particulas")]
    private int damageType;
    public ParticleSystem[] particla;
    public Transform hitBox;
    [Range(0.2f, 1f)]
    public float hitRange = 0.5f;
    public Collider[] hitinfo;
    public LayerMask hitmask;
    public int hpPlayer = 100;
    public int setenergyPlayer = 100;
    public bool isEnergyNull;

    //============================
    //Iventario e codigo para pegar
    private int DanoPlayer;


    // Start is called before the first frame update
    void Start()
    {
        // Every reference is looked up once here. The scene needs one GameManager, HealthBar,
        // SystemControllePlayer and SystemControlleArms, and this object needs
        // CharacterController, Animator and SetEquipment, or later calls dereference null.
        _gamemanager = FindObjectOfType(typeof(GameManager)) as GameManager;
        healthPlayer = FindObjectOfType(typeof(HealthBar)) as HealthBar;
        controllePlayer = FindObjectOfType(typeof(SystemControllePlayer)) as SystemControllePlayer;
        systemArms = FindObjectOfType(typeof(SystemControlleArms)) as SystemControlleArms;
        controller = GetComponent<CharacterController>();
        soundGame = GameObject.Find("AudioControlle");
        anim = GetComponent<Animator>();
        equip = GetComponent<SetEquipment>();
    }

    // Update is called once per frame
    void Update()
    {
        //===============
        //Controle de gravidade do player
        gravity();
        //====================
        //Controle do player
        inputs(isDead || isEquipPlayer);
        //==============================
        //teste

        if (Input.GetKeyDown(KeyCode.K))
        {
            // K spends 20 energy through the same path that gameplay costs use.
            GetEnergyPlayer(20);
        }

    }

    /// <summary>
    /// A true statePlayer (dead or mid-equip) skips the axes and the Animator, so direction keeps
    /// its last value; Weaponfunction and the death branch of GetHit zero it beforehand.
    /// movecharacter still runs every frame, so gravity keeps acting.
    /// </summary>
    private void inputs(bool statePlayer)
    {
        if (!statePlayer)
        {
            float x = Input.GetAxis("Horizontal");
            float z = Input.GetAxis("Vertical");
            // Normalizing gives diagonal input the same speed as straight input: (1,0,1) becomes
            // about (0.707,0,0.707). A small analog value is also stretched to length 1.
            direction = new Vector3(x, 0, z).normalized;

            //Controller da Animator
            AnimPlayer();
        }

        movecharacter();
    }

    //==============================================
    //Funcções de movimentação basicos do player
    private void movecharacter()
    {
        // Because direction is normalized, its magnitude here is either 0 or 1, so this test in
        // practice separates no input from any input.
        if (direction.magnitude > 0.1f)
        {
            //Pegando a equação para o personagem andando em direção
            //a mira !!
            float angle = Mathf.Atan2(direction.x, direction.z) * Mathf.Rad2Deg;
            // Atan2(x, z) measures yaw from +Z. Input (1,0,0) gives 90 degrees (facing +X), and
            // (0,0,-1) gives 180.
            transform.rotation = Quaternion.Euler(0, angle, 0);
            iswalk = true;
        }
        else
        {
            iswalk = false;
        }

        // Gravity is added after the facing check, and not kept in direction, so falling alone
        // never counts as walking or rotates the player.
        // The whole vector, gravity included, is scaled by movimentspeed, so falling speed also
        // grows with movimentspeed.
        controller.Move((direction + gravidade) * movimentspeed * Time.deltaTime);
    }

    /// <summary>
    /// Gravity accumulates every frame while airborne and is reset on landing; after 1 second in
    /// the air it holds roughly (0, -9.81, 0).
    /// </summary>
    private void gravity()
    {
        //Pegando se o player esta no chao comparando 
        //a habilidade de gravidade acaba sendo ignorada!!
        if (!controller.isGrounded)
        {
            gravidade += Physics.gravity * Time.deltaTime;
        }
        else
        {
            // Reset on landing so the next fall starts from zero; isGrounded reflects the previous
            // Move call.
            gravidade = new Vector3(0, 0, 0);
        }
    }

    /// <summary>
    /// Switches between armed and unarmed. It stops horizontal motion for this frame, locks input
    /// through isEquipPlayer until an equip event, and sets StardPlayer to 0 or to tipoweapon
    /// (setWeaponTipo passes 1 sword, 2 bow, 3 axe, 4 pickaxe, 5 torch).
    /// </summary>
    public void Weaponfunction(playerState state, int tipoweapon)
    {
        playState = state;
        damageType = tipoweapon;

        // Zeroing is required because input is not read while isEquipPlayer is set; without it,
        // the last direction would keep moving the player through the equip animation.
        direction = new Vector3(0, 0, 0).normalized;
        controller.Move((direction + gravidade) * movimentspeed * Time.deltaTime);
        isEquipPlayer = true;

        switch (state)
        {
            case playerState.UNARMED:
                anim.SetInteger("StardPlayer", 0);
                systemArms.isStopArms = false;
                break;
            case playerState.ARMED:
                anim.SetInteger("StardPlayer", tipoweapon);
                systemArms.isStopArms = true;
                break;
            default:
                Debug.Log("Não tem  o jogador");
                break;
        }
    }

    /// <summary>
    /// Marks isDrinkPotions and captures the current icon for DrinkPostions. Unlike Weaponfunction,
    /// it neither sets isEquipPlayer nor zeroes direction, so the player can still move while
    /// drinking.
    /// </summary>
    public void DrinkPostionsfunction(playerState state, int tipo)
    {
        isDrinkPotions = true;
        iconsDrinkPotions = systemArms.iconsControlle;
        switch (state)
        {
            case playerState.UNARMED:
                anim.SetInteger("StardPlayer", 0);
                systemArms.isStopArms = false;
                return;
            
            case playerState.ARMED:
                anim.SetInteger("StardPlayer", tipo);
                systemArms.isStopArms = true;
                return;
            
        }

        // Reached only for a state other than UNARMED or ARMED.
        Debug.Log("Não tem  o jogador");
    }
    //-------------------

    public void AnimPlayer()
    {
        // AnimPlayer runs before movecharacter inside inputs, so Iswalk shows the previous frame's
        // movement result.
        anim.SetBool("Iswalk", iswalk);

        //Adcionando os tipos de ataque...
        if (Input.GetButtonDown("Fire1") && !isattack)
        {
            // Attacks happen only while armed, and isattack blocks another trigger until
            // AttackIsDone is called. With the bow selected at least one arrow is required, and no
            // arrow is counted down here.
            if (playState == playerState.ARMED)
            {
                if (systemArms.iconsControlle != StateIcons.BOW)
                {
                    anim.SetTrigger("Attack");
                    isattack = true;
                }
                else
                {
                    if (controllePlayer.numberArrows > 0)
                    {
                        anim.SetTrigger("Attack");
                        isattack = true;
                    }
                    else
                    {
                        Debug.Log("Não tem Flechas o Jogador!!!");
                    }
                }
            }
        }

        if (Input.GetKeyDown(KeyCode.Tab))
        {
            // Tab toggles the selected item: it equips the item when unarmed and puts it away when
            // armed.
            setWeaponTipo(systemArms.iconsControlle);
        }
    }

    /// <summary>
    /// For sword, bow, axe and pickaxe, an armed player gets DanoPlayer 0 and an odd StardEquip for
    /// unequipping, and an unarmed player gets that weapon's damage and an even StardEquip.
    /// Example: with the sword selected while unarmed, DanoPlayer becomes swordDamage, StardEquip
    /// 0, and Weaponfunction(ARMED, 1) runs. Pressing Tab again gives DanoPlayer 0, StardEquip 1
    /// and Weaponfunction(UNARMED, 1).
    /// </summary>
    public void setWeaponTipo(StateIcons state)
    {
        switch (state)
        {
            case StateIcons.SWORD:
                if (playState == playerState.ARMED)
                {
                    DanoPlayer = 0;
                    anim.SetInteger("StardEquip", 1);
                    anim.SetTrigger("isEquip");
                    Weaponfunction(playerState.UNARMED, 1);
                    break;
                        
                }
                else
                {
                    DanoPlayer = controllePlayer.swordDamage;
                    anim.SetInteger("StardEquip", 0);
                    anim.SetTrigger("isEquip");
                    Weaponfunction(playerState.ARMED, 1);
                }
                break;
            case StateIcons.BOW:
                if (playState == playerState.ARMED)
                {
                    DanoPlayer = 0;
                    anim.SetInteger("StardEquip", 3);
                    anim.SetTrigger("isEquip");
                    Weaponfunction(playerState.UNARMED, 2);
                    break;
                }
                else
                {
                    DanoPlayer = controllePlayer.arrowDamage;
                    anim.SetInteger("StardEquip", 2);
                    anim.SetTrigger("isEquip");
                    Weaponfunction(playerState.ARMED, 2);
                }

                break;

            case StateIcons.AXE:
                if (playState == playerState.ARMED)
                {
                    DanoPlayer = 0;
                    anim.SetInteger("StardEquip", 5);
                    anim.SetTrigger("isEquip");
                    Weaponfunction(playerState.UNARMED, 3);
                    break;

                }
                else
                {
                    DanoPlayer = controllePlayer.axeDamage;
                    anim.SetInteger("StardEquip", 4);
                    anim.SetTrigger("isEquip");
                    Weaponfunction(playerState.ARMED, 3);
                }
                break;

            case StateIcons.PICKAXE:
                if (playState == playerState.ARMED)
                {
                    DanoPlayer = 0;
                    anim.SetInteger("StardEquip", 5);
                    anim.SetTrigger("isEquip");
                    Weaponfunction(playerState.UNARMED, 4);
                    break;

                }
                else
                {
                    DanoPlayer = controllePlayer.pickaxeDamage;
                    anim.SetInteger("StardEquip", 4);
                    anim.SetTrigger("isEquip");
                    Weaponfunction(playerState.ARMED, 4);
                }
                break;

            case StateIcons.TORCH:
                if (playState == playerState.ARMED)
                {
                    // Putting the torch away uses it up. The lifetime coroutine is stopped first
                    // so UnequipTorchTime cannot fire later and take a second torch, then one
                    // torch is removed and one load slot returned. No equip trigger is set here,
                    // so the state is reset directly instead of through Weaponfunction.
                    DanoPlayer = 0;
                    fireLight.GetComponent<NewFirelight>().DesactiveFire();
                    equip.EventUnequipPlayerSword();
                    controllePlayer.numberTorches--;
                    controllePlayer.maximumPlayerLoad++;
                    EventUnequipPlayer();
                    playState = playerState.UNARMED;
                    anim.SetInteger("StardPlayer", 0);
                    systemArms.isStopArms = false;

                    break;
                    
                }
                else
                {
                    // With no torches left nothing happens and the player stays unarmed.
                    if (controllePlayer.numberTorches > 0)
                    {
                        DanoPlayer = controllePlayer.torchDamaga;
                        anim.SetInteger("StardEquip", 6);
                        anim.SetTrigger("isEquip");
                        Weaponfunction(playerState.ARMED, 5);
                        break;
                        
                    }
                }
                
                
                break;
            // Potions can be drunk only while unarmed; the stock is spent later in DrinkPostions,
            // called from the animation, and a second drink waits until this one ends.
            case StateIcons.HEALING:
                if (playState != playerState.ARMED && !isDrinkPotions)
                {
                    if (controllePlayer.amountHealthPotions > 0)
                    {
                        anim.SetTrigger("isDrink");
                        DrinkPostionsfunction(playerState.UNARMED, 0);
                        break;
                    }
                }
            break;
            case StateIcons.ENERGY:
                // The same rules as healing, checked against the energy potion stock.
                if (playState != playerState.ARMED && !isDrinkPotions)
                {
                    if (controllePlayer.amountEnergyPotions > 0)
                    {
                        anim.SetTrigger("isDrink");
                        DrinkPostionsfunction(playerState.UNARMED, 0);
                        break;
                    }
                }
                break;
            default:
                
                    Debug.Log("Não tem  o jogador");
                break;
        }
    }

    /// <summary>
    /// Called by NewFirelight when the torch lifetime ends. It does the same bookkeeping as putting
    /// the torch away by hand, so a burnt-out torch also leaves the count and returns one load
    /// slot.
    /// </summary>
    public void UnequipTorchTime()
    {
        DanoPlayer = 0;

        equip.EventUnequipPlayerSword();
        EventUnequipPlayer();
        controllePlayer.numberTorches--;
        controllePlayer.maximumPlayerLoad++;
        playState = playerState.UNARMED;
        anim.SetInteger("StardPlayer", 0);
        systemArms.isStopArms = false;

    }


    public void AttackParticularEvents()
    {
        // Emits one particle from system 0, and AttackParticularEvents02 uses system 1, so
        // particla needs at least two entries.
        particla[0].Emit(1);
        soundGame.GetComponent<audiocontrolle>().ToqueSFX(audioAttackPlayer);
        Debug.Log("Efeitos de Particular ativados");
    }

    public void AttackParticularEvents02()
    {
        particla[1].Emit(1);
        soundGame.GetComponent<audiocontrolle>().ToqueSFX(audioAttackPlayer);
        Debug.Log("Efeitos de Particular ativados");
    }


    public void AttackTorchEvents()
    {
        // The torch attack plays only the sound, with no particles.
        soundGame.GetComponent<audiocontrolle>().ToqueSFX(audioAttackPlayer);
        Debug.Log("Efeitos de Particular ativados");
    }

    public void AttackIsDone()
    {
        // Without this call, AnimPlayer never triggers another attack.
        isattack = false;
    }


    public void EventDanoPlayer()
    {
        // Applies the current weapon's damage at the hit frame: each collider on hitmask within
        // hitRange of hitBox receives GetHit(DanoPlayer), which is 0 while unarmed. The message
        // goes out once per collider, so an object with two colliders in range gets it twice.
        hitinfo = Physics.OverlapSphere(hitBox.position, hitRange, hitmask);
        foreach (Collider g in hitinfo)
        {
            // DontRequireReceiver lets objects without a GetHit method pass silently.
            g.gameObject.SendMessage("GetHit", DanoPlayer, SendMessageOptions.DontRequireReceiver);
        }
    }

    //Gizmos do hitbox 
    private void OnDrawGizmosSelected()
    {
        if (hitBox != null)
        {
            Gizmos.color = Color.red;
            Gizmos.DrawWireSphere(hitBox.position, hitRange);
        }
    }

    public void GetHit(int amount)
    {
        if (!isDead)
        {
            // Life is not clamped: 10 life hit for 15 becomes -5, that raw value goes to the
            // health bar, and the death branch runs.
            controllePlayer.lifePlayer -= amount;
            healthPlayer.sethealth(controllePlayer.lifePlayer);
            if (controllePlayer.lifePlayer > 0)
            {
                anim.SetTrigger("GetHit");
                soundGame.GetComponent<audiocontrolle>().ToqueSFX(audioDanoPlayer);
            }
            else
            {
                //Movimento trava depois de morrer!!
                direction = new Vector3(0, 0, 0).normalized;
                // Zeroing matters because inputs stops reading the axes once isDead is set; the
                // last direction would otherwise keep moving the body.
                controller.Move((direction + gravidade) * movimentspeed * Time.deltaTime);
                //--------------
                ///parte de audio do player morrendo!!
                soundGame.GetComponent<audiocontrolle>().ToqueSFX(audioDeadPlayer);
                anim.SetTrigger("isDead");
                isDead = true;
                // From the next Update on, isDead also freezes input.
                _gamemanager.PlayerIsDead(isDead);
            }

        }
    }

    //===============================================================
    public void GetEnergyPlayer(int amount)
    {
        // Energy can go negative. Once it reaches 0 or less, the flag blocks further drain until
        // EnergyPlayedComplet or EnergyPotions clears it. Example: 30 minus 20 leaves 10, and a
        // second 20 gives -10 and sets isEnergyNull.
        if (!isEnergyNull)
        {
            controllePlayer.energyPlayer -= amount;
            healthPlayer.setEnergy(controllePlayer.energyPlayer);
            if (controllePlayer.energyPlayer <= 0)
            {
                isEnergyNull = true;
            }
        }
    }

    //codigo para pontos especias
    public void HealThePlayedComplet()
    {
        controllePlayer.lifePlayer = controllePlayer.maxLife;
        healthPlayer.sethealth(controllePlayer.lifePlayer);
    }

    public void EnergyPlayedComplet()
    {
        isEnergyNull = false;
        controllePlayer.energyPlayer = controllePlayer.maxEnergy;
        healthPlayer.setEnergy(controllePlayer.energyPlayer);
    }

    /// <summary>
    /// Pickups share one load budget: a pickup is taken only when valor fits in the remaining load.
    /// </summary>
    public void SetPointHealthPlayed(int valor)
    {
        // Example: with 5 load left, a pickup of 10 is refused outright rather than partly taken,
        // while a pickup of 5 is taken and leaves 0.
        if (valor <= controllePlayer.maximumPlayerLoad)
        {
            controllePlayer.amountHealthPotions += valor;
            controllePlayer.maximumPlayerLoad -= valor;
        }

    }

    public void SetPointEnergyPlayed(int valor)
    {
        if (valor <= controllePlayer.maximumPlayerLoad)
        {
            controllePlayer.amountEnergyPotions += valor;
            controllePlayer.maximumPlayerLoad -= valor;
        }
    }


    public void SetPointArrowPlayed(int valor)
    {
        if (valor <= controllePlayer.maximumPlayerLoad)
        {
            controllePlayer.numberArrows += valor;
            controllePlayer.maximumPlayerLoad -= valor;
        }
    }

    public void SetPointTorchesPlayed(int valor)
    {
        if (valor <= controllePlayer.maximumPlayerLoad)
        {
            controllePlayer.numberTorches += valor;
            controllePlayer.maximumPlayerLoad -= valor;
        }
    }
    //--------------------

    public void HealThPotions()
    {
        // Restores a quarter of maxLife, truncated to int, then clamps. With maxLife 100 and 90
        // life the sum is 115, clamped to 100; a maxLife of 10 heals only 2. Spending the potion
        // frees one load slot.
        float cura = controllePlayer.maxLife * 0.25f;
        controllePlayer.lifePlayer += (int)cura;
        controllePlayer.amountHealthPotions--;
        controllePlayer.maximumPlayerLoad++;
        
        if (controllePlayer.lifePlayer < controllePlayer.maxLife)
        {
            healthPlayer.sethealth(controllePlayer.lifePlayer);
        }
        else
        {
            controllePlayer.lifePlayer = controllePlayer.maxLife;
            healthPlayer.sethealth(controllePlayer.lifePlayer);
        }
    }
    //----------------------

    public void EnergyPotions()
    {
        // The same rule applies to energy. Any drink clears isEnergyNull, even if energy is still
        // at or below 0 afterwards.
        float energy = controllePlayer.maxEnergy * 0.25f;
        controllePlayer.energyPlayer += (int)energy;
        isEnergyNull = false;
        controllePlayer.amountEnergyPotions--;
        controllePlayer.maximumPlayerLoad++;
        
        if (controllePlayer.energyPlayer < controllePlayer.maxEnergy)
        {
            healthPlayer.setEnergy(controllePlayer.energyPlayer);
        }
        else
        {
            controllePlayer.energyPlayer = controllePlayer.maxEnergy;
            healthPlayer.setEnergy(controllePlayer.energyPlayer);
        }
    }


    //Codigo da Flecha..!!!
    public void FireArrow()
    {
        controllePlayer.maximumPlayerLoad++;
        // The arrow moves 10 units per second along arrowShotBridge's forward and is destroyed
        // after at most 3 seconds; the prefab needs a Rigidbody. Each shot frees one load slot.
        GameObject arrow = Instantiate(controllePlayer.arrowsObjects, arrowShotBridge.position, arrowShotBridge.rotation);
        arrow.GetComponent<Rigidbody>().velocity = arrow.transform.forward * 10;
        Destroy(arrow, 3f);
    }

    /// <summary>
    /// Animation event at the drink frame; it uses the potion icon that was selected when the
    /// drink began.
    /// </summary>
    public void DrinkPostions()
    {
        // Any other captured icon applies nothing.
        if (iconsDrinkPotions == StateIcons.HEALING)
        {
            HealThPotions();
        }
        if (iconsDrinkPotions == StateIcons.ENERGY)
        {
            EnergyPotions();
        }

    }

    //Animação e Evento de cura!!!
    public void PointHealThePlayed(int cura)
    {
        // Passes cura to the health bar only; lifePlayer on SystemControllePlayer is not changed
        // here.
        healthPlayer.SetHealthMorePoint(cura);
    }
    

    public void EventWalkPlayer()
    {
        // The integer Random.Range excludes its upper bound, so any clip can be picked; the array
        // needs at least one clip.
        soundGame.GetComponent<audiocontrolle>().ToqueSFX(audioWalkPlayer[Random.Range(0, audioWalkPlayer.Length)]);
    }

    //Apenas as funções de Equipar para o jogador!!!
    public void EventEquipPlayer()
    {
        // Ends an equip or drink lock so input is read again. If the torch is the selected item,
        // its lifetime timer starts with torchLifetime seconds.
        isDrinkPotions = false;
        isEquipPlayer = false;
        Debug.Log("ESta  voltando a funções basicas!!");
        if(systemArms.iconsControlle == StateIcons.TORCH)
        {
            fireLight.GetComponent<NewFirelight>().ActiveFire(controllePlayer.torchLifetime);
        }
    }

    public void EventUnequipPlayer()
    {
        // The same unlock without starting a torch timer; the torch paths also call it directly
        // when the torch is put away.
        isDrinkPotions = false;
        isEquipPlayer = false;
        Debug.Log("ESta  voltando a funções basicas!!");
    }
}
