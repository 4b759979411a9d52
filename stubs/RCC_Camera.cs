// Stand-in for the car camera asset's RCC_Camera: it follows nothing and prints the distance it is set to.
using UnityEngine;

public class RCC_Camera : MonoBehaviour
{
    float _distance = 6f;

    public float TPSDistance
    {
        get { return _distance; }
        set
        {
            _distance = value;
            Debug.Log("Camera distance " + value);
        }
    }
}
