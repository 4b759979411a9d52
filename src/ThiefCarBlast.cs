using UnityEngine;

public class ThiefCarBlast : MonoBehaviour
{
    public GameObject CarBlastParticle;
    public GameObject CarBody;
    public Material NewMaterial;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    bool caught;
    void OnTriggerEnter(Collider c)
    {
        // Any collider under the player's root sets off the blast, once.
        if (c.gameObject.transform.root.tag=="Player" && !caught)
        {
            caught = true;
            CarBlastParticle.SetActive(true);
            CarBody.GetComponent<MeshRenderer>().material = NewMaterial;
            // Leaves the blast two seconds to play before the mission completes.
            Invoke("DelayMissionComplete",2f);
        }
    }
   public void DelayMissionComplete()
    {
        RCC_EnterExitCar.obj.CompleteOnMissions();

        // The level-complete status is sent after the ad delay, tagged with the current level
        // number.
        AdsManager.Instance.SetStatusWithDelay(ReachedPage.LevelComplete, AdsManager.Instance.levelCompleteAdDelay, PlayerPrefs.GetInt("LevelNo"));

    }
    public void DelayDoubleRewardPopUp()
    {
        RVehicleStarter.obj.mobilecontrols.SetActive(false);
    }

}
