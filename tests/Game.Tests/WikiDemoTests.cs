/*
 * Drives the encyclopedia demo through its immediate-mode GUI against a local EncyclopediaServer,
 * which the http_proxy variable points at for the length of the test. Press reads the first GUI
 * label as a log and splits what a button adds into a header and an answer. The test checks the
 * full article, the first paragraph, clearing the log, and the error shown for a title the server
 * lacks.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Services;
using UnityEngine;
using Xunit;

public class WikiDemoTests : EngineTest
{
    private static string Log
    {
        get { return EngineHost.GuiLabels[0]; }
    }

    // Presses a button and runs frames until the answer (the text after the header) reaches the log.
    private static string Press(string button)
    {
        string before = Log;
        EngineHost.GuiPress(button);
        EngineHost.Frame();
        // The header is whatever one frame appended after the press; the loop then waits up to 10
        // seconds for more text.
        string header = Log.Substring(before.Length);
        Stopwatch clock = Stopwatch.StartNew();
        while (Log.Length == before.Length + header.Length && clock.ElapsedMilliseconds < 10000)
        {
            EngineHost.Frame();
        }
        // The result is returned as header|answer, where the answer is all text after the header;
        // it is empty if the wait timed out.
        return header + "|" + Log.Substring(before.Length + header.Length);
    }

    [Fact]
    public void TheDemoAppendsTheArticleFromTheEncyclopediaToTheLog()
    {
        EncyclopediaServer server = new EncyclopediaServer(new Dictionary<string, string>
        {
            { "Minas Tirith", "The <b>city</b> of kings.\nIt has seven walls." }
        });
        string proxy = Environment.GetEnvironmentVariable("http_proxy");
        // The demo's requests go to the local server; the old proxy value is put back in finally
        // even when an assert fails.
        Environment.SetEnvironmentVariable("http_proxy", server.Start());
        try
        {
            Add<example>("Example");
            EngineHost.GuiType(new Vector2(20, 15), "Minas Tirith");
            // Each click here is expected to move the locale on: after one click the search runs
            // in ru, after four more in en.
            EngineHost.GuiClick(new Vector2(170, 15));
            EngineHost.Frame();

            // The article's <b> tags are stripped and both lines are kept; the first-paragraph
            // answer keeps only the text before the newline.
            Assert.Equal("\n\nSearching for \"Minas Tirith\" in ru locale :\n\n|The city of kings.\nIt has seven walls.", Press("load data"));
            Assert.EndsWith("|The city of kings.", Press("load first paragraph"));

            EngineHost.GuiPress("clear log");
            EngineHost.Frame();
            Assert.Equal(string.Empty, Log);

            EngineHost.GuiType(new Vector2(20, 15), "Osgiliath");
            for (int i = 0; i < 4; i++)
            {
                EngineHost.GuiClick(new Vector2(170, 15));
                EngineHost.Frame();
            }
            // The server has no Osgiliath article, so the answer is the no-data error key.
            Assert.Equal("\n\nSearching for \"Osgiliath\" in en locale :\n\n|wiki_parse_no_data_error", Press("load data"));
        }
        finally
        {
            Environment.SetEnvironmentVariable("http_proxy", proxy);
            server.Stop();
        }
    }
}
