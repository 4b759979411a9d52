// Stand-in for the minimap asset's MapCanvasController: it draws no map and only holds what it follows.
using UnityEngine;

public class MapCanvasController : MonoBehaviour
{
    public static MapCanvasController Instance;
    public Transform playerTransform;

    void Awake()
    {
        Instance = this;
    }
}
