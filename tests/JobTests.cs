using System.Diagnostics;
using System.Net;
using HarmonyLib;
using UnityEngine;
using Xunit;

namespace ZaldaNix.Tests;

// Each job but the load runs in the example, which hosts the plug-in in a process of its own.
public class JobTests
{
    const string Newer = "{\"tag_name\": \"v1.2.0\"}", Picker = "slider 1 | slider 1 | slider 1 | [Eyedropper]\n";

    // Answers the release check from a local server and returns what the example printed.
    static string Example(int status, string body, string commands)
    {
        var address = $"http://127.0.0.1:{Random.Shared.Next(20000, 60000)}/";
        using var server = new HttpListener { Prefixes = { address } };
        server.Start();
        server.GetContextAsync().ContinueWith(context =>
        {
            context.Result.Response.StatusCode = status;
            context.Result.Response.Close(System.Text.Encoding.UTF8.GetBytes(body), false);
        });
        var start = new ProcessStartInfo("dotnet", AppContext.BaseDirectory + "Example.dll") { RedirectStandardInput = true, RedirectStandardOutput = true };
        start.Environment["UNITY_WEB_HOST"] = address;
        using var example = Process.Start(start);
        example.StandardInput.Write(commands + "\n");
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
        var output = Example(200, Newer, "frame\nframe\nmenu off\nframe\nmenu on\nclick Download\nclick Later\nframe");
        Assert.Contains("frame 2, 0 placed: CustomColors 1.2.0 is available | [Download] | [Later]\n", output);
        Assert.Contains("frame 4, 0 placed: \n", output);
        Assert.Contains("opened https://github.com/example-user/ZaldaNix/releases/latest\n", output);
        Assert.EndsWith("frame 8, 0 placed: \n", output);
    }

    [Theory]
    [InlineData(404, Newer)]
    [InlineData(200, "{}")]
    [InlineData(200, "{\"tag_name\": \"v1.0.0\"}")]
    public void NoBannerWithoutANewerRelease(int status, string body)
    {
        Assert.DoesNotContain("available", Example(status, body, "frame\nframe"));
    }

    [Fact]
    public void BookInPlayModeShowsThePicker()
    {
        var output = Example(404, "", "mode Build\nbook open\nmode Play\nbook open\nslide 0 0.25\nmode Build\nbook open\nbook close");
        Assert.Contains("frame 2, 0 placed: \nframe 3, 0 placed: \nframe 4, 0 placed: " + Picker, output);
        Assert.Contains("frame 7, 0 placed: slider 0.25 | slider 1 | slider 1 | [Eyedropper]\n", output);
        Assert.EndsWith("frame 8, 0 placed: \n", output);
    }

    [Fact]
    public void EyedropperClaimsOneAccept()
    {
        var output = Example(404, "", "accept\nbook open\nclick Eyedropper\nhover 0.5 0.75 0\naccept\naccept\nclick Eyedropper\nbook close\nbook open\naccept");
        Assert.Contains("frame 5, 1 placed: slider 0.5 | slider 0.75 | slider 0 | [Eyedropper]\n", output);
        // The next accept places, and closing the book switches the eyedropper off.
        Assert.EndsWith("frame 10, 3 placed: slider 0.5 | slider 0.75 | slider 0 | [Eyedropper]\n", output);
    }
}
