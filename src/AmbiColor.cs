/*
 * Applies the theme for the current level. Awake seeds the saved "LevelNo" and "Tutorial" keys
 * with 0, and Start reports the in-game page to AdsManager. ThemsOn then enables the matching
 * theme and task objects and sets the skybox and ambient light. Retry reloads the active scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class AmbiColor : MonoBehaviour
{
    public Color[] Givecolours;
    public Material[] GiveSkyboxes;
    public GameObject[] Thems;
    public GameObject[] ThemTasks;
    void Awake()
    {
        // Seeding in Awake means ThemsOn, which runs later in Start, reads 0 on a first run.
        if (!PlayerPrefs.HasKey("LevelNo"))
        {
            PlayerPrefs.SetInt("LevelNo",0);
        }
        if (!PlayerPrefs.HasKey("Tutorial"))
        {
            PlayerPrefs.SetInt("Tutorial",0);
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Z))
         {
            // The Z key steps the level forward, but the new theme only shows after a scene
            // reload, because ThemsOn runs once from Start.
            PlayerPrefs.SetInt("LevelNo", PlayerPrefs.GetInt("LevelNo") + 1);
            Debug.LogError(PlayerPrefs.GetInt("LevelNo"));
         }
        if (Input.GetKeyDown(KeyCode.Delete))
          {
            PlayerPrefs.DeleteAll();
          }
    }
    void Start()
    {
        AdsManager.Instance.SetStatus(ReachedPage.InGame, 0);

            ThemsOn();
    }
    public void Retry()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);

    }
    public void ThemsOn()
    {
        // All four arrays use the level number as their index. A value above 3 matches no case, so
        // no theme is enabled and the lighting stays unchanged.
        switch (PlayerPrefs.GetInt("LevelNo"))
        {
            case 0:
                Thems[0].SetActive(true);
                RenderSettings.skybox = GiveSkyboxes[0];
                RenderSettings.ambientLight = Givecolours[0];
                ThemTasks[0].SetActive(true);
                break;
            case 1:
                Thems[1].SetActive(true);
                RenderSettings.skybox = GiveSkyboxes[1];
                RenderSettings.ambientLight = Givecolours[1];
                ThemTasks[1].SetActive(true);
                break;
            case 2:
                Thems[2].SetActive(true);
                RenderSettings.skybox = GiveSkyboxes[2];
                RenderSettings.ambientLight = Givecolours[2];
                ThemTasks[2].SetActive(true);
                break;
            case 3:
                Thems[3].SetActive(true);
                RenderSettings.skybox = GiveSkyboxes[3];
                RenderSettings.ambientLight = Givecolours[3];
                ThemTasks[3].SetActive(true);
                break;
        }
    }
}
