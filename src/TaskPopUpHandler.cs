/*
 * Shows the briefing for the chosen task and holds play until it is dismissed. Start hides the
 * mobile controls and pause button and fills the text from TasksOn.TaskNum. Okclick shows the
 * timer, closes the popup, calls Exitttt.instance.Delay and restores the pause button and
 * controls.
 */
using UnityEngine;
using UnityEngine.UI;
public class TaskPopUpHandler : MonoBehaviour
{
    public GameObject TimerCanvas;
    public GameObject PauseButt;
    public Text TaskPopUpDescriptions;
    string[] TaskDescriptions = new string[5]
    {
        "The thief has escaped with a car! Catch him before he gets away with it.",
        "The thief has planned a robbery, catch him before time up.",
        "There is the threat given by the robbers that the cash will be robbed. Complete the task before time ends.",
        "There is a box full of armed weapons being robbed by the thief from your street. Catch him before he runs away.",
        " We have received a red alert that the diamonds are being robbed. Chase him before the task fails."
    };

    // Start is called before the first frame update
    void Start()
    {
        RVehicleStarter.obj.mobilecontrols.SetActive(false);
         PauseButt.SetActive(false);
        // TaskNum must be between 0 and 4 to index the five descriptions.
        TaskPopUpDescriptions.text = TaskDescriptions[TasksOn.TaskNum];
    }
    public void Okclick()
    {
        TimerCanvas.SetActive(true);
        gameObject.SetActive(false);
        Exitttt.instance.Delay();
        PauseButt.SetActive(true);
        RVehicleStarter.obj.mobilecontrols.SetActive(true);


    }
}
