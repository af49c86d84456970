// Stand-in for the Wikipedia API endpoint (http://<locale>.wikipedia.org/w/api.php) that src/WikiLoader.cs queries: a
// plain stand-in that answers the "extracts" query from a small set of articles (title -> text), for every locale.
// The game reaches it through the http_proxy setting. Article files are a JSON object: {"Cat": "First paragraph.\nSecond."}.
// A found title answers {"batchcomplete":"","query":{"pages":{"<id>":{"pageid":<id>,"ns":0,"title":..,"extract":..}}}}
// with each non-empty line of the text as a "<p>...</p>" paragraph, one per line; an unknown title answers the page
// "-1" with "missing" and no extract. Titles match ignoring case, with '_' read as a space.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace Services
{
    public sealed class EncyclopediaServer : StandInHttpServer
    {
        private readonly List<KeyValuePair<string, string>> articles = new List<KeyValuePair<string, string>>();

        /// <summary>Articles from a JSON file holding one object, title -> text.</summary>
        public EncyclopediaServer(string articleFile)
            : this(JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(articleFile)))
        {
        }

        /// <summary>Articles given as title -> text (paragraphs separated by '\n').</summary>
        public EncyclopediaServer(IDictionary<string, string> articles)
        {
            foreach (KeyValuePair<string, string> article in articles)
            {
                this.articles.Add(article);
            }
        }

        protected override Response Handle(Request request)
        {
            string titles;
            if (request.Method != "GET" || !request.Query.TryGetValue("titles", out titles))
            {
                return new Response { Status = 400, Body = "{\"error\":{\"code\":\"badrequest\",\"info\":\"Only the extracts query is served here.\"}}" };
            }
            string wanted = Normalize(titles);
            for (int i = 0; i < articles.Count; i++)
            {
                if (string.Equals(Normalize(articles[i].Key), wanted, StringComparison.OrdinalIgnoreCase))
                {
                    return new Response { Body = Page(i + 1, articles[i].Key, Extract(articles[i].Value)) };
                }
            }
            return new Response { Body = Page(-1, titles, null) };
        }

        private static string Normalize(string title)
        {
            return title.Replace('_', ' ').Trim();
        }

        private static string Extract(string text)
        {
            List<string> paragraphs = new List<string>();
            foreach (string line in (text ?? string.Empty).Split('\n'))
            {
                string paragraph = line.Trim();
                if (paragraph.Length > 0)
                {
                    paragraphs.Add("<p>" + paragraph + "</p>");
                }
            }
            return string.Join("\n", paragraphs);
        }

        private static string Page(int id, string title, string extract)
        {
            MemoryStream buffer = new MemoryStream();
            JsonWriterOptions options = new JsonWriterOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
            using (Utf8JsonWriter writer = new Utf8JsonWriter(buffer, options))
            {
                writer.WriteStartObject();
                writer.WriteString("batchcomplete", string.Empty);
                writer.WriteStartObject("query");
                writer.WriteStartObject("pages");
                writer.WriteStartObject(id.ToString());
                if (id > 0)
                {
                    writer.WriteNumber("pageid", id);
                }
                writer.WriteNumber("ns", 0);
                writer.WriteString("title", title);
                if (extract != null)
                {
                    writer.WriteString("extract", extract);
                }
                else
                {
                    writer.WriteString("missing", string.Empty);
                }
                writer.WriteEndObject();
                writer.WriteEndObject();
                writer.WriteEndObject();
                writer.WriteEndObject();
            }
            return Encoding.UTF8.GetString(buffer.ToArray());
        }
    }
}
