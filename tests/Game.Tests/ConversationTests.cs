/*
 * Checks that the pet answers what it hears and that it plays the action it is asked for. Each
 * test builds a PetScene, feeds the speech plugin a sentence, a recognizer error or a microphone
 * recording, and advances engine time. It then reads the spoken lines, the FSM variable Reply, the
 * listen status and the stop button. Requests that leave the process go to local HTTP servers,
 * reached through the http_proxy variable or through the recognizer's url. Several tests also
 * check that listening stops while the pet speaks or acts and resumes afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Services;
using UnityEngine;
using Xunit;

/// <summary>The pet answers what the recognizer hears (PlayerListenController with SpeechToText, TextToSpeech, BaiduSTT).</summary>
public class ConversationTests : EngineTest
{
    /// <summary>
    /// The fallback reply. Several cases expect it for unmatched input, an error page or an empty
    /// transcript.
    /// </summary>
    private const string Sorry = "Sorry, I do not understand what you're saying!";

    [Fact]
    public void HeardSentencesAreAnsweredAndTheRequestedActionPlays()
    {
        using PetScene pet = new PetScene();
        // "hello" matches no request, so it draws Sorry, and the next sentence is still handled
        // after that reply.
        SpeechPlugin.Hear("hello");
        SpeechPlugin.Hear("brush your teeth");
        // 3.2 seconds covers both replies and the start of the action but not its end. The second
        // Run of 3 seconds reaches the end.
        EngineHost.Run(3.2f);

        Assert.Equal(new[] { Sorry, "OK, I will brush my teeth!" }, pet.Spoken);
        // Reply holds 6 while the brushing action plays and drops back to 0 once it is done.
        Assert.Equal(6, pet.Reply);
        Assert.False(pet.ani.IsCanSpeak());
        Assert.Contains("---------BrushTeeth-------", pet.Log);
        // The recognizer stays off for as long as the action plays, so the pet's own speech is not
        // heard as a request.
        Assert.False(SpeechPlugin.IsListening);

        EngineHost.Run(3f);
        Assert.Equal("I have done it!", pet.Spoken.Last());
        Assert.Equal(0, pet.Reply);
        Assert.False(pet.plc.isDoAction);
        Assert.True(SpeechPlugin.IsListening);
    }

    [Fact]
    public void RepeatShowsTheStopButtonWhichEndsIt()
    {
        using PetScene pet = new PetScene();
        SpeechPlugin.Hear("Can you repeat after me");
        // 2.5 seconds lets the confirmation finish so that repeat mode is entered.
        EngineHost.Run(2.5f);

        Assert.Equal("OK, I will repeat what you say!", pet.Spoken.Single());
        Assert.Equal(PlayerListenStatus.Repeat, pet.plc.currentStatus);
        Assert.True(pet.stopButton.activeSelf);
        Assert.True(pet.Repeating);
        // In repeat mode the mic controller listens with its own status while the speech plugin
        // stays off. Stopping swaps both back.
        Assert.Equal(AIGLMicController.StatusEnum.LISTEN, pet.mic._Status);
        Assert.False(SpeechPlugin.IsListening);

        // Clicking the stop button is the only way out of repeat mode here, and it restores every
        // flag at once.
        EngineHost.Click(pet.stopButton);
        Assert.Equal(PlayerListenStatus.Normal, pet.plc.currentStatus);
        Assert.False(pet.stopButton.activeSelf);
        Assert.False(pet.Repeating);
        Assert.False(pet.plc.isDoAction);
        Assert.Equal(AIGLMicController.StatusEnum.NONE, pet.mic._Status);
        Assert.True(SpeechPlugin.IsListening);
    }

    // What TextToSpeech.OnEndSpeech does after the ids the other tests do not end with: Reply (3 before), stop button
    // (shown before), listening again.
    [Theory]
    [InlineData("story-utteranceId", 3, true, false)]
    [InlineData("wiki-utteranceId", 0, false, true)]
    [InlineData("test-utteranceId", 3, false, true)]
    public void EachUtteranceIdLeadsToItsStep(string id, int reply, bool stopButton, bool listening)
    {
        using PetScene pet = new PetScene();
        // One frame first so that the scene's start-up has run; otherwise it could overwrite the
        // Reply and button state set next.
        EngineHost.Frame();
        pet.fsm.SetVariable("Reply", 3);
        pet.stopButton.SetActive(true);

        // The third argument is the utterance id whose suffix tells OnEndSpeech which step
        // follows; 0.3 seconds covers the short "Hi".
        pet.plc.SpeekOut("Hi", true, id);
        EngineHost.Run(0.3f);

        Assert.Equal(reply, pet.Reply);
        Assert.Equal(PlayerListenStatus.Normal, pet.plc.currentStatus);
        Assert.Equal(stopButton, pet.stopButton.activeSelf);
        Assert.Equal(listening, SpeechPlugin.IsListening);
    }

    // Answers every request with an error page instead of JSON.
    private sealed class ErrorPageServer : StandInHttpServer
    {
        /// <summary>
        /// A 502 with an HTML body cannot be read as JSON, so the answer must fall back to Sorry.
        /// </summary>
        protected override Response Handle(Request request)
        {
            return new Response { Status = 502, ContentType = "text/html", Body = "<html>Bad Gateway</html>" };
        }
    }

    [Theory]
    [InlineData("What is a cat?", "The cat is a small furry animal.")]
    [InlineData("Tell me about zebras", Sorry)]
    [InlineData(null, Sorry)]
    public void EncyclopediaQuestionsAreAnsweredFromTheEncyclopedia(string question, string answer)
    {
        // A null question picks the error-page server while still asking about a cat. Otherwise
        // the server knows only "Cat", and only its first line, before the newline, is expected as
        // the answer.
        StandInHttpServer server = question == null ? new ErrorPageServer() : new EncyclopediaServer(new Dictionary<string, string> { { "Cat", "The cat is a small furry animal.\nIt likes fish." } });
        string proxy = Environment.GetEnvironmentVariable("http_proxy");
        // Start returns the server's address. Setting it as http_proxy sends the scene's web
        // requests to it, and the finally block restores the old value even if an assertion fails.
        Environment.SetEnvironmentVariable("http_proxy", server.Start());
        try
        {
            using PetScene pet = new PetScene();
            // "Tell me about zebras" is not answered from the encyclopedia and gets Sorry, which
            // shows that only a question of the "What is a" kind is looked up.
            SpeechPlugin.Hear(question ?? "What is a cat?");
            // RunUntil steps frames until the condition holds and returns false if it never does.
            // Waiting for listening to resume means the answer has finished.
            Assert.True(PetScene.RunUntil(() => SpeechPlugin.IsListening && pet.Spoken.Length > 0));
            Assert.Equal(answer, pet.Spoken.Single());
            Assert.False(pet.plc.isDoAction);
        }
        finally
        {
            Environment.SetEnvironmentVariable("http_proxy", proxy);
            server.Stop();
        }
    }

    [Theory]
    [InlineData("take a bath", "OK, I will take a bath!|I have done it!")]
    [InlineData(null, Sorry)]
    public void TheBaiduRecognizerTurnsARecordingIntoAnAnswer(string transcript, string answers)
    {
        // With no transcript the server returns nothing recognised, which leads to Sorry.
        SpeechRecognitionServer server = transcript == null ? new SpeechRecognitionServer() : new SpeechRecognitionServer(transcript);
        using PetScene pet = new PetScene(AIGLMicController.STTType.BaiduSTT);
        // The url must be set before the recognizer first runs, which is why it comes right after
        // construction and before the 0.5 second warm-up.
        pet.baidu.url = server.Start();
        EngineHost.Run(0.5f);
        // 3000 samples of 0.5 make a steady sound loud enough to be recorded and sent.
        EngineHost.AddMicrophoneSamples(Enumerable.Repeat(0.5f, 3000).ToArray());

        // Once the answer is over, the microphone listens again.
        Assert.True(PetScene.RunUntil(() => pet.Spoken.Length > 0 && pet.mic._Status == AIGLMicController.StatusEnum.LISTEN));
        server.Stop();
        // A bath request yields both the confirmation and the completion line, joined by '|' in
        // the test data.
        Assert.Equal(answers.Split('|'), pet.Spoken);
        Assert.Equal("audio/pcm;rate=10000", server.LastRequestContentType);
        byte[] body = server.LastRequestBody;
        // The body is read as consecutive 16-bit values in the machine's byte order. Each 0.5
        // sample is expected to appear as 16383.
        Assert.Contains((short)16383, Enumerable.Range(0, body.Length / 2).Select(i => BitConverter.ToInt16(body, 2 * i)));
    }

    [Theory]
    [InlineData(SpeechRecognizerError.ERROR_NETWORK, "Please connect to the network! Before that I will repeat your words.", true, false)]
    [InlineData(SpeechRecognizerError.ERROR_NO_MATCH, null, false, true)]
    [InlineData(SpeechRecognizerError.ERROR_SPEECH_TIMEOUT, null, false, true)]
    [InlineData(SpeechRecognizerError.ERROR_AUDIO, null, false, false)]
    public void RecognizerErrorsTakeTheirPaths(SpeechRecognizerError error, string spoken, bool repeat, bool listening)
    {
        using PetScene pet = new PetScene();
        // Fail raises the given recognizer error instead of a heard sentence.
        SpeechPlugin.Fail(error);
        EngineHost.Run(2.5f);

        // Only the network error speaks. It then falls into repeat mode. No-match and timeout
        // silently listen again, and an audio error leaves the recognizer off.
        Assert.Equal(spoken == null ? new string[0] : new[] { spoken }, pet.Spoken);
        Assert.Equal(repeat, pet.plc.currentStatus == PlayerListenStatus.Repeat);
        Assert.Equal(repeat, pet.stopButton.activeSelf);
        Assert.Equal(listening, SpeechPlugin.IsListening);
    }

    [Fact]
    public void TTSTestSaysHelloWhenTapped()
    {
        using PetScene pet = new PetScene();
        // The TTSTest component is added after the scene, and the extra frame lets it start before
        // it is tapped.
        TTSTest test = Add<TTSTest>("TTSTest");
        EngineHost.Frame();
        EngineHost.Click(test.gameObject);
        EngineHost.Run(0.2f);

        Assert.Equal("Hello", pet.Spoken.Single());
    }
}
