/*
 * Checks the plug-in end to end. One test loads it in this process and counts its Harmony patches
 * and components. The other three run the example host as a child process, feed it commands and
 * match the frame lines it prints. Example serves a fixed release reply from a local HttpListener
 * and points the host's web requests at it through UNITY_WEB_HOST. Each valid command runs one
 * frame, so the frame numbers in the assertions count commands, menu, mode and book lines
 * included.
 */
using System.Diagnostics;
using System.Net;
using HarmonyLib;
using UnityEngine;
using Xunit;

namespace ZaldaNix.Tests;

public class JobTests
{
    const string Taken = "slider 0.5 | slider 0.75 | slider 0 | [Eyedropper]\n";

    // Runs the example host, with a local server naming release v1.2.0.
    static string Example(string commands)
    {
        var address = $"http://127.0.0.1:{Random.Shared.Next(20000, 60000)}/";
        using var server = new HttpListener { Prefixes = { address } };
        server.Start();
        server.GetContextAsync().ContinueWith(context =>
            context.Result.Response.Close("{\"tag_name\": \"v1.2.0\"}"u8.ToArray(), false));
        var start = new ProcessStartInfo("dotnet", AppContext.BaseDirectory + "Example.dll") { RedirectStandardInput = true, RedirectStandardOutput = true };
        start.Environment["UNITY_WEB_HOST"] = address;
        using var example = Process.Start(start);
        // Commas become newlines, one command per line, and closing input ends the host's read
        // loop so ReadToEnd returns.
        example.StandardInput.Write(commands.Replace(',', '\n') + "\n");
        example.StandardInput.Close();
        return example.StandardOutput.ReadToEnd();
    }

    [Fact]
    public void LoadPatchesAndAddsTheComponents()
    {
        new GameObject().AddComponent<Plugin>();
        Assert.Equal(3, Harmony.GetAllPatchedMethods().Count());
        Assert.Equal([typeof(Plugin), typeof(UpdateNotice), typeof(ColorPickerUI)], Host.Behaviours.Select(b => b.GetType()));
    }

    [Fact]
    public void BannerShowsWhileTheMenuUpdates()
    {
        var output = Example("frame,frame,menu off,frame,menu on,click Download,click Later,frame");
        Assert.Contains("2, 0 placed: CustomColors 1.2.0 is available | [Download] | [Later]\n", output);
        Assert.Contains("4, 0 placed: \n", output);
        Assert.Contains("opened https://github.com/example-user/ZaldaNix/releases/latest\n", output);
        Assert.EndsWith("8, 0 placed: \n", output);
    }

    [Fact]
    public void BookInPlayModeShowsThePicker()
    {
        var output = Example("menu off,mode Build,book open,mode Play,book open,slide 0 0.25,mode Build,book open,book close");
        // Frame 3 opened the book in Build mode and frame 4 drew nothing, while opening it in Play
        // at frame 5 draws the white picker.
        Assert.Contains("4, 0 placed: \nframe 5, 0 placed: slider 1", output);
        Assert.Contains("8, 0 placed: slider 0.25 | slider 1 | slider 1 | [Eyedropper]\n", output);
        Assert.EndsWith("9, 0 placed: \n", output);
    }

    [Fact]
    public void EyedropperClaimsOneAccept()
    {
        var output = Example("menu off,accept,book open,click Eyedropper,hover 0.5 0.75 0,accept,accept");
        // Frame 6's accept went to the eyedropper, so the count stays at 1 and the hovered colour
        // shows, while frame 7's accept places again.
        Assert.Contains("6, 1 placed: " + Taken, output);
        Assert.EndsWith("7, 2 placed: " + Taken, output);
    }
}
