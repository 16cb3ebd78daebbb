/*
 * Runs an in-game clock and blends two post-processing volumes to fade between day and night. Each
 * physics step, CalcTime advances seconds, minutes, hours and days, then ControlPPV ramps the
 * volume weights inside fixed hour windows and swaps the day and night display objects.
 * DisplayTime then writes the hour and minute to the text. StartControlPPV sets weights and
 * displays once to match the starting hour, because ControlPPV only touches them inside its
 * windows.
 */
using UnityEngine;
using TMPro;

using UnityEngine.Rendering.PostProcessing;

public class DayNightScript : MonoBehaviour
{
    public TextMeshProUGUI timeDisplay;
    public PostProcessVolume ppv;
    public PostProcessVolume ppv02;

    public GameObject[] dayDisplay = new GameObject[2];


    public float tick;
    float seconds;
    int mins;
    public int hours;
    int days = 1;

    // Start is called before the first frame update
    void Start()
    {
        StartControlPPV();
    }

    void FixedUpdate()
    {
        CalcTime();
        DisplayTime();
    }

    public void CalcTime()
    {

        // tick is game seconds per real second, so with tick 60 one real second adds one game
        // minute. Any excess past 60 is dropped by the reset below.
        seconds += Time.fixedDeltaTime * tick;


        if (seconds >= 60)
        {
            seconds = 0;
            mins += 1;
        }

        if (mins >= 60)
        {
            mins = 0;
            hours += 1;
        }

        if (hours >= 24)
        {
            hours = 0;
            days += 1;
        }

        ControlPPV();
    }

    public void ControlPPV()
    {

        // In the evening ppv02 rises first from 17:00, then ppv from 18:00. At 17:30 ppv02 weight
        // is 30/60 = 0.5. Weights peak at 59/60 and keep that value outside the window.
        if (hours >= 17 && hours < 18)
        {
            ppv02.weight = (float)mins / 60;
        }

        if (hours >= 18 && hours < 19)
        {
            ppv.weight = (float)mins / 60;

            if (mins >= 59)
            {
                dayDisplay[0].SetActive(false);
                dayDisplay[1].SetActive(true);
            }
        }

        // The morning reverses the order: ppv fades out from 04:00, then ppv02 from 05:00, and the
        // day display returns at 05:59.
        if (hours >= 4 && hours < 5)
        {
            ppv.weight = 1 - ((float)mins / 60);
        }

        if (hours >= 5 && hours < 6)
        {
            ppv02.weight = 1 - ((float)mins / 60);
            if (mins >= 59)
            {
                dayDisplay[0].SetActive(true);
                dayDisplay[1].SetActive(false);
            }
        }

    }

    public void StartControlPPV()
    {

        // A start at hour 17 leaves ppv02 at 0 so the evening ramp begins from zero. A start at
        // hour 5 leaves ppv at 0 because it has already faded out by then.
        if (hours >= 6 && hours < 19)
        {
            dayDisplay[0].SetActive(true);
            dayDisplay[1].SetActive(false);

            ppv.weight = 0;

            if (hours >= 18)
            {
                ppv02.weight = 1;
            } else
            {
                ppv02.weight = 0;
            }

        }
        else if ((hours >= 19) || (hours < 6))
        {
            dayDisplay[0].SetActive(false);
            dayDisplay[1].SetActive(true);

            ppv02.weight = 1;


            if ((hours >= 19) || (hours < 5))
            {
                ppv.weight = 1;
            } else
            {
                ppv.weight = 0;
            }
        }
    }



    public void DisplayTime()
    {
        // Days are counted but not shown; hours and minutes are zero-padded, e.g. 07:05.
        timeDisplay.text = string.Format("{0:00}:{1:00}", hours, mins);
    }


}
