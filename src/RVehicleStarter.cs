using UnityEngine;

/// <summary>
/// Holds the on-screen driving controls of a gameplay scene.
/// </summary>
public class RVehicleStarter : MonoBehaviour
{
    public static RVehicleStarter obj;
    public GameObject mobilecontrols;

    void Awake()
    {
        obj = this;
    }
}
