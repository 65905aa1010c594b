/*
 * Checks a fresh Host's start and held input. The first question's task, mode and band draws build
 * the audio path and choose the playing clip, and the answer buttons carry the band names. The
 * camera body moves, turns and rises only while its inputs are nonzero.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void FirstQuestionIsDrawnPlayedAndTitlesTheAnswerButtons()
    {
        Host host = null;
        string log = Scene.Capture(() => host = Scene.Start());
        Global G = Global.GetInstance();
        string band = G.bands[G.GetTask()][host.R.GetLastEQRand()].GetName();
        // Takes the last SetPath line of the start log, which should read Audio/task/mode/ and end
        // in /ogg/band, built from the three draws.
        string path = log.Split('\n').Last(l => l.StartsWith("SetPath || "));
        Assert.StartsWith("SetPath || Audio/" + G.tasks[host.R.GetLastTaskRand()].GetName() + "/"
            + G.modes[host.R.GetLastABRand()].GetName() + "/", path);
        Assert.EndsWith("/ogg/" + band, path.Trim());
        string look = host.Run("look");
        Assert.Contains("Audio Audio: " + band + " playing", look);
        // Answer0 through Answer9 are each titled with the band of the same index in the current
        // task.
        for (int i = 0; i < 10; i++)
            Assert.Contains("Answer" + i + " \"" + G.bands[G.GetTask()][i].GetName() + "\"", look);
    }

    [Fact]
    public void CameraMovesTurnsAndRisesWhileInputIsHeld()
    {
        Host host = Scene.Start();
        Transform camera = host.Find<Rigidbody>("Camera").transform;
        host.Run("input Move 1 0");
        host.Run("wait 1");
        host.Run("input Move 0");
        // speed 2 for the second held, plus the frames that each command runs.
        Assert.InRange(camera.position.x, 2.0f, 3.0f);
        Assert.Equal(0, camera.position.z);
        // After Move returns to 0, x holds through 0.3 s, so motion stops as soon as the input
        // does.
        float x = camera.position.x;
        host.Run("wait 0.3");
        Assert.Equal(x, camera.position.x);

        host.Run("input Rotate 1");
        host.Run("input Rotate 0");
        Assert.True(camera.eulerAngles.y > 0);
        host.Run("input Elevate 1");
        host.Run("input Elevate 0");
        Assert.True(camera.position.y > 0);
    }
}
