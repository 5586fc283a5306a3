/*
 * Counts down one day-and-night period per day and sets the static timeOfDay that characters read.
 * When the timer falls below the night length, the phase becomes nightIsComing and the countdown
 * pauses until StartTimer, reached through Character.continueTiming, resumes it. At zero the timer
 * refills, the phase becomes dayIsComing, a day is subtracted and the countdown pauses again. Each
 * phase change is passed to every LaboratoryLights in sceneLights.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class GlobalTimer : MonoBehaviour
{
    [SerializeField]
    float timer;
    [SerializeField]
    float oneDayTime;
    [SerializeField]
    float oneNightTime;
    [SerializeField]
    int nombersOfDays;
    [SerializeField]
    int minNombersofDaysForWarning;
    [SerializeField]
    Text dayTimerText;
    [SerializeField]
    Text TimeTimerText;
    [SerializeField]
    Color nightTextColor;
    [SerializeField]
    Color dayTextColor;
    [SerializeField]
    Color warningTextColor;

    public static TimeOfDay timeOfDay;
    
    bool timeOnPause;

    [SerializeField]
    private List<LaboratoryLights> sceneLights = new List<LaboratoryLights>();

    public delegate void TimerDelegate(string timeOfDay);
    public static event TimerDelegate ChangeTimeOfDay;

    public void ChangeSettings(float _oneDayMin, float _oneNightMin, int _nombersOfDays)
    {
        nombersOfDays = _nombersOfDays;
        // Both lengths are given in minutes and converted to seconds; e.g. (2, 1, 5) gives a 120 s
        // day and a 60 s night, timer 180.
        oneDayTime = _oneDayMin * 60;
        oneNightTime = _oneNightMin * 60;
        dayTimerText.text = nombersOfDays.ToString();
        timer = oneDayTime + oneNightTime;
        TimeTimerText.text = TimeToMinets(timer);
    }

    private void OnEnable()
    {
        Character.continueTiming += StartTimer;
    }

    private void OnDisable()
    {
        Character.continueTiming -= StartTimer;
    }

    private void StartTimer(TimeOfDay newTimeOfDay)
    {
        timeOnPause = false;
        timeOfDay = newTimeOfDay;
        foreach (LaboratoryLights lights in sceneLights)
        {
            lights.ChangeLight(timeOfDay);
        }                            
    }

    string TimeToMinets(float seconds)
    {
        // Example: 185.7 seconds gives 3 minutes and 185 − 180 = 5, shown as 3:05, with the
        // fraction dropped.
        int minets = (int)(seconds / 60f);
        int seconds1 = (int)seconds - minets * 60;
        return minets + ":" + seconds1.ToString("00");
    }

    void Awake()
    {
        dayTimerText.text = nombersOfDays.ToString();
        timer = oneDayTime + oneNightTime;
        TimeTimerText.text = TimeToMinets(timer);
        // The day colour is read from the text as set in the scene, replacing the serialized
        // value, so the text can be restored after night.
        dayTextColor = TimeTimerText.color;
        timeOfDay = TimeOfDay.day;
    }


    // Update is called once per frame
    void Update()
    {
        if (InputManager.isPause)
            return;
        if (nombersOfDays > 0)
        {
            if(!timeOnPause)
            {
                timer -= Time.deltaTime;
                TimeTimerText.text = TimeToMinets(timer);
            }            

            if (timeOfDay == TimeOfDay.day)
            {
                // Example: a 120 s day and a 60 s night start at 180. After 120 s the timer drops
                // below 60 and nightIsComing begins.
                if (timer < oneNightTime)
                {
                    timeOfDay = TimeOfDay.nightIsComing;
                    TimeTimerText.color = nightTextColor;
                    foreach (LaboratoryLights lights in sceneLights)
                    {
                        lights.ChangeLight(timeOfDay);
                    }
                    // The clock stays held while the characters change over, until Character
                    // raises continueTiming.
                    timeOnPause = true;
                }

            }
            else if (timeOfDay == TimeOfDay.night)
            {
                if (timer <= 0)
                {
                    timer = oneDayTime + oneNightTime;
                    timeOfDay = TimeOfDay.dayIsComing;
                    TimeTimerText.color = dayTextColor;
                    foreach (LaboratoryLights lights in sceneLights)
                    {
                        lights.ChangeLight(timeOfDay);
                    }
                    timeOnPause = true;
                    nombersOfDays -= 1;
                    dayTimerText.text = nombersOfDays.ToString();
                    // Example: with the warning level at 2, going from 3 to 2 days turns the
                    // counter to the warning colour, and nothing here sets it back.
                    if (nombersOfDays <= minNombersofDaysForWarning)
                        dayTimerText.color = warningTextColor;
                }
            }
        }
        else
        {
            Debug.Log("Finita");
        }


    }
}
