/*
 * Drives the buttons of both the main menu and the pause menu by toggling panel GameObjects, with
 * controlleFuntions choosing whether each public method acts in PAUSE or MENU mode. A base panel
 * with the logo links to the options, restart, extra and quit panels. SetRealoadGame,
 * SetExtraGame, SetActiveOptionsGame and SetQuitGame each open one panel and hide the base. The
 * SetROptions methods take a confirm flag: true loads a scene or quits, and false closes the
 * sub-panel and restores the base. Scene loads use the build indices held in cenaIndice.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MenuControlle : MonoBehaviour
{
    /// <summary>
    /// Scene build indices 0, 1 and 2, filled in Start; only entries 0 and 1 are ever loaded here.
    /// </summary>
    private int[] cenaIndice = new int[3];

    /// <summary>
    /// controlleFuntions is not assigned in this class, so its value comes from the serialized
    /// component; every public method switches on it, letting one component serve the main menu
    /// (MENU) or the pause menu (PAUSE).
    /// </summary>
    [Header("Config. Menu Controle Principal")]
    public ControlMenuFuntions controlleFuntions;


    [Header("Config de seleção do Menu")]
    public GameObject menuPause;
    public GameObject menuControlleBase;
    public GameObject menuQuitGame;
    public GameObject menuRestartGame;
    public GameObject menuOptions;
    public GameObject menuExtra;

    [Header("Config de Extras do Menu")]
    public GameObject logoGame;
    
    // Start is called before the first frame update
    void Start()
    {
        cenaIndice[0] = 0;
        cenaIndice[1] = 1;
        cenaIndice[2] = 2;

        // Either way all sub-panels start hidden; the base panel and logo are switched on only
        // when the base was off, so an already active base keeps the logo as it was.
        if (menuControlleBase.activeSelf == false)
        {
            menuControlleBase.SetActive(true);
            logoGame.SetActive(true);
            menuOptions.SetActive(false);
            menuRestartGame.SetActive(false);
            menuQuitGame.SetActive(false);
            menuExtra.SetActive(false);
        }
        else
        {
            Debug.Log("Esta Tudo certo Agora!!!!!");
            menuOptions.SetActive(false);
            menuRestartGame.SetActive(false);
            menuQuitGame.SetActive(false);
            menuExtra.SetActive(false);

        }
    }

    /// <summary>
    /// Acts only while the pause panel is shown. In PAUSE it hides the panel and sets time back to
    /// 1x; in MENU it hides the panel and loads scene index 1.
    /// </summary>
    public void SetActiveGame()
    {
        switch (controlleFuntions)
        {
            case ControlMenuFuntions.PAUSE:
                if (menuPause.activeSelf == true)
                {
                    menuPause.SetActive(false);
                    Time.timeScale = 1f;
                }
                else
                {
                    Debug.Log("Nada Vai Acontecer!!!!!");
                }
            break;

            case ControlMenuFuntions.MENU:
                if (menuPause.activeSelf == true)
                {
                    menuPause.SetActive(false);
                    SceneManager.LoadScene(cenaIndice[1]);
                    
                }
                else
                {
                    Debug.Log("Nada Vai Acontecer!!!!!");
                }
            break;
        }
    }

    /// <summary>
    /// Opens the restart panel and hides the base panel; both modes do the same, and a second call
    /// while the panel is open only logs.
    /// </summary>
    public void SetRealoadGame()
    {
        switch (controlleFuntions)
        {
            case ControlMenuFuntions.PAUSE:
                Debug.Log("Os sistemas de options de restart do Game!!!!!");
                if (menuRestartGame.activeSelf == false)
                {

                    menuRestartGame.SetActive(true);
                    menuControlleBase.SetActive(false);

                }
                else
                {
                    Debug.Log("Nada Vai Acontecer!!!!!");
                }
            break;
            case ControlMenuFuntions.MENU:
                Debug.Log("Iniciando o Game!!!!!");
                if (menuRestartGame.activeSelf == false)
                {

                    menuRestartGame.SetActive(true);
                    menuControlleBase.SetActive(false);

                }
                else
                {
                    Debug.Log("Nada Vai Acontecer!!!!!");
                }
            break;
        }
    }

    /// <summary>
    /// Opens the extra panel, hiding the base panel and the logo; the guard tests the restart
    /// panel, so nothing opens while that panel is visible.
    /// </summary>
    public void SetExtraGame()
    {
        switch (controlleFuntions)
        {
            case ControlMenuFuntions.PAUSE:
                Debug.Log("Os sistemas de Extra do Game!!!!!");
                if (menuRestartGame.activeSelf == false)
                {
                    menuExtra.SetActive(true);
                    menuControlleBase.SetActive(false);
                    logoGame.SetActive(false);

                }
                else
                {
                    Debug.Log("Nada Vai Acontecer!!!!!");
                }
            break;
            case ControlMenuFuntions.MENU:
                Debug.Log("Iniciando a opções Extra do Game!!!!!");
                if (menuRestartGame.activeSelf == false)
                {
                    menuExtra.SetActive(true);
                    menuControlleBase.SetActive(false);
                    logoGame.SetActive(false);

                }
                else
                {
                    Debug.Log("Nada Vai Acontecer!!!!!");
                }
            break;
        }
    }

    /// <summary>
    /// Opens the options panel over the hidden base panel, the same in both modes; no method here
    /// hides menuOptions again apart from Start.
    /// </summary>
    public void SetActiveOptionsGame()
    {
        switch (controlleFuntions)
        {
            case ControlMenuFuntions.PAUSE:
                Debug.Log("Os sistemas de options do Game!!!!!");
                if (menuOptions.activeSelf == false)
                {


                    menuOptions.SetActive(true);
                    menuControlleBase.SetActive(false);


                }
                else
                {
                    Debug.Log("Nada Vai Acontecer!!!!!");
                }
            break;
            case ControlMenuFuntions.MENU:
                Debug.Log("Os sistemas de options do Game!!!!!");
                if (menuOptions.activeSelf == false)
                {


                    menuOptions.SetActive(true);
                    menuControlleBase.SetActive(false);


                }
                else
                {
                    Debug.Log("Nada Vai Acontecer!!!!!");
                }
            break;
        }
    }

    /// <summary>
    /// Confirm (true) or cancel (false) for the quit panel. Confirming in PAUSE loads scene index
    /// 0, and in MENU it calls Application.Quit, which does nothing in the editor. Cancelling in
    /// either mode closes the quit panel and shows the base panel again.
    /// </summary>
    public void SetROptionsQuitGame(bool options)
    {
        switch (controlleFuntions)
        {
            case ControlMenuFuntions.PAUSE:
                if (options == true)
                {
                    Debug.Log("Saindo do Game Para o Menu!!!!!");
                    SceneManager.LoadScene(cenaIndice[0]);
                    // This still runs before the new scene appears, because LoadScene completes on
                    // the next frame. Time.timeScale is global, so without this the loaded scene
                    // would keep the current scale.
                    Time.timeScale = 1f;
                }
                else
                {
                    if (menuQuitGame.activeSelf == true)
                    {
                        menuQuitGame.SetActive(false);
                        menuControlleBase.SetActive(true);

                    }
                    else
                    {
                        Debug.Log("Nada Vai Acontecer!!!!!");
                    }
                }
            break;
            case ControlMenuFuntions.MENU:
                if (options == true)
                {
                    Debug.Log("Saindo do Game!!!!!");
                    Application.Quit();
                }
                else
                {
                    if (menuQuitGame.activeSelf == true)
                    {
                        menuQuitGame.SetActive(false);
                        menuControlleBase.SetActive(true);


                    }
                    else
                    {
                        Debug.Log("Nada Vai Acontecer!!!!!");
                    }
                }
            break;
        }
    }

    /// <summary>
    /// Confirm or cancel for the restart panel, and also the back action for the extra panel.
    /// Confirming in PAUSE reloads scene index 1 at normal speed, while confirming in MENU only
    /// logs. Cancelling hides both panels and restores the base panel and logo, undoing
    /// SetRealoadGame or SetExtraGame.
    /// </summary>
    public void SetROptionsRestartGame(bool options)
    {
        switch (controlleFuntions)
        {
            case ControlMenuFuntions.PAUSE:
                if (options == true)
                {
                    Debug.Log("Reiniciano a fase do Game!!!!!");
                    SceneManager.LoadScene(cenaIndice[1]);
                    Time.timeScale = 1f;
                }
                else
                {
                    if (menuRestartGame.activeSelf == true || menuExtra.activeSelf == true)
                    {
                        menuRestartGame.SetActive(false);
                        menuExtra.SetActive(false);
                        menuControlleBase.SetActive(true);
                        logoGame.SetActive(true);
                    }
                    else
                    {
                        Debug.Log("Nada Vai Acontecer!!!!!");
                    }
                }
            break;
            case ControlMenuFuntions.MENU:
                if (options == true)
                {
                    Debug.Log("Nada");
                }
                else
                {
                    if (menuRestartGame.activeSelf == true || menuExtra.activeSelf == true)
                    {
                        menuRestartGame.SetActive(false);
                        menuExtra.SetActive(false);
                        menuControlleBase.SetActive(true);
                        logoGame.SetActive(true);
                    }
                    else
                    {
                        Debug.Log("Nada Vai Acontecer!!!!!");
                    }
                }
            break;
        }
    }

    /// <summary>
    /// Opens the quit confirmation panel over the hidden base panel, the same in both modes;
    /// SetROptionsQuitGame(false) reverses it.
    /// </summary>
    public void SetQuitGame()
    {
        switch (controlleFuntions)
        {
            case ControlMenuFuntions.PAUSE:
                Debug.Log("Os sistemas de options de saida do Game!!!!!");
                if (menuQuitGame.activeSelf == false)
                {

                    menuQuitGame.SetActive(true);
                    menuControlleBase.SetActive(false);

                }
                else
                {
                    Debug.Log("Nada Vai Acontecer!!!!!");
                }
            break;

            case ControlMenuFuntions.MENU:
                Debug.Log("Os sistemas de options de saida do Game!!!!!");
                if (menuQuitGame.activeSelf == false)
                {

                    menuQuitGame.SetActive(true);
                    menuControlleBase.SetActive(false);

                }
                else
                {
                    Debug.Log("Nada Vai Acontecer!!!!!");
                }
            break;
        }
    }
}
