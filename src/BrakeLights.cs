/*
 * Switches brake lights for the vehicle the current level uses. Start picks the truck or jeep
 * light set by level number, BrakePressed and BrakePressedUp set and clear a press flag, and
 * Update holds the chosen lights at intensity 2 each frame while the flag is set.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class BrakeLights : MonoBehaviour
{
    public Light[] TruckLights;
    public Light[] JeepLights;
    /// <summary>
    /// 0 means TruckLights and 1 means JeepLights; a level not listed in Start keeps the default 0.
    /// </summary>
    int vehicle;
    bool Pressed;
    // Start is called before the first frame update
    void Start()
    {
        switch (GameManager.Instance.CurrentLevel)
        {
            case 1: vehicle = 0; break;
            case 2: vehicle = 0; break;
            case 4: vehicle = 1; break;
            case 5: vehicle = 1; break;
            case 6: vehicle = 1; break;
            case 8: vehicle = 1; break;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (Pressed)
        {
            if (vehicle == 0)
            {
                for (int i = 0; i < TruckLights.Length; i++)
                    TruckLights[i].intensity = 2;
            }
            else if (vehicle == 1)
            {
                for (int i = 0; i < JeepLights.Length; i++)
                    JeepLights[i].intensity = 2;
            }
        }
    }
    public void BrakePressed()
    {
        // The lights come on at the next Update, not here.
        Pressed = true;
    }
    public void BrakePressedUp()
    {
        Pressed = false;
        if (vehicle == 0)
        {
            for (int i = 0; i < TruckLights.Length; i++)
                TruckLights[i].intensity = 0;
        }
        else if (vehicle == 1)
        {
            for (int i = 0; i < JeepLights.Length; i++)
                JeepLights[i].intensity = 0;
        }
    }

}
