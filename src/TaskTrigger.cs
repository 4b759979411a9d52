/*
 * When the player enters, opens the map canvas, hands the player's root transform to
 * MapCanvasController and shows the task panel 2.5 seconds later.
 */
using UnityEngine;

public class TaskTrigger : MonoBehaviour
{
    public GameObject MapCanvas;
    public GameObject TaskBg; 
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnTriggerEnter(Collider Co)
    {
        if (Co.gameObject.tag == "Player" && !LevelComplete.obj.LevelFailBg.activeInHierarchy )
        {
            MapCanvas.SetActive(true);
            Debug.LogError("CanAssignTask");
            Debug.LogError(TasksOn.TaskNum + "TaskNum");
            MapCanvasController.Instance.playerTransform = Co.gameObject.transform.root;
            // Disabling the box collider stops the trigger from firing again on re-entry, so the
            // delayed popup is scheduled only once.
            gameObject.GetComponent<BoxCollider>().enabled = false;
            Invoke("TaskPopUpDelay", 2.5f);


        }
    }
    public void TaskPopUpDelay()
    {
        TaskBg.SetActive(true);
    }
}
