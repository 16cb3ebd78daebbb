/*
 * Keeps the player's visible weapon models in step with the slot chosen in SystemControlleArms.
 * Each weapon has an equipped set (the EQ arrays) and an unequipped set (the UE arrays), and the
 * two are shown opposite each other. The EQ group and slot arrays run sword 0, bow 1, axe 2,
 * pickaxe 3, torch 4, healing 5, energy 6. The UE arrays only use 0 to 3, and torch, healing and
 * energy reuse slot 0. Start applies the initial isEquip state, the public Event methods flip the
 * equip state and play sounds, and Update rebuilds the unequipped layout every frame while nothing
 * is equipped.
 */
using UnityEngine;

/// <summary>
/// These enum values are not the slot numbers SystemControlleArms counts with: its slot 3 becomes
/// PICKAXE, which is 7 here. Never cast between a slot number and this enum.
/// </summary>
public enum StateIcons
{   
    SWORD = 0,
    SHIELD = 1,
    BOW = 2,
    HEALING = 3,
    ENERGY = 4,
    TORCH = 5,
    AXE = 6,
    PICKAXE = 7
}

public class SetEquipment : MonoBehaviour
{
    /// <summary>
    /// Source of the current slot; every switch in this class reads its iconsControlle.
    /// </summary>
    private SystemControlleArms systemArms;
    /// <summary>
    /// Found by name in Start, so an object named AudioControlle must exist. Its audiocontrolle
    /// component plays every equip sound here.
    /// </summary>
    private GameObject soundGame;
    public AudioClip audioEquipPlayer;
    public AudioClip audioUnequipPlayer;
    public AudioClip audioShilderPlayer;
    public AudioClip audioUnshildePlayer;
    private Animator anim;

    [Header("Configuração de Equipamentos:")]
    public GameObject[] setgroupArmsEQ;

    /// <summary>
    /// In-hand model per slot, indexed 0 to 6 like setgroupArmsEQ.
    /// </summary>
    public GameObject[] setSwordEQ;
    [Header("Configuração Extra Equipamento:")]
    public GameObject[] setShilderEQ;

    [Header("Configuração de Desequipamentos:")]
    public GameObject[] setgroupArmsUE;

    /// <summary>
    /// Unequipped model per slot; only indices 0 to 3 are used, and torch, healing and energy share
    /// index 0.
    /// </summary>
    public GameObject[] setSwordUE;
    /// <summary>
    /// A single unequipped shield, toggled only outside the bow slot.
    /// </summary>
    public GameObject setShilderUE;

    [Header("Config Equip:")]
    public bool isEquip;

    [Header("Config Extra Player:")]
    public int health = 20;

    // Start is called before the first frame update
    void Start()
    {
        systemArms = FindObjectOfType(typeof(SystemControlleArms)) as SystemControlleArms;
        
        // Hide every group so that only the one picked by StartEquip ends up visible.
        for (int a = 0; a < setgroupArmsEQ.Length; a++)
        {
            setgroupArmsEQ[a].SetActive(false);
            setgroupArmsUE[a].SetActive(false);
        }
        anim = gameObject.GetComponent<Animator>();
        soundGame = GameObject.Find("AudioControlle");

        // Applies the Inspector value of isEquip, so a scene can start with the weapon already in
        // hand.
        StartEquip(isEquip);
    }

    /// <summary>
    /// Shows the current slot's groups and sets its models for start, where true means equipped.
    /// Example: SWORD with start true shows setShilderEQ[0] and setSwordEQ[0] and hides
    /// setShilderUE and setSwordUE[0]. For torch, healing and energy, setSwordUE[0] stays shown in
    /// both branches. SHIELD leaves every group hidden.
    /// </summary>
    void StartEquip(bool start)
    {
        switch(systemArms.iconsControlle)
        {
            case StateIcons.SWORD:
                setgroupArmsEQ[0].SetActive(true);
                setgroupArmsUE[0].SetActive(true);

                if(start){
                    setShilderEQ[0].SetActive(true);
                    setSwordEQ[0].SetActive(true);

                    setShilderUE.SetActive(false);
                    setSwordUE[0].SetActive(false);
                }else{
                    setShilderEQ[0].SetActive(false);
                    setSwordEQ[0].SetActive(false);

                    setShilderUE.SetActive(true);
                    setSwordUE[0].SetActive(true);
                }
            break;

            case StateIcons.BOW:
                setgroupArmsEQ[1].SetActive(true);
                setgroupArmsUE[1].SetActive(true);

                // For the bow, setShilderEQ[1] stays hidden even when starting equipped; only
                // EventEquipPlayerShilder shows it.
                if(start){
                    setSwordEQ[1].SetActive(true);
                    setShilderEQ[1].SetActive(false);

                    setSwordUE[1].SetActive(false);
                }else{
                    setSwordEQ[1].SetActive(false);
                    setShilderEQ[1].SetActive(false);

                    setSwordUE[1].SetActive(true);
                }
            break;

            case StateIcons.AXE:
                setgroupArmsEQ[2].SetActive(true);
                setgroupArmsUE[2].SetActive(true);
               
                if(start){
                    setSwordEQ[2].SetActive(true);
                    setSwordUE[2].SetActive(false);
                }else{
                    setSwordEQ[2].SetActive(false);
                    setSwordUE[2].SetActive(true);
                }
            break;

            case StateIcons.PICKAXE:
                setgroupArmsEQ[3].SetActive(true);
                setgroupArmsUE[3].SetActive(true);
                
                if(start){
                    setSwordEQ[3].SetActive(true);
                    setSwordUE[3].SetActive(false);
                }else{
                    setSwordEQ[3].SetActive(false);
                    setSwordUE[3].SetActive(true);
                }
            break;

            case StateIcons.TORCH:
                setgroupArmsEQ[4].SetActive(true);
                setgroupArmsUE[0].SetActive(true);

                if(start){
                    setSwordEQ[4].SetActive(true);
                    setSwordUE[0].SetActive(true);
                }else{
                    setSwordEQ[4].SetActive(false);
                    setSwordUE[0].SetActive(true);
                }
            break;

            case StateIcons.HEALING:
                setgroupArmsEQ[5].SetActive(true);
                setgroupArmsUE[0].SetActive(true);
                
                if(start){
                    setSwordEQ[5].SetActive(true);
                    setSwordUE[0].SetActive(true);
                }else{
                    setSwordEQ[5].SetActive(false);
                    setSwordUE[0].SetActive(true);
                }
            break;

            case StateIcons.ENERGY:
                setgroupArmsEQ[6].SetActive(true);
                setgroupArmsUE[0].SetActive(true);
                
                if(start){
                    setSwordEQ[6].SetActive(true);
                    setSwordUE[0].SetActive(true);
                }else{
                    setSwordEQ[6].SetActive(false);
                    setSwordUE[0].SetActive(true);
                }
            break;

            case StateIcons.SHIELD:
            break;
    }
    }

    /// <summary>
    /// Puts the current slot's weapon in hand and sets isEquip, which stops Update from resetting
    /// the models. Sword, bow, axe, pickaxe and torch play audioEquipPlayer. Healing and energy
    /// switch without a sound. SHIELD changes nothing, not even isEquip.
    /// </summary>
    public void EventEquipPlayerSword()
    {
        switch(systemArms.iconsControlle)
        {
            case StateIcons.SWORD:
                isEquip = true;
                setSwordEQ[0].SetActive(true);
                setSwordUE[0].SetActive(false);
                
                soundGame.GetComponent<audiocontrolle>().ToqueSFX(audioEquipPlayer);
            break;

            case StateIcons.BOW:
                isEquip = true;
                setSwordEQ[1].SetActive(true);
                setSwordUE[1].SetActive(false);
               
                soundGame.GetComponent<audiocontrolle>().ToqueSFX(audioEquipPlayer);
            break;

            case StateIcons.AXE:
                isEquip = true;
                setSwordEQ[2].SetActive(true);
                setSwordUE[2].SetActive(false);
                
                soundGame.GetComponent<audiocontrolle>().ToqueSFX(audioEquipPlayer);
            break;

            case StateIcons.PICKAXE:
                isEquip = true;
                setSwordEQ[3].SetActive(true);
                setSwordUE[3].SetActive(false);
               
                soundGame.GetComponent<audiocontrolle>().ToqueSFX(audioEquipPlayer);
            break;

            case StateIcons.TORCH:
                isEquip = true;
                setSwordEQ[4].SetActive(true);
                setSwordUE[0].SetActive(true);
                
                soundGame.GetComponent<audiocontrolle>().ToqueSFX(audioEquipPlayer);
            break;

            case StateIcons.HEALING:
                isEquip = true;
                setSwordEQ[5].SetActive(true);
                setSwordUE[0].SetActive(true);
            break;

            case StateIcons.ENERGY:
                isEquip = true;
                setSwordEQ[6].SetActive(true);
                setSwordUE[0].SetActive(true);
            break;

            case StateIcons.SHIELD:
            break;
        }
    }
    /// <summary>
    /// Sets isEquip for every slot. It then shows setShilderEQ[1] for the bow, or otherwise shows
    /// setShilderEQ[0] and hides setShilderUE; both paths play audioShilderPlayer.
    /// </summary>
    public void EventEquipPlayerShilder()
    {
        isEquip = true;
        if (systemArms.iconsControlle == StateIcons.BOW)
        {
            setShilderEQ[1].SetActive(true);
            soundGame.GetComponent<audiocontrolle>().ToqueSFX(audioShilderPlayer);
        }
        else
        {
            setShilderEQ[0].SetActive(true);
            setShilderUE.SetActive(false);
        
            soundGame.GetComponent<audiocontrolle>().ToqueSFX(audioShilderPlayer);
        }
    }

    /// <summary>
    /// Reverses EventEquipPlayerSword by clearing isEquip and swapping the slot's model back to its
    /// unequipped one. Only sword, bow, axe and pickaxe play audioUnequipPlayer; torch, healing and
    /// energy switch without a sound.
    /// </summary>
    public void EventUnequipPlayerSword()
    {
        switch(systemArms.iconsControlle)
        {
            case StateIcons.SWORD:
                isEquip = false;
                setSwordEQ[0].SetActive(false);
                setSwordUE[0].SetActive(true);
                
                soundGame.GetComponent<audiocontrolle>().ToqueSFX(audioUnequipPlayer);
            break;

            case StateIcons.BOW:
                isEquip = false;
                setSwordEQ[1].SetActive(false);
                setSwordUE[1].SetActive(true);
               
                soundGame.GetComponent<audiocontrolle>().ToqueSFX(audioUnequipPlayer);
            break;

            case StateIcons.AXE:
                isEquip = false;
                setSwordEQ[2].SetActive(false);
                setSwordUE[2].SetActive(true);
               
                soundGame.GetComponent<audiocontrolle>().ToqueSFX(audioUnequipPlayer);
            break;

            case StateIcons.PICKAXE:
                isEquip = false;
                setSwordEQ[3].SetActive(false);
                setSwordUE[3].SetActive(true);
                
                soundGame.GetComponent<audiocontrolle>().ToqueSFX(audioUnequipPlayer);
            break;

            case StateIcons.TORCH:
                isEquip = false;
                setSwordEQ[4].SetActive(false);
                setSwordUE[0].SetActive(true);
            break;

            case StateIcons.HEALING:
                isEquip = false;
                setSwordEQ[5].SetActive(false);
                setSwordUE[0].SetActive(true);
            break;

            case StateIcons.ENERGY:
                isEquip = false;
                setSwordEQ[6].SetActive(false);
                setSwordUE[0].SetActive(true);
            break;

            case StateIcons.SHIELD:
            break;
        }
    }

    /// <summary>
    /// For the bow, this hides setShilderEQ[1] and calls FireArrow, leaving isEquip as it was. For
    /// every other slot it clears isEquip, restores setShilderUE and plays audioUnshildePlayer.
    /// </summary>
    public void EventUnequipPlayerShilder()
    {
        if (systemArms.iconsControlle == StateIcons.BOW)
        {
            setShilderEQ[1].SetActive(false);

            // Needs a Myplayercontrolle component on this same GameObject.
            GetComponent<Myplayercontrolle>().FireArrow();
            soundGame.GetComponent<audiocontrolle>().ToqueSFX(audioShilderPlayer);
        }
        else
        {
            isEquip = false;
            setShilderEQ[0].SetActive(false);
            setShilderUE.SetActive(true);
            
            soundGame.GetComponent<audiocontrolle>().ToqueSFX(audioUnshildePlayer);
        }
    }

    /// <summary>
    /// While unequipped, this re-applies the current slot every frame, so a slot change made with
    /// the scroll wheel shows up at once. While equipped, the models stay as they are until an
    /// unequip call clears isEquip.
    /// </summary>
    void Update()
    {
        if(!isEquip)
        {
            setIconsWeapons(systemArms.iconsControlle);
        }
    }

    /// <summary>
    /// Hides every group, then shows the given slot in its unequipped layout with the EQ models
    /// switched off explicitly. SHIELD leaves all groups hidden.
    /// </summary>
    public void setIconsWeapons(StateIcons state)
    {
        for(int a = 0; a < setgroupArmsEQ.Length; a++)
        {
            setgroupArmsEQ[a].SetActive(false);
            setgroupArmsUE[a].SetActive(false);
        }
        switch(state)
        {
            case StateIcons.SWORD:
                setgroupArmsEQ[0].SetActive(true);
                setgroupArmsUE[0].SetActive(true);
                 setShilderEQ[0].SetActive(false);
                setSwordEQ[0].SetActive(false);
                setShilderUE.SetActive(true);
                setSwordUE[0].SetActive(true);
            break;

            case StateIcons.BOW:
                setgroupArmsEQ[1].SetActive(true);
                setgroupArmsUE[1].SetActive(true);
                setShilderEQ[1].SetActive(false);
                setSwordEQ[1].SetActive(false);
                setSwordUE[1].SetActive(true);
            break;

            case StateIcons.AXE:
                setgroupArmsEQ[2].SetActive(true);
                setgroupArmsUE[2].SetActive(true);
                setSwordEQ[2].SetActive(false);
                setSwordUE[2].SetActive(true);
            break;

            case StateIcons.PICKAXE:
                setgroupArmsEQ[3].SetActive(true);
                setgroupArmsUE[3].SetActive(true);
                setSwordEQ[3].SetActive(false);
                setSwordUE[3].SetActive(true);
            break;

            case StateIcons.TORCH:
                setgroupArmsEQ[4].SetActive(true);
                setgroupArmsUE[0].SetActive(true);
                setSwordEQ[4].SetActive(false);
                setSwordUE[0].SetActive(true);
            break;

            case StateIcons.HEALING:
                setgroupArmsEQ[5].SetActive(true);
                setgroupArmsUE[0].SetActive(true);
                setSwordEQ[5].SetActive(false);
                setSwordUE[0].SetActive(true);
            break;

            case StateIcons.ENERGY:
                setgroupArmsEQ[6].SetActive(true);
                setgroupArmsUE[0].SetActive(true);
                setSwordEQ[6].SetActive(false);
                setSwordUE[0].SetActive(true);
            break;

            case StateIcons.SHIELD:
            break;
        }
    }
}
