/*
 * Immediate-mode demo of WikiLoader. It has a text field for the title, a button that cycles the
 * locale, buttons that request every paragraph or only the first, and a label that collects each
 * result until it is cleared.
 */
using System;
using UnityEngine;

public class example : MonoBehaviour
{
    private string[] locale = { "en", "ru", "it", "fr", "de" }; 
    private int locale_index = 0;
    private string wiki_request_key = string.Empty;
    private string label_text = string.Empty;

    void OnGUI()
    {
        wiki_request_key = GUI.TextField(new Rect(10, 10, 150, 20), wiki_request_key);

        if (GUI.Button(new Rect(160, 10, 40, 20), locale[locale_index]))
        {
            // Cycles through the five locales, so the next click after index 4 returns to 0.
            locale_index++;
            if (locale_index >= locale.Length)
            {
                locale_index = 0;
            }

        }

        if (GUI.Button(new Rect(10, 40, 190, 100), "load data"))
        {
            //if wiki service is busy, it's not starting new query
            if (!WikiLoader.instance.IsBusy)
            {
                // The header is added only when a request actually starts; wikiInfoDelegate
                // appends the result later.
                label_text += "\n\nSearching for \"" + wiki_request_key + "\" in " + locale[locale_index] + " locale :\n\n";
                WikiLoader.instance.getWikiInfo(wiki_request_key, locale[locale_index], new WikiLoader.WikiInfoDelegate(wikiInfoDelegate), Int32.MaxValue);
            }
        }

        if (GUI.Button(new Rect(10, 150, 190, 100), "load first paragraph"))
        {
            //if wiki service is busy, it's not starting new query
            if (!WikiLoader.instance.IsBusy)
            {
                label_text += "\n\nSearching for \"" + wiki_request_key + "\" in " + locale[locale_index] + " locale :\n\n";
                WikiLoader.instance.getWikiInfo(wiki_request_key, locale[locale_index], new WikiLoader.WikiInfoDelegate(wikiInfoDelegate), 1);
            }
        }

        if (GUI.Button(new Rect(10, 660, 190, 100), "clear log"))
        {
            label_text = string.Empty;
        }

        GUI.Label(new Rect(210, 10, 500, 1000), label_text);
    }

    private void wikiInfoDelegate(string text)
    {
        label_text += text;
        Debug.Log(text);
    }
}
