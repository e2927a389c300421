/*
 * Runs the race: it counts laps when the player's car enters this trigger, counts the timer down
 * each frame, and shows the finish panel on success, timeout or pause. Awake finds the UI objects
 * by name and hides the panel, so those objects must exist in the scene. A lap counts only if the
 * car has passed the midpoint since its last start-line crossing, which is checked through
 * Midpoint's static counter.
 */
using UnityEngine;
using UnityEngine.UI;
using Convert = System.Convert;

public class StartPoint : MonoBehaviour
{
    private GameObject _completedTextBox;
    private GameObject _timeLeftTextBox;
    private GameObject _gameFinishPanel;
    private GameObject _finishMessageTextbox;
    public static int TotalLapsRequired = 1;
    public GameObject _car;

    public float TimeLeft = 30;
    public static float UserSelectedTimeLeft;

    private bool _isGameOver;
    /// <summary>
    /// Starts at -1 so that the first crossing at the race start brings it to 0 instead of counting
    /// a lap.
    /// </summary>
    private int _lapsCompleted = -1;
    
    // Use this for initialization
    void Awake()
    {
        _completedTextBox = GameObject.Find("LapsTextbox");
        _gameFinishPanel = GameObject.Find("GameFinishPanel");
        _timeLeftTextBox = GameObject.Find("TimeLeftTextbox");
        _finishMessageTextbox = GameObject.Find("FinishMessageTextbox");

        _gameFinishPanel.SetActive(false);
    }

    void Start()
    {
        TimeLeft = UserSelectedTimeLeft;
    }

    // Update is called once per frame
    void Update()
    {
        UpdateTexts();
    }

    public void PauseGame()
    {
        GameFinished(true);
        _finishMessageTextbox.GetComponent<Text>().text = string.Empty;
        _isGameOver = true;
    }

    public void StartAgain()
    {
        _isGameOver = false;
        _gameFinishPanel.SetActive(false);
        _car.GetComponent<Rigidbody>().isKinematic = false;
    }

    void OnTriggerEnter(Collider car)
    {
        if (car.gameObject.tag.ToLower() != "player")
        {
            return;
        }
        // Example: with 2 laps counted and the midpoint counter at 3, this becomes 3. Crossing
        // again without passing the midpoint leaves 3 > 3 false, so no lap is added.
        if (Midpoint.TotalMidPointLapsCompleted > _lapsCompleted)
        {
            _lapsCompleted++;
        }

        if (_lapsCompleted == TotalLapsRequired)
        {
            GameFinished(true);
        }
    }

    void GameFinished(bool gameSuccess)
    {
        _gameFinishPanel.SetActive(true);
        // A kinematic body keeps physics from moving the car while the panel is shown. StartAgain
        // undoes this.
        _car.GetComponent<Rigidbody>().isKinematic = true;

        TimeLeft = TimeLeft < 0 ? 0 : TimeLeft;
        _isGameOver = true;
        _finishMessageTextbox.GetComponent<Text>().text = gameSuccess ? "Congratulations!!!" : "Oops!!! Time out. Try again";
    }

    void UpdateTexts()
    {
        _completedTextBox.GetComponent<Text>().text = "Laps : " + (_lapsCompleted >= 0 ? _lapsCompleted : 0) + "/" + TotalLapsRequired;
        _timeLeftTextBox.GetComponent<Text>().text = "Time Left : " + Convert.ToInt32(TimeLeft);
        
        // Once the timer reaches zero, this branch runs every frame and keeps the timeout message
        // shown. Otherwise the countdown moves only while the race is neither over nor paused.
        if (TimeLeft <= 0)
        {
            GameFinished(false);
        }
        else if (!_isGameOver)
        {
            TimeLeft -= Time.deltaTime;
        }
    }
}
