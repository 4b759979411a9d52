using UnityEngine;

public class TasksOn : MonoBehaviour
{
    public GameObject[] AllTasksInEachTheme;
    /// <summary>
    /// Static so that the briefing and trigger scripts can read the chosen task.
    /// </summary>
    public static int TaskNum;
    // Start is called before the first frame update
    void Start()
    {
       // The integer Random.Range excludes its maximum, so TaskNum runs from 0 to Length-1.
       TaskNum= Random.Range(0, AllTasksInEachTheme.Length);
            AllTasksInEachTheme[TaskNum].SetActive(true);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
