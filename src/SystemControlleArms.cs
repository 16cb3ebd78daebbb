/*
 * Turns mouse-wheel input into the current weapon slot and shows the matching HUD icon. Update
 * moves fov between fovMen and fovMax and hands it to setVeluosWeapons. That method skips slots
 * the player lacks by reading the flags on SystemControllePlayer, writes iconsControlle and calls
 * setIconsWeapons. SetEquipment reads iconsControlle every frame, and SystemControllePlayer sets
 * fovMax through SetweaponsPlayer in its Start.
 */
using UnityEngine;

public class SystemControlleArms : MonoBehaviour
{
    private GameManager _gamemanager;
    private SystemControllePlayer controllePlayer;

	/// <summary>
	/// One HUD icon per slot from 0 to 6; after a slot change exactly one of them is active.
	/// </summary>
	public GameObject[] playerWeaponIcons;

	//Pega o nome da Weapon
	public StateIcons iconsControlle;

	/// <summary>
	/// When true, Update ignores the scroll wheel and the slot stays fixed.
	/// </summary>
	public bool isStopArms;

    private GameObject player;

    //Config Raycast:
    public Camera mainCamera;

	//Contador de Weapons:
	public int fov;
	/// <summary>
	/// fovMax is the highest reachable slot and is replaced by SetweaponsPlayer. fovMen is never
	/// assigned, so the lower limit stays 0.
	/// </summary>
	private int fovMax = 5, fovMen;

	void Start()
	{	
        _gamemanager = FindObjectOfType(typeof(GameManager)) as GameManager;
        controllePlayer = FindObjectOfType(typeof(SystemControllePlayer)) as SystemControllePlayer;

        player = GameObject.Find("Player");
    }

    /// <summary>
    /// With the default weaponsLevel of 1 from SystemControllePlayer, the wheel can only reach
    /// slots 0 and 1.
    /// </summary>
    public void SetweaponsPlayer(int valor)
    {
        fovMax = valor;
    }

	/// <summary>
	/// Every state except SHIELD runs the same body: hide all icons, then show
	/// playerWeaponIcons[valor]. So valor, not state, picks the icon, and it must be a valid index.
	/// </summary>
	public void setIconsWeapons(StateIcons state, int valor)
	{
        switch (state)
        {
            case StateIcons.SWORD:
                for (int a = 0; a < playerWeaponIcons.Length; a++)
                {
                    playerWeaponIcons[a].SetActive(false);
                }
                playerWeaponIcons[valor].SetActive(true);
            break;

            case StateIcons.BOW:
				for (int a = 0; a < playerWeaponIcons.Length; a++)
				{
					playerWeaponIcons[a].SetActive(false);
				}
				playerWeaponIcons[valor].SetActive(true);
			break;

            case StateIcons.AXE:
				for (int a = 0; a < playerWeaponIcons.Length; a++)
				{
					playerWeaponIcons[a].SetActive(false);
				}
				playerWeaponIcons[valor].SetActive(true);
			break;

            case StateIcons.PICKAXE:
				for (int a = 0; a < playerWeaponIcons.Length; a++)
				{
					playerWeaponIcons[a].SetActive(false);
				}
				playerWeaponIcons[valor].SetActive(true);
			break;

            case StateIcons.TORCH:
				for (int a = 0; a < playerWeaponIcons.Length; a++)
				{
					playerWeaponIcons[a].SetActive(false);
				}
				playerWeaponIcons[valor].SetActive(true);
			break;

            case StateIcons.HEALING:
				for (int a = 0; a < playerWeaponIcons.Length; a++)
				{
					playerWeaponIcons[a].SetActive(false);
				}
				playerWeaponIcons[valor].SetActive(true);
			break;

            case StateIcons.ENERGY:
				for (int a = 0; a < playerWeaponIcons.Length; a++)
				{
					playerWeaponIcons[a].SetActive(false);
				}
				playerWeaponIcons[valor].SetActive(true);
			break;

            case StateIcons.SHIELD:
			break;
        }
    }

	/// <summary>
	/// Slots 1 to 4 need the matching flag on SystemControllePlayer. When it is off, the slot moves
	/// one further in the scroll direction (State true is up) and is retried, and fov follows; up
	/// at fovMax it turns back down. Example: bow off and axe on, scrolling up from 0 lands on 2
	/// (AXE). Scrolling down past a missing slot 1 lands on 0.
	/// </summary>
	void setVeluosWeapons(int valor, bool State)
	{
        // Slots 0, 5 and 6 need no flag. A downward search therefore always stops at 0, and an
        // upward one stops at 5 once fovMax lets it get there.
        switch(valor)
        {
            case 0:
                iconsControlle = StateIcons.SWORD;
                setIconsWeapons(iconsControlle, valor);
            break;

            case 1:
                if (controllePlayer.isBow)
                {
                    iconsControlle = StateIcons.BOW;
                    setIconsWeapons(iconsControlle, valor);
                }
                else
                {
                    if (State && valor < fovMax)
                    {
                        valor += 1;
                        // fov follows valor so that the next wheel step starts from the slot
                        // actually shown.
                        fov = valor;
                        setVeluosWeapons(fov, true);
                    }
                    else
                    {
                        valor -= 1;
                        fov = valor;
                        setVeluosWeapons(fov, false);
                    }
                }
            break;

            case 2:
                if (controllePlayer.isAxe)
                {
                    iconsControlle = StateIcons.AXE;
                    setIconsWeapons(iconsControlle, valor);
                }
                else
                {
                    if (State && valor < fovMax)
                    {
                        valor += 1;
                        fov = valor;
                        setVeluosWeapons(fov, true);
                    }
                    else
                    {
                        valor -= 1;
                        fov = valor;
                        setVeluosWeapons(fov, false);
                    }
                }
            break;

            case 3:
                if (controllePlayer.isPickaxe)
                {
                    iconsControlle = StateIcons.PICKAXE;
                    setIconsWeapons(iconsControlle, valor);
                }
                else
                {
                    if (State && valor < fovMax)
                    {
                        valor += 1;
                        fov = valor;
                        setVeluosWeapons(fov, true);
                    }
                    else
                    {
                        valor -= 1;
                        fov = valor;
                        setVeluosWeapons(fov, false);
                    }
                }
            break;

            case 4:
                if (controllePlayer.isTorch)
                {
                    iconsControlle = StateIcons.TORCH;
                    setIconsWeapons(iconsControlle, valor);
                }
                else
                {
                    // Example: fovMax is 4 and isTorch is false. Scrolling up from 3 makes fov 4,
                    // but the check 4 < 4 fails. The search turns down to 3 and shows the pickaxe
                    // if isPickaxe is set.
                    if (State && valor < fovMax)
                    {
                        valor += 1;
                        fov = valor;
                        setVeluosWeapons(fov, true);
                    }
                    else
                    {
                        valor -= 1;
                        fov = valor;
                        setVeluosWeapons(fov, false);
                    }
                }
            break;

            case 5:
                iconsControlle = StateIcons.HEALING;
                setIconsWeapons(iconsControlle, valor);
            break;

            case 6:
                iconsControlle = StateIcons.ENERGY;
                setIconsWeapons(iconsControlle, valor);
            break;

            // Only reached if fov goes past 6.
            default:
                Debug.Log("Não tem valor!!!");
            break;
        }
    }

    /// <summary>
    /// Each wheel notch moves fov by one, and a step past either limit is refused. A zero axis
    /// value leaves the slot unchanged.
    /// </summary>
    void Update()
	{
		if(!isStopArms)
		{
            if (Input.GetAxis("Mouse ScrollWheel") > 0f)
            {
                if (fov < fovMax)
                {
                    fov += 1;
                    setVeluosWeapons(fov, true);
                }
                else
                {
                    // fov can already be above fovMax if SetweaponsPlayer lowered the limit; this
                    // pulls it back to the limit.
                    fov = fovMax;
                }
            }
            else if (Input.GetAxis("Mouse ScrollWheel") < 0f)
            {
                if (fov > fovMen)
                {
                    fov -= 1;
                    setVeluosWeapons(fov, false);
                }
                else
                {
                    fov = fovMen;
                }
            }
		}
	}
}
