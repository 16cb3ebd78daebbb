/*
 * Drives a weapon upgrade panel by mirroring the level and damage fields kept on
 * SystemControllePlayer into a slider, text fields and the equipped 3D model.
 * ActivateWeaponFunction picks one of five weapons and stores the choice in elementIcons.
 * SetNivelWeopon then spends a skin point to raise that weapon's level, double its damage and
 * refresh the HUD point counter through NivelBarControlle. Start must find both scene objects
 * before any button calls these methods, because every upgrade reads and writes controllePlayer
 * directly.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class WeaponNivelControlle : MonoBehaviour
{
    [Header("Config Display EX Player")]
    public TextMeshProUGUI nivelDisplay;
    public TextMeshProUGUI NomeDisplay;
    public TextMeshProUGUI nivelMaxDisplay;
    public TextMeshProUGUI DamegaDisplay;
    /// <summary>
    /// Upper limit for every weapon level; the slider maximum and the "/ 06" text both come from
    /// it.
    /// </summary>
    private int nivelMaxPoint = 6;
    /// <summary>
    /// Name shown at startup; SetPointNome overwrites it whenever another weapon is picked.
    /// </summary>
    public string NomeObject = "Long Sword";

    [Header("Config Slider Player")]
    SystemControllePlayer controllePlayer;
    NivelBarControlle controlleHUDPlayer;
    public Slider slider;
    public Gradient gradient;
    public Image fill;


    [Header("Config Experiencia Player")]
    public StateInventarioIcons elementIcons;
    /// <summary>
    /// Copies of the displayed level and damage, kept in step with their text fields.
    /// </summary>
    public int nivelPoint;
    public int damegaPoint;

    [Header("Config Object 3D Player")]
    [SerializeField] private GameObject objInventario;
    [SerializeField] private GameObject menuInventario;
    [SerializeField] private GameObject objMaxControlle;
    /// <summary>
    /// One model per weapon, indexed by the same 0 to 4 value that ActivateWeaponFunction takes.
    /// </summary>
    [SerializeField] private GameObject[] objControlleEQ;

    void Start()
    {

        controllePlayer = FindObjectOfType(typeof(SystemControllePlayer)) as SystemControllePlayer;
        controlleHUDPlayer = FindObjectOfType(typeof(NivelBarControlle)) as NivelBarControlle;

        // The sword is shown first, with its current level and damage.
        SetMaxNivelWeopon(nivelMaxPoint, controllePlayer.swordNivel);
        SetPointDamega(controllePlayer.swordDamage);
        SetPointNome(NomeObject);

    }

    /// <summary>
    /// Resets the slider and texts to a weapon's stored level. With ValorMax 6 and valorNormal 3,
    /// the bar sits at half and the texts read "03" and "/ 06".
    /// </summary>
    public void SetMaxNivelWeopon(int ValorMax, int valorNormal)
    {

        slider.maxValue = ValorMax;
        slider.value = valorNormal;
        // Here the fill takes the gradient's end colour, while upgrades colour it by the slider's
        // normalized value.
        fill.color = gradient.Evaluate(1f);

        nivelPoint = valorNormal;

        nivelMaxDisplay.text = "/ 0" + ValorMax;
        nivelDisplay.text = "0"+ nivelPoint;


    }

    /// <summary>
    /// Upgrades the weapon named in elementIcons by valor levels. Each branch runs only while that
    /// weapon is below nivelMaxPoint and at least one skin point remains; otherwise the call
    /// changes nothing. Each upgrade follows the same order: level, slider and colour, level text,
    /// damage, then skin points. The HUD counter is redrawn last so it shows the spent point.
    /// </summary>
    public void SetNivelWeopon(int valor)
    {

        switch (elementIcons)
        {
            case StateInventarioIcons.SWORD:

                // Example: sword level 2, damage 10, 3 skin points, valor 1. The level becomes 3,
                // the slider at 3 of 6 gives normalized 0.5 for the gradient with a minimum of 0,
                // damage becomes 20, and skin points drop to 2.
                if (controllePlayer.swordNivel < nivelMaxPoint && controllePlayer.skinPoints > 0)
                {
                    controllePlayer.swordNivel += valor;

                    slider.value = controllePlayer.swordNivel;
                    fill.color = gradient.Evaluate(slider.normalizedValue);


                    nivelPoint = controllePlayer.swordNivel;
                    nivelDisplay.text = "0" + nivelPoint;

                    // damega
                    controllePlayer.swordDamage += controllePlayer.swordDamage;
                    // Adding the damage to itself doubles it each level, so damage goes 10, 20, 40
                    // rather than rising by a fixed step. A damage of 0 stays 0.
                    SetPointDamega(controllePlayer.swordDamage);

                    // delete valor skin
                    controllePlayer.skinPoints -= 1;
                    controlleHUDPlayer.SetPointSkin(controllePlayer.skinPoints);

                } break;

            case StateInventarioIcons.BOW:

                // Same steps as the sword branch, applied to the bow's level and arrowDamage.
                // ArrowShotScript reads arrowDamage each time an arrow is created, so new arrows
                // pick up the doubled value.
                if (controllePlayer.arrowNivel < nivelMaxPoint && controllePlayer.skinPoints > 0)
                {
                    controllePlayer.arrowNivel += valor;

                    slider.value = controllePlayer.arrowNivel;
                    fill.color = gradient.Evaluate(slider.normalizedValue);


                    nivelPoint = controllePlayer.arrowNivel;
                    nivelDisplay.text = "0" + nivelPoint;

                    // damega
                    controllePlayer.arrowDamage += controllePlayer.arrowDamage;
                    SetPointDamega(controllePlayer.arrowDamage);

                    // delete valor skin
                    controllePlayer.skinPoints -= 1;
                    controlleHUDPlayer.SetPointSkin(controllePlayer.skinPoints);
                }
                break;

            case StateInventarioIcons.AXE:

                // Same steps, applied to the axe's level and damage.
                if (controllePlayer.axeNivel < nivelMaxPoint && controllePlayer.skinPoints > 0)
                {
                    controllePlayer.axeNivel += valor;

                    slider.value = controllePlayer.axeNivel;
                    fill.color = gradient.Evaluate(slider.normalizedValue);


                    nivelPoint = controllePlayer.axeNivel;
                    nivelDisplay.text = "0" + nivelPoint;

                    // damega
                    controllePlayer.axeDamage += controllePlayer.axeDamage;
                    SetPointDamega(controllePlayer.axeDamage);

                    // delete valor skin
                    controllePlayer.skinPoints -= 1;
                    controlleHUDPlayer.SetPointSkin(controllePlayer.skinPoints);

                }
                break;

            case StateInventarioIcons.PICKAXE:

                // Same steps, applied to the pickaxe's level and damage.
                if (controllePlayer.pickaxeNivel < nivelMaxPoint && controllePlayer.skinPoints > 0)
                {
                    controllePlayer.pickaxeNivel += valor;

                    slider.value = controllePlayer.pickaxeNivel;
                    fill.color = gradient.Evaluate(slider.normalizedValue);


                    nivelPoint = controllePlayer.pickaxeNivel;
                    nivelDisplay.text = "0" + nivelPoint;

                    // damega
                    controllePlayer.pickaxeDamage += controllePlayer.pickaxeDamage;
                    SetPointDamega(controllePlayer.pickaxeDamage);

                    // delete valor skin
                    controllePlayer.skinPoints -= 1;
                    controlleHUDPlayer.SetPointSkin(controllePlayer.skinPoints);
                }
                break;

            case StateInventarioIcons.TORCH:

                // Same steps, applied to the torch's level and damage, plus a change to its
                // lifetime below.
                if (controllePlayer.torchNivel < nivelMaxPoint && controllePlayer.skinPoints > 0)
                {
                    controllePlayer.torchNivel += valor;

                    slider.value = controllePlayer.torchNivel;
                    fill.color = gradient.Evaluate(slider.normalizedValue);


                    nivelPoint = controllePlayer.torchNivel;
                    nivelDisplay.text = "0" + nivelPoint;

                    // damega
                    controllePlayer.torchDamaga += controllePlayer.torchDamaga;
                    SetPointDamega(controllePlayer.torchDamaga);

                    // delete valor skin
                    controllePlayer.skinPoints -= 1;
                    controlleHUDPlayer.SetPointSkin(controllePlayer.skinPoints);

                    // The torch lifetime doubles while it is below 120, e.g. 30 becomes 60. At 120
                    // or more, it is set to 120.
                    if (controllePlayer.torchLifetime < 120)
                    {
                        controllePlayer.torchLifetime += controllePlayer.torchLifetime;
                    } else
                    {
                        controllePlayer.torchLifetime = 120;
                    }
                }
                break;

        }

    }

    /// <summary>
    /// Switches the panel to weapon valor: 0 sword, 1 bow, 2 axe, 3 pickaxe, 4 torch. It redraws
    /// level, damage, model and name from the player's stored values, then records the choice so
    /// later upgrades apply to that weapon. Any other value changes nothing.
    /// </summary>
    public void ActivateWeaponFunction(int valor)
    {
        switch (valor)
        {
            case 0:
                SetMaxNivelWeopon(nivelMaxPoint, controllePlayer.swordNivel);
                SetPointDamega(controllePlayer.swordDamage);
                setControlleEQ(valor);
                SetPointNome("Long Sword");

                this.elementIcons = StateInventarioIcons.SWORD;
                break;

            case 1:
                SetMaxNivelWeopon(nivelMaxPoint, controllePlayer.arrowNivel);
                SetPointDamega(controllePlayer.arrowDamage);
                setControlleEQ(valor);
                SetPointNome("Long Bow");

                this.elementIcons = StateInventarioIcons.BOW;
                break;

            case 2:
                SetMaxNivelWeopon(nivelMaxPoint, controllePlayer.axeNivel);
                SetPointDamega(controllePlayer.axeDamage);
                setControlleEQ(valor);
                SetPointNome("Attack Axe");

                this.elementIcons = StateInventarioIcons.AXE;
                break;

            case 3:
                SetMaxNivelWeopon(nivelMaxPoint, controllePlayer.pickaxeNivel);
                SetPointDamega(controllePlayer.pickaxeDamage);
                setControlleEQ(valor);
                SetPointNome("Pickaxe");
                

                this.elementIcons = StateInventarioIcons.PICKAXE;
                break;

            case 4:
                SetMaxNivelWeopon(nivelMaxPoint, controllePlayer.torchNivel);
                SetPointDamega(controllePlayer.torchDamaga);
                setControlleEQ(valor);
                SetPointNome("Torch");

                this.elementIcons = StateInventarioIcons.TORCH;
                break;
        }
    }

    /// <summary>
    /// Shows exactly one equipment model by hiding all of them and then enabling the chosen index.
    /// An index outside the array throws IndexOutOfRangeException after every model has already
    /// been hidden.
    /// </summary>
    public  void setControlleEQ(int valor)
    {
        for(int x = 0; x < objControlleEQ.Length; x++)
        {
            objControlleEQ[x].SetActive(false); 
        }

        objControlleEQ[valor].SetActive(true);
    }

    public void SetPointNome(string valor)
    {
        this.NomeObject = valor;

        NomeDisplay.text = "" + this.NomeObject;
    }

    public void SetPointDamega(int valor)
    {
        this.damegaPoint = valor;

        // Concatenating with an empty string turns the int into display text.
        this.DamegaDisplay.text = "" +this.damegaPoint;
    }


    /// <summary>
    /// Each call flips the inventory menu's active state, so one button can both open and close it.
    /// </summary>
    public void SetCloseFunction()
    {
        if (menuInventario.activeSelf)
        {
            menuInventario.SetActive(false);
        }
        else
        {
            menuInventario.SetActive(true);
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
