/*
 * Starts a Flurry analytics session once, in Awake, through the Flurry singleton typed as
 * IAnalytics. Logging is set to its most verbose level before the session starts. The key handed
 * to StartSession comes from GetAnadroidApiKey, which picks it by the running app's package
 * identifier, so the same script serves each of the listed pet apps.
 */
using Analytics;
using UnityEngine;

public class FlurryManager : MonoBehaviour
{
    void Awake()
    {
        IAnalytics analytics = MonoSingleton<Flurry>.Instance;
        analytics.SetLogLevel(LogLevel.All);
        // The first argument is empty and the second is the key chosen from the package
        // identifier.
        analytics.StartSession(string.Empty, GetAnadroidApiKey());
    }

    private string GetAnadroidApiKey()
    {
        string AppKey = string.Empty;

        // Each listed package identifier maps to its own key; any identifier not listed falls to
        // default and keeps the empty string, which is returned and passed on unchanged.
        switch (Application.identifier)
        {
            case "com.zone.talking.pets.labrador":
                {
                    AppKey = "FLURRY_API_KEY_LABRADOR";
                    break;
                }
            case "com.zone.talking.pets.chihuahua":
                {
                    AppKey = "FLURRY_API_KEY_CHIHUAHUA";
                    break;
                }
            case "com.zone.talking.pets.poodle":
                {
                    AppKey = "FLURRY_API_KEY_POODLE";
                    break;
                }
            case "com.zone.talking.pets.seal":
                {
                    AppKey = "FLURRY_API_KEY_SEAL";
                    break;
                }
            case "com.zone.talking.pets.giraffe":
                {
                    AppKey = "FLURRY_API_KEY_GIRAFFE";
                    break;
                }
            case "com.zone.talking.pets.lion":
                {
                    AppKey = "FLURRY_API_KEY_LION";
                    break;
                }
            case "com.zone.talking.pets.basset":
                {
                    AppKey = "FLURRY_API_KEY_BASSET";
                    break;
                }
            case "com.zone.talking.pets.bear":
                {
                    AppKey = "FLURRY_API_KEY_BEAR";
                    break;
                }
            case "com.zone.talking.pets.dalmatian":
                {
                    AppKey = "FLURRY_API_KEY_DALMATIAN";
                    break;
                }
            case "com.zone.talking.pets.cat":
                {
                    AppKey = "FLURRY_API_KEY_CAT";
                    break;
                }
            default:
                break;
        }

        return AppKey;
    }
}
