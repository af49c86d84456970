using System;
using System.IO;

/// <summary>While in use, collects what the text-to-speech stand-in speaks (its lines on standard output).</summary>
public sealed class Spoken : IDisposable
{
    private readonly TextWriter old = Console.Out;
    private readonly StringWriter lines = new StringWriter();

    public Spoken()
    {
        Console.SetOut(lines);
    }

    /// <summary>The lines spoken since the last call, joined by '|'.</summary>
    public string Take()
    {
        string said = lines.ToString().Replace("\r", "").TrimEnd('\n').Replace('\n', '|');
        lines.GetStringBuilder().Clear();
        return said;
    }

    public void Dispose()
    {
        Console.SetOut(old);
    }
}
