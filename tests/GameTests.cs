using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// One class, so the tests never share the engine's static scene at once.
public class GameTests
{
    // Plays the actions through the host and returns the scene it printed last.
    private static string Play(params string[] actions)
    {
        var output = new StringWriter();
        Host.Run(new StringReader(string.Join("\n", actions)), output);
        return output.ToString().Split("\n\n").Last(block => block != "");
    }

    [Fact]
    public void ChoosingLapsTurnsEveryLapsButtonGrey()
    {
        Assert.Contains("1: 0.5 0.5 0.5\n3: 0.5 0.5 0.5\n5: 0.5 0.5 0.5", Play("laps 3"));
    }

    [Fact]
    public void StartingARaceShowsTheChosenTimeAndLaps()
    {
        var scene = Play("laps 3", "time 10");
        Assert.Contains("Laps : 0/3\nTimeLeftTextbox: Time Left : 10", scene);
    }

    [Fact]
    public void LapsCountOnlyAfterTheMidpointAndTheLastOneWins()
    {
        Assert.Contains("Laps : 0/2", Play("laps 2", "time 30", "start", "start"));
        var scene = Play("laps 2", "time 30", "start", "midpoint", "start", "midpoint", "start");
        Assert.Contains("Laps : 2/2\nTimeLeftTextbox: Time Left : 30\nFinishMessageTextbox: Congratulations!!!\nGameFinishPanel: \nCar: frozen", scene);
    }

    [Fact]
    public void ASecondRaceCountsOnlyLapsThatPassTheMidpoint()
    {
        Assert.Contains("Laps : 0/1", Play("laps 1", "time 30", "start", "midpoint", "start", "play", "start", "start"));
    }

    [Fact]
    public void AnObjectNotTaggedPlayerAddsNoLap()
    {
        Play("laps 1", "time 30", "start", "midpoint");
        var startPoint = GameObject.Find("StartPoint");
        startPoint.SendMessage("OnTriggerEnter", new GameObject("Rock").AddComponent<Collider>());
        startPoint.SendMessage("Update");
        Assert.Equal("Laps : 0/1", GameObject.Find("LapsTextbox").GetComponent<Text>().text);
    }

    [Fact]
    public void TimeRunsOut()
    {
        Assert.Contains("Time Left : 0\nFinishMessageTextbox: Oops!!! Time out. Try again", Play("laps 1", "time 1", "wait 2"));
    }

    [Fact]
    public void PauseFreezesTheCarAndTheTimeUntilResumed()
    {
        var paused = Play("laps 1", "time 30", "wait 1", "pause", "wait 1");
        Assert.Contains("Time Left : 29\nFinishMessageTextbox: \nGameFinishPanel: \nCar: frozen", paused);
        var resumed = Play("laps 1", "time 30", "wait 1", "pause", "wait 1", "resume", "wait 1");
        Assert.Contains("Time Left : 28\nFinishMessageTextbox: \nGameFinishPanel: hidden\nCar: free", resumed);
    }

    [Fact]
    public void TheFinishPanelPlaysAgainOrGoesBackToTheMenu()
    {
        Assert.Contains("Laps : 0/1\nTimeLeftTextbox: Time Left : 30\nFinishMessageTextbox: \nGameFinishPanel: hidden", Play("laps 1", "time 30", "start", "midpoint", "start", "play"));
        Assert.StartsWith("Menu: \n1: ", Play("laps 1", "time 30", "start", "midpoint", "start", "intro"));
    }

    [Fact]
    public void ExitEndsTheGame()
    {
        Assert.Contains("1: 0 0 0", Play("exit", "laps 3"));
    }

    [Fact]
    public void WaterMovesWithTheTime()
    {
        Assert.Contains("Water: 0.19 0.09 0.84 0.93", Play("time 30", "wait 2"));
    }
}
