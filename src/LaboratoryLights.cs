/*
 * Fades a Light toward a target intensity and colour for each time-of-day phase. ChangeLight only
 * records the phase, and FixedUpdate steps the intensity until the target is passed and then
 * stops. Day aims for maxIntencity, dayIsComing and nightIsComing for mediumlIntencity, and night
 * for minIntencity.
 */
using UnityEngine;

public class LaboratoryLights : MonoBehaviour
{
    Light labLight;

    [SerializeField]
    float maxIntencity;
    [SerializeField]
    float minIntencity;
    [SerializeField]
    float mediumlIntencity;
    [SerializeField]
    float lightChangeSpeed;
    [SerializeField]
    Color dayLightColor;
    [SerializeField]
    Color nightLightColor;
    [SerializeField]
    bool lightIsChanging;
    TimeOfDay currentTimeOfDay;

    private void Awake()
    {
        labLight = GetComponent<Light>();
        // The day colour is read from the Light as placed in the scene, replacing the serialized
        // value.
        dayLightColor = labLight.color;
    }

    void FixedUpdate()
    {
        if (lightIsChanging)
            InternalChangeLight(currentTimeOfDay);
        
    }

    void InternalChangeLight(TimeOfDay newTimeOfDay)
    {
        switch (newTimeOfDay)
        {
            case TimeOfDay.day:
                if (labLight.color != dayLightColor)
                    labLight.color = dayLightColor;
                if (labLight.intensity < maxIntencity)
                    labLight.intensity += lightChangeSpeed * Time.deltaTime;
                else
                    lightIsChanging = false;
                break;
            case TimeOfDay.nightIsComing:
                if(labLight.intensity > mediumlIntencity)
                    labLight.intensity -= lightChangeSpeed * Time.deltaTime;
                else
                { 
                    // When dimming, the night colour is set only once the target is reached, while
                    // brightening sets the day colour at the start.
                    if (labLight.color != nightLightColor)
                        labLight.color = nightLightColor;
                    lightIsChanging = false;
                }
                break;
            case TimeOfDay.night:
                if (labLight.intensity > minIntencity)
                    labLight.intensity -= lightChangeSpeed * Time.deltaTime;
                else
                {
                    if (labLight.color != nightLightColor)
                        labLight.color = nightLightColor;
                    lightIsChanging = false;
                }
                break;
            case TimeOfDay.dayIsComing:
                if (labLight.color != dayLightColor)
                    labLight.color = dayLightColor;
                if (labLight.intensity < mediumlIntencity)
                    labLight.intensity += lightChangeSpeed * Time.deltaTime;
                else
                    lightIsChanging = false;
                break;
        }          
    }


    public void ChangeLight(TimeOfDay newTimeOfDay)
    {
        currentTimeOfDay = newTimeOfDay;
        lightIsChanging = true;
    }
}
