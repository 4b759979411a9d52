/*
 * Shows the available cash from GameManager in a text field, refreshing it on enable and start,
 * and passes the plus button on to LevelComplete's cash handler.
 */
using UnityEngine;
using UnityEngine.UI;

public class CashInGame : MonoBehaviour
{
    public Text TotalCash;
    void OnEnable()
    {
        TotalCashUpdate();
    }
    void OnDisable()
    {
        
    }
    void Start()
    {
        TotalCashUpdate();
    }

  
    void Update()
    {
        
    }
    public void TotalCashUpdate()
    {
        TotalCash.text = GameManager.GetAvailableCash().ToString();
    }
    public void OnPlusClick()
    {
        LevelComplete.obj.OnCashClick();
    }
}
