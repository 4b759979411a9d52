using UnityEngine;

public class Triggerrrrrrr : MonoBehaviour
{
    public GameObject  Camee;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnTriggerEnter(Collider c)
    {
        // Checking the root's tag lets any child collider of the player's vehicle count.
        if (c.gameObject.transform.root.tag == "Player")
        {
         // Pulls the camera in to a distance of 0.8.
         Camee.GetComponent<RCC_Camera>().TPSDistance = 0.8f;
        }
    }

  
}
