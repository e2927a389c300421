using UnityEngine;

public class Midpoint : MonoBehaviour
{
    /// <summary>
    /// Static so the count outlives this object; it is never reset, so it keeps growing across
    /// reloads.
    /// </summary>
    public static int TotalMidPointLapsCompleted = 0;

    // Use this for initialization
    void Start()
    {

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
