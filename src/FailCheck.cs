using UnityEngine;

public class FailCheck : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public  void OnTriggerEnter(Collider col)
    {
        // Root tag check lets any collider on the player's vehicle bring up the fail screen, once.
        if(col.gameObject.transform.root.tag=="Player" && !LevelComplete.obj.LevelFailBg.activeInHierarchy)
        {
            LevelComplete.obj.ShowLevelFail();
        }
    }
}
