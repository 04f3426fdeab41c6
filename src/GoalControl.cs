using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds the daily goal target and the sliders that show progress toward it; no behaviour is
/// defined here.
/// </summary>
public class GoalControl : MonoBehaviour
{
    public float totalCoinGoal;
    public Slider goalCoin;
    public Slider goalCustomers;
    public Slider goalBouns;
    public Slider goalStarluck;
    public Slider goalDay;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
      
    }
}
