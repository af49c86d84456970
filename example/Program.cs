using System;
using System.Diagnostics;
using System.Threading;
using UnityEngine;

/// <summary>
/// The engine's part for the talking pet at home: builds the living-room objects in code, runs frames at
/// 30 a second and ends at the end of standard input.
/// </summary>
public static class Program
{
    private const float FrameTime = 1f / 30f;

    public static int Main()
    {
        EngineHost.Reset();
        EngineHost.ProductName = "Talking Labrador";
        new GameObject("Player").AddComponent<LoadPlayer>();

        bool inputEnded = false;
        Thread reader = new Thread(() =>
        {
            while (Console.In.ReadLine() != null)
            {
            }
            inputEnded = true;
        });
        reader.IsBackground = true;
        reader.Start();

        Stopwatch clock = Stopwatch.StartNew();
        long frames = 0;
        while (!inputEnded)
        {
            EngineHost.Frame(FrameTime);
            frames++;
            int wait = (int)(frames * FrameTime * 1000 - clock.ElapsedMilliseconds);
            if (wait > 0)
            {
                Thread.Sleep(wait);
            }
        }
        return 0;
    }
}
