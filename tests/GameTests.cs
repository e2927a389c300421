/*
 * Runs Host.Run on a list of actions and checks substrings of the last scene it prints. Every
 * expected string depends on the order in which Host.Build creates objects and on how Shows
 * formats them, for example hidden, frozen or a colour such as 0.5 0.5 0.5.
 */
using System.IO;
using UnityEngine;
using Xunit;

// One class, so no two tests share the engine's static scene at once.
public class GameTests
{
    // The scene the host prints last.
    private static string Play(params string[] actions)
    {
        var output = new StringWriter();
        Host.Run(new StringReader(string.Join("\n", actions)), output);
        // The output ends with a blank line, so splitting on blank lines leaves an empty last
        // piece, and [^2] is the final scene.
        return output.ToString().Split("\n\n")[^2];
    }

    [Fact]
    public void ChosenLapsButtonStaysWhite()
    {
        Assert.Contains("1: 0.5 0.5 0.5\n3: 1 1 1\n5: 0.5 0.5 0.5", Play("laps 3"));
    }

    [Fact]
    public void RaceShowsChosenTimeAndLaps()
    {
        // The lap count chosen in the intro scene has to survive the rebuild into the race scene.
        Assert.Contains("Laps : 0/3\nTimeLeftTextbox: Time Left : 10", Play("laps 3", "time 10"));
    }

    [Fact]
    public void LapsCountPastTheMidpointAndTheLastWins()
    {
        Assert.Contains("2/2\nTimeLeftTextbox: Time Left : 30\nFinishMessageTextbox: Congratulations!!!\nGameFinishPanel: \nCar: frozen", Play("laps 2", "time 30", "start", "midpoint", "start", "midpoint", "start"));
        // Two starts with no midpoint between them add no lap.
        Assert.Contains("Laps : 0/2", Play("laps 2", "time 30", "start", "start"));
        // Play again counts the midpoint anew.
        Assert.Contains("Laps : 0/1", Play("laps 1", "time 30", "start", "midpoint", "start", "play", "start", "start"));
    }

    [Fact]
    public void ObjectNotTaggedPlayerAddsNoLap()
    {
        Play("laps 1", "time 30", "start", "midpoint");
        // The Rock keeps the default tag Untagged. No frame runs afterwards, so the panel's flag
        // is read straight after the message.
        GameObject.Find("StartPoint").SendMessage("OnTriggerEnter", new GameObject("Rock").AddComponent<Collider>());
        Assert.False(GameObject.Find("GameFinishPanel").activeSelf);
    }

    [Fact]
    public void TimeRunsOut()
    {
        Assert.Contains("Left : 0\nFinishMessageTextbox: Oops!!! Time out. Try again", Play("time 1", "wait 2"));
    }

    [Fact]
    public void PauseKeepsTimeUntilResumed()
    {
        Assert.Contains("Left : 29\nFinishMessageTextbox: \nGameFinishPanel: \nCar: frozen", Play("time 30", "wait 1", "pause", "wait 1"));
        // Only the two seconds after resume count: 30 - 2 = 28.
        Assert.Contains("Left : 28\nFinishMessageTextbox: \nGameFinishPanel: hidden\nCar: free", Play("time 30", "pause", "wait 1", "resume", "wait 2"));
    }

    [Fact]
    public void FinishPanelPlaysAgainOrGoesToMenu()
    {
        Assert.Contains("Textbox: \nGameFinishPanel: hidden\nCar: free", Play("laps 1", "time 30", "start", "midpoint", "start", "play"));
        Assert.StartsWith("Menu: \n1: ", Play("time 30", "intro"));
    }

    [Fact]
    public void ExitEndsTheGame()
    {
        // exit ends the run before laps 3 is read, so the buttons keep the default colour, 0 0 0.
        Assert.Contains("1: 0 0 0", Play("exit", "laps 3"));
    }

    [Fact]
    public void WaterMovesWithTime()
    {
        // The expected offsets equal Build's WaveSpeed components times 0.01, wrapped into [0, 1)
        // as Mathf.Repeat does: -0.16 becomes 0.84, and -0.07 becomes 0.93.
        Assert.Contains("Water: 0.19 0.09 0.84 0.93", Play("time 30", "wait 2"));
    }
}
