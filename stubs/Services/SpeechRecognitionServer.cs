// Stand-in for an online speech-recognition endpoint in the style of Baidu's REST recognizer: a plain stand-in, it does
// not listen to the audio. Every POST (any path) takes the next transcript the host gave it and answers
// {"corpus_no":"..","err_msg":"success.","err_no":0,"result":["<transcript>"],"sn":".."}; with none left it answers
// {"err_msg":"speech quality error.","err_no":3301,"sn":".."} (nothing recognized). Other methods get 405.
// The last request is kept for tests.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace Services
{
    public sealed class SpeechRecognitionServer : StandInHttpServer
    {
        private readonly Queue<string> transcripts = new Queue<string>();
        private readonly object gate = new object();
        private string lastContentType;
        private byte[] lastBody;

        /// <summary>The transcripts to answer, in order, one per POST.</summary>
        public SpeechRecognitionServer(params string[] transcripts)
        {
            foreach (string transcript in transcripts)
            {
                this.transcripts.Enqueue(transcript);
            }
        }

        /// <summary>Host: Content-Type header of the last POST (null before one or without the header).</summary>
        public string LastRequestContentType
        {
            get { lock (gate) { return lastContentType; } }
        }

        /// <summary>Host: body of the last POST (null before one).</summary>
        public byte[] LastRequestBody
        {
            get { lock (gate) { return lastBody; } }
        }

        protected override Response Handle(Request request)
        {
            if (request.Method != "POST")
            {
                return new Response { Status = 405, Body = "{\"err_msg\":\"POST only.\",\"err_no\":3300}" };
            }
            string transcript = null;
            bool found;
            lock (gate)
            {
                string contentType;
                lastContentType = request.Headers.TryGetValue("content-type", out contentType) ? contentType : null;
                lastBody = request.Body;
                found = transcripts.Count > 0;
                if (found)
                {
                    transcript = transcripts.Dequeue();
                }
            }
            string serial = Guid.NewGuid().ToString("N");
            MemoryStream buffer = new MemoryStream();
            JsonWriterOptions options = new JsonWriterOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
            using (Utf8JsonWriter writer = new Utf8JsonWriter(buffer, options))
            {
                writer.WriteStartObject();
                if (found)
                {
                    writer.WriteString("corpus_no", DateTime.UtcNow.Ticks.ToString());
                    writer.WriteString("err_msg", "success.");
                    writer.WriteNumber("err_no", 0);
                    writer.WriteStartArray("result");
                    writer.WriteStringValue(transcript ?? string.Empty);
                    writer.WriteEndArray();
                }
                else
                {
                    writer.WriteString("err_msg", "speech quality error.");
                    writer.WriteNumber("err_no", 3301);
                }
                writer.WriteString("sn", serial);
                writer.WriteEndObject();
            }
            return new Response { Body = Encoding.UTF8.GetString(buffer.ToArray()) };
        }
    }
}
