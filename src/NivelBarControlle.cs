/*
 * Shows the player's experience on a slider recoloured from a gradient by its filled fraction,
 * plus level and skin points as text. SetMaxExperience sets the range before the value, so the
 * value is clamped against the new maximum rather than the old one.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// HUD experience bar with the player's level and skin points.
/// </summary>
public class NivelBarControlle : MonoBehaviour
{
    [Header("Config Display EX Player")]
    public TextMeshProUGUI nivelDisplay;
    public TextMeshProUGUI skinDisplay;

    [Header("Config Slider Player")]
    public Slider slider;
    public Gradient gradient;
    public Image fill;

    public void SetMaxExperience(int ValorMax, int valorNormal)
    {
        slider.maxValue = ValorMax;
        slider.value = valorNormal;
        fill.color = gradient.Evaluate(slider.normalizedValue);
    }

    public void SetExperience(int valor)
    {
        slider.value = valor;
        fill.color = gradient.Evaluate(slider.normalizedValue);
    }

    public void SetPointNivel(int valor)
    {
        nivelDisplay.text = "" + valor;
    }

    public void SetPointSkin(int valor)
    {
        skinDisplay.text = "" + valor;
    }
}
