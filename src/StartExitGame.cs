/*
 * Handles the menu buttons: it switches between the "intro" and "main" scenes, quits the
 * application, and passes the chosen time limit and lap count to the race through StartPoint's
 * static fields, which the race reads when its scene starts.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class StartExitGame : MonoBehaviour
{

    public void LoadMainScreen(int seconds)
    {
        SceneManager.LoadScene("main");
        StartPoint.UserSelectedTimeLeft = seconds;        
    }

    public void SetNumberOfLaps(int totalLapsRequired)
    {
        StartPoint.TotalLapsRequired = totalLapsRequired;

        var lapsButtonGameObjects = GameObject.FindGameObjectsWithTag("LapsButton");
        foreach (var lapsButtonGameObject in lapsButtonGameObjects)
        {
            Button lapsButton = lapsButtonGameObject.GetComponent<Button>();
            ColorBlock colors = lapsButton.colors;
            // Only the button whose GameObject name matches the chosen count is white. For
            // example, choosing 3 turns the button named "3" white and all the others gray.
            colors.normalColor = lapsButtonGameObject.name == totalLapsRequired.ToString() ? Color.white : Color.gray;
            lapsButton.colors = colors;
        }
    }

    public void LoadMainScreen()
    {
        SceneManager.LoadScene("main");
    }

    public void LoadIntroScreen()
    {
        SceneManager.LoadScene("intro");
    }

    public void ExitGame()
    {
        Application.Quit();
    }
}
