/*
 * Holds the player's level, life, energy, experience, inventory counts and weapon unlock flags,
 * and pushes changes to HealthBar and NivelBarControlle. Start caches the base stats and scales
 * them to the starting level through StartingLevelPlayer. It then passes weaponsLevel to
 * SystemControlleArms as its slot limit. SetExperiencePlayer and NewLevelPlayer call each other,
 * so one large grant can climb several levels. Update also toggles the inventory and pause menus.
 */
using UnityEngine;

public enum PotionsModelos
{
    HEALTHDRINK = 0,
    ENERGYDRINK = 1
}

public class SystemControllePlayer : MonoBehaviour
{
    private HealthBar healthPlayerControlle;
    private NivelBarControlle nivelBarPlayerControlle;
    private SystemControlleArms systemArms;

    [Header("Initial Player Settings")]
	public LayerMask hitmask;

    /// <summary>
    /// Captured in Start before StartingLevelPlayer overwrites BasicPlayerBase and
    /// maxLevelExperience; all later level math uses these saved values.
    /// </summary>
    private int OriginalBasicPlayerBase;
    private int OriginalBasicExperience;

    public int BasicPlayerBase = 100;
    public int maxLife = 100;
    public int maxEnergy = 100;
    public int maxLevelExperience = 100;

    //Config Player Level:
    public int maxLevelPlayer = 100;
    [Range(1, 100)]
    public int PlayerLevel = 1;
    /// <summary>
    /// Becomes SystemControlleArms.fovMax, the highest slot the scroll wheel can reach.
    /// </summary>
    [Range(1, 6)]
    public int weaponsLevel = 1;

    [Header("Basic Player Settings")]
    public int lifePlayer;
    public int energyPlayer;
	public int experience;

    [Header("Player Basic Points")]
    public int amountEnergyPotions;
    public int amountHealthPotions;
	public int numberArrows;
    public int numberTorches;

    [Header("Extra Player Elements")]
    //Objetos no Inventario
    public GameObject arrowsObjects;
    public GameObject menuInventario;
    public GameObject menuPause;
    public int skinPoints;

    [Header("Basic Player Total")]
	//Conf. Load Player
	public int maximumPlayerLoad = 100;
	
    [Header("Player Basic Attacks")]
	public int swordDamage = 25;
	public int arrowDamage = 15;
	public int axeDamage = 10;
	public int pickaxeDamage = 10;
    public int torchDamaga = 10;
    public int torchLifetime = 15;

    [Header("Config. Equip Player")]
    public bool isBow;
    public bool isAxe, isPickaxe, isTorch;

    [Header("Config. Nivel Weapons Player")]
    [Range(1, 5)]
    public int swordNivel = 1;
    [Range(1, 5)]
    public int arrowNivel = 1;
    [Range(1, 5)]
    public int axeNivel = 1;
    [Range(1, 5)]
    public int pickaxeNivel = 1;
    [Range(1, 5)]
    public int torchNivel = 1;

    void Start()
    {
        nivelBarPlayerControlle = FindObjectOfType(typeof(NivelBarControlle)) as NivelBarControlle;
        healthPlayerControlle = FindObjectOfType(typeof(HealthBar)) as HealthBar;
        systemArms = FindObjectOfType(typeof(SystemControlleArms)) as SystemControlleArms;

        // Must run before StartingLevelPlayer, because that method reads OriginalBasicExperience.
        OriginalBasicPlayerBase = BasicPlayerBase;
        OriginalBasicExperience = maxLevelExperience;

        StartingLevelPlayer(PlayerLevel, BasicPlayerBase);

        systemArms.SetweaponsPlayer(weaponsLevel);
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.N))
        {
            SetExperiencePlayer(7550);
        }

        ControlleInventario();
    }

    public void ControlleInventario()
    {
        // The inventory opens or closes only while the pause menu is hidden, and the pause menu
        // only while the inventory is hidden, so at most one of them is open.
        if(Input.GetKeyDown(KeyCode.I) && !menuPause.activeSelf)
        {
            if (menuInventario.activeSelf)
            {
                menuInventario.SetActive(false);
            } else
            {
                menuInventario.SetActive(true);
            }
        }

        if(Input.GetKeyDown(KeyCode.Escape) && !menuInventario.activeSelf)
        {
            if(menuPause.activeSelf)
            {
                menuPause.SetActive(false);
                Time.timeScale = 1;
            }else
            {
                menuPause.SetActive(true);
                // A time scale of 0 halts time-scaled updates until the pause menu closes again.
                Time.timeScale = 0;
            }
        }
    }

    /// <summary>
    /// Raises the level by one, adds a skin point and refills life and energy. Max life grows by
    /// half the original base, max energy by a quarter of it, and the experience target becomes
    /// base experience times level. Example: base 100 and base experience 100 at level 1 give +50
    /// life, +25 energy and a target of 200 at level 2. valorExtra is the leftover experience, fed
    /// back through SetExperiencePlayer.
    /// </summary>
    public void NewLevelPlayer(int valorExtra)
    {
        if(PlayerLevel < maxLevelPlayer)
        {
            PlayerLevel += 1;
            skinPoints += 1;

            maxLife = maxLife + (OriginalBasicPlayerBase / 2);
            maxEnergy = maxEnergy + (OriginalBasicPlayerBase / 4);
            maxLevelExperience = OriginalBasicExperience * PlayerLevel;
            lifePlayer = maxLife;
            energyPlayer = maxEnergy;

            healthPlayerControlle.setmaxhealth(lifePlayer);
            nivelBarPlayerControlle.SetMaxExperience(maxLevelExperience, experience);
            nivelBarPlayerControlle.SetPointNivel(PlayerLevel);
            nivelBarPlayerControlle.SetPointSkin(skinPoints);
            healthPlayerControlle.setmaxEnergy(energyPlayer);

            SetExperiencePlayer(valorExtra);
        }
    }

    /// <summary>
    /// Example: with experience at 90 of 100, a grant of 30 gives 120, which reaches the target.
    /// The 20 over is carried into NewLevelPlayer, which raises the target to 200 and adds the 20
    /// back. At maxLevelPlayer, experience is capped at the target instead.
    /// </summary>
    public void SetExperiencePlayer(int valor)
    {
        experience += valor;

        if (experience >= maxLevelExperience)
        {
            if(PlayerLevel < maxLevelPlayer)
            {
                int newExp = experience - maxLevelExperience;
                // Reset before NewLevelPlayer so the carried amount is added to zero and not to
                // the old total.
                experience = 0;

                NewLevelPlayer(newExp);
            }
            else
            {
                experience = maxLevelExperience;

                nivelBarPlayerControlle.SetExperience(experience);
            }
        }
        else
        {
            nivelBarPlayerControlle.SetExperience(experience);
        }
    }

    /// <summary>
    /// Scales the stats from level 1 straight to Valor. With the defaults (level 1, base 100):
    /// maxLife becomes 100 + 50 = 150, maxEnergy becomes 100 + 25 = 125, the experience target is
    /// 100 and there is one skin point. A starting level at or above maxLevelPlayer is clamped to
    /// that maximum.
    /// </summary>
    public void StartingLevelPlayer(int Valor, int ValorBase)
    {
        if (maxLevelPlayer > PlayerLevel)
        {
            skinPoints = Valor;
            maxLife = maxLife + (ValorBase / 2) * Valor;
            maxEnergy = maxEnergy + (ValorBase / 4) * Valor;
            BasicPlayerBase = ValorBase * Valor;
            maxLevelExperience = OriginalBasicExperience * Valor;
            lifePlayer = maxLife;
            energyPlayer = maxEnergy;

            healthPlayerControlle.setmaxhealth(lifePlayer);
            healthPlayerControlle.setmaxEnergy(energyPlayer);
            nivelBarPlayerControlle.SetMaxExperience(maxLevelExperience, experience);
            nivelBarPlayerControlle.SetPointNivel(PlayerLevel);
            nivelBarPlayerControlle.SetPointSkin(skinPoints);
        }
        else
        {
            Valor = maxLevelPlayer;
            skinPoints = Valor;

            maxLife = maxLife + (ValorBase / 2) * Valor;
            maxEnergy = maxEnergy + (ValorBase / 4) * Valor;
            BasicPlayerBase = ValorBase * Valor;
            maxLevelExperience = OriginalBasicExperience * Valor;
            lifePlayer = maxLife;
            energyPlayer = maxEnergy;
            PlayerLevel = maxLevelPlayer;

            healthPlayerControlle.setmaxhealth(lifePlayer);
            healthPlayerControlle.setmaxEnergy(energyPlayer);
            nivelBarPlayerControlle.SetMaxExperience(maxLevelExperience, experience);
            nivelBarPlayerControlle.SetPointNivel(PlayerLevel);
            nivelBarPlayerControlle.SetPointSkin(skinPoints);
        }
    }
}
