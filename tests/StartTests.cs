/*
 * Runs Program.Main on a scripted console input and captures its output. It then checks that the
 * menu is printed, and that unknown commands and missing buttons or controls are reported. It also
 * checks that the Quit click ends the run before the final show.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void MainShowsTheMenuSaysWhatItCannotReadAndStopsOnQuit()
    {
        Engine.Reset();
        var output = new StringWriter();
        // The real streams are restored in finally, even if Main throws.
        var (stdin, stdout) = (Console.In, Console.Out);
        Console.SetIn(new StringReader("show\nfly away\nwait soon\nclick Button_Nothing\nset Nothing 1\nclick Button_Quit\nshow\n"));
        Console.SetOut(output);
        try
        {
            Program.Main();
        }
        finally
        {
            Console.SetIn(stdin);
            Console.SetOut(stdout);
        }
        var lines = output.ToString().Split('\n', StringSplitOptions.RemoveEmptyEntries);
        Assert.StartsWith("scene=MainMenu timeScale=1 ", lines[0]);
        Assert.Contains("    MainMenu(Clone) (0, 0)", lines);
        Assert.Contains("cannot read: fly away", lines);
        Assert.Contains("cannot read: wait soon", lines);
        Assert.Contains("no active button Button_Nothing", lines);
        Assert.Contains("no active control Nothing", lines);
        // A single scene= header shows the show after Button_Quit was never run.
        Assert.Single(lines, l => l.StartsWith("scene="));
    }
}
