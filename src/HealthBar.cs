/*
 * Keeps two HUD bars, health and energy, in line with numbers handed in from outside. Each setter
 * writes the slider, then recolours its fill image from its gradient at the filled fraction, so
 * the colour follows how full the bar is, not the raw number.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// HUD bars for the player's life and energy; SystemControllePlayer and Myplayercontrolle set them.
/// </summary>
public class HealthBar : MonoBehaviour
{
    [Header("Config Slider Health")]
    public Slider slider;
    public Gradient gradient;
    public Image fill;

    [Header("Config Slider Energy")]
    public Slider sliderEnergy;
    public Gradient gradientEnergy;
    public Image fillEnergy;

    public void setmaxhealth(int health)
    {
        slider.maxValue = health;
        slider.value = health;
        fill.color = gradient.Evaluate(1f);
    }

    public void sethealth(int health)
    {
        slider.value = health;
        fill.color = gradient.Evaluate(slider.normalizedValue);
    }

    public void SetHealthMorePoint(int point)
    {
        // Adds to the value instead of replacing it; the slider clamps the sum, so with a maximum
        // of 100 and a value of 90, adding 20 leaves 100.
        slider.value += point;
        fill.color = gradient.Evaluate(slider.normalizedValue);
    }

    public void setmaxEnergy(int energy)
    {
        sliderEnergy.maxValue = energy;
        sliderEnergy.value = energy;
        fillEnergy.color = gradientEnergy.Evaluate(1f);
    }

    public void setEnergy(int energy)
    {
        sliderEnergy.value = energy;
        fillEnergy.color = gradientEnergy.Evaluate(sliderEnergy.normalizedValue);
    }
}
