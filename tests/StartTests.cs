/*
 * Runs the whole program with the console captured and checks its printed lines for meshes, audio,
 * timed UI, spawning, cloth and scene loading.
 */
using System;
using System.IO;
using Xunit;

public class StartTests : SceneTest
{
    [Fact]
    public void StartPlaysTheSceneWithEveryScriptAndLoadsTheNextScene()
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            Program.Main();
        }
        finally
        {
            // Restoring in finally stops a failing Main from leaving later tests writing into this
            // buffer.
            Console.SetOut(console);
        }
        string text = output.ToString();
        Assert.Contains("mesh cone: 150 vertices, 224 triangles, lowest y -3", text);
        Assert.Contains("mesh ground: 3 vertices, 0 triangles, lowest y 0", text);
        Assert.Contains("PostEvent Voice_Line_1 voice", text);
        Assert.Contains("t=10.0s compass shown, bottle shown", text);
        Assert.Contains("proximity spawner gone", text);
        Assert.Contains("cloth: 4 of 6 vertices moved", text);
        // EndsWith requires the scene load to be the last line printed.
        Assert.EndsWith("curtain alpha 1, loaded scene Island" + Environment.NewLine, text);
    }
}
