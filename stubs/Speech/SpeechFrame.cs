// Stand-in plumbing for the speech plug-ins (SpeechPlugin, TextToSpeechPlugin, AUP.Dispatcher): not a vendor type.
// One frame hook drives all three in a fixed order: the dispatcher's queued actions first, then the recognizer, then
// text-to-speech, so whatever the devices report in a frame reaches src through the dispatcher on the next frame.
using UnityEngine;

internal static class SpeechFrame
{
    static SpeechFrame()
    {
        EngineHost.AddFrameHook(OnFrame);
        EngineHost.AddResetHook(OnReset);
    }

    /// <summary>Touching this runs the static constructor, which registers the hooks once.</summary>
    internal static void Ensure()
    {
    }

    private static void OnFrame()
    {
        AUP.Dispatcher.RunQueued();
        Step("SpeechPlugin", SpeechPlugin.Advance);
        Step("TextToSpeechPlugin", TextToSpeechPlugin.Advance);
    }

    // An exception from a handler src subscribed is logged, as the engine logs one from Update.
    private static void Step(string name, System.Action step)
    {
        try
        {
            step();
        }
        catch (System.Exception e)
        {
            MonoBehaviour.LogException(name, e);
        }
    }

    private static void OnReset()
    {
        AUP.Dispatcher.ResetState();
        SpeechPlugin.ResetState();
        TextToSpeechPlugin.ResetState();
    }
}
