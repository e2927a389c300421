using UnityEngine;

public class Midpoint : MonoBehaviour
{
    /// <summary>
    /// Static so StartPoint can read it; Start resets it, so each race counts from 0.
    /// </summary>
    public static int TotalMidPointLapsCompleted = 0;

    // Use this for initialization
    void Start()
    {
        TotalMidPointLapsCompleted = 0;
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnTriggerEnter(Collider car)
    {
        if (car.gameObject.tag.ToLower() == "player")
        {
            TotalMidPointLapsCompleted++;
        }
    }
}
