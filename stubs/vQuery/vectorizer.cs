// Stand-in for the vQuery text-similarity package (vQuery.vectorizer): cosine similarity of two texts' word counts.
#pragma warning disable CS8981 // the lower-case type name is the one src uses
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

namespace vQuery
{
    public class vectorizer : MonoBehaviour
    {
        /// <summary>
        /// Cosine similarity (0 to 1) of the texts' word-count vectors; words are runs of letters and digits,
        /// compared case-insensitively. 0 when either text has no word.
        /// </summary>
        public float compare_texts(string text1, string text2)
        {
            Dictionary<string, int> counts1 = CountWords(text1);
            Dictionary<string, int> counts2 = CountWords(text2);
            double dot = 0;
            foreach (KeyValuePair<string, int> pair in counts1)
            {
                int other;
                if (counts2.TryGetValue(pair.Key, out other))
                {
                    dot += (double)pair.Value * other;
                }
            }
            double norms = Norm(counts1) * Norm(counts2);
            return norms == 0 ? 0f : (float)Math.Min(1.0, dot / norms);
        }

        private static Dictionary<string, int> CountWords(string text)
        {
            Dictionary<string, int> counts = new Dictionary<string, int>();
            StringBuilder word = new StringBuilder();
            string lower = (text ?? string.Empty).ToLowerInvariant();
            for (int i = 0; i <= lower.Length; i++)
            {
                if (i < lower.Length && char.IsLetterOrDigit(lower[i]))
                {
                    word.Append(lower[i]);
                }
                else if (word.Length > 0)
                {
                    string key = word.ToString();
                    int count;
                    counts.TryGetValue(key, out count);
                    counts[key] = count + 1;
                    word.Clear();
                }
            }
            return counts;
        }

        private static double Norm(Dictionary<string, int> counts)
        {
            double sum = 0;
            foreach (int count in counts.Values)
            {
                sum += (double)count * count;
            }
            return Math.Sqrt(sum);
        }
    }
}
