/*
 * Backs a pause and options UI. On start it fills the resolution dropdown from Screen.resolutions.
 * The public methods are UI callbacks that apply resolution, mixer volume, quality and fullscreen,
 * or return from the options panel to the pause menu.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;
using TMPro;

public class PauseOptionsControlle : MonoBehaviour
{

    [Header("Config. Display Options")]
    public AudioMixer audioMixer;
    public AudioMixer audioMixerSFX;
    public TMP_Dropdown resolutionsDropdown;
    Resolution[] resolutions;

    //------------------

    [Header("Config. Display Menu Pause")]
    public GameObject OptionsMenu;
    public GameObject PauseMenu;


    // Start is called before the first frame update
    void Start()
    {
        resolutions = Screen.resolutions;
        resolutionsDropdown.ClearOptions();

        List<string> options = new List<string>();

        // Stays 0 if no entry matches the current size. Screen.resolutions can list one size at
        // several refresh rates, which gives repeated labels, and the loop keeps the last match.
        int currentResolutionIndex = 0;
        for (int i = 0; i < resolutions.Length; i++)
        {
            string option = resolutions[i].width + " X " + resolutions[i].height;
            options.Add(option);

            if (resolutions[i].width == Screen.currentResolution.width)
            {
                if (resolutions[i].height == Screen.currentResolution.height)
                {
                    currentResolutionIndex = i;
                }
            }
        }

        resolutionsDropdown.AddOptions(options);
        // Dropdown indices equal array indices because the options were added in array order, and
        // SetResolution relies on that.
        resolutionsDropdown.value = currentResolutionIndex;
        resolutionsDropdown.RefreshShownValue();
    }


    //codigo para querer ativa ou cancelar o botão

    public void SetActiveMenuPause()
    {
        Debug.Log("Os sistemas de pause voltando no Game!!!!!");
        // Switches back only when the options panel is open; otherwise nothing changes.
        if (OptionsMenu.activeSelf)
        {
            PauseMenu.SetActive(true);
            OptionsMenu.SetActive(false);
        }
        else
        {
            Debug.Log("Nada Vai Acontecer!!!!!");
        }
    }
    


    public void SetResolution(int resolutionsIndex)
    {
        Resolution resolution = resolutions[resolutionsIndex];
        Screen.SetResolution(resolution.width, resolution.height, Screen.fullScreen);
    }

    public void SetVolume(float control)
    {
        // Sets the exposed mixer parameter named Volume. The value is passed through unchanged, so
        // the slider range must match that parameter's units.
        audioMixer.SetFloat("Volume", control);
        Debug.Log("Valor do volume do game: " + control);
    }

    public void SetVolumeSFX(float control)
    {
        audioMixerSFX.SetFloat("Volume", control);
        Debug.Log("Valor do volume do game: " + control);
    }

    public void SetQuality(int valorQuality)
    {
        QualitySettings.SetQualityLevel(valorQuality);
    }

    public void SetControlleFullscreen(bool controlState)
    {
        Screen.fullScreen = controlState;
    }
}
