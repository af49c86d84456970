/*
 * Fetches the introduction of a Wikipedia article through the GetURL component and hands plain
 * text to a caller's delegate. A request runs getWikiInfo, loadData, the GetURL callback,
 * parseWikiData, clearText with clearTags, and then returnWikiInfo, which calls the delegate. Only
 * one request runs at a time: isBusy is set at the start and cleared only after the delegate is
 * called, and calls made in the meantime are dropped. The instance is found in the scene or
 * created on demand.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Networking;
using SimpleJSON;

[RequireComponent(typeof(GetURL))]
public class WikiLoader : MonoBehaviour
{
    public delegate void WikiInfoDelegate(string info);

	private static WikiLoader mInstance = null;
    /// <summary>
    /// When the instance is created here, RequireComponent makes AddComponent also add the GetURL
    /// that loadData needs.
    /// </summary>
    public static WikiLoader instance
    {
        get
        {
            if(mInstance == null)
            {
                mInstance = FindObjectOfType(typeof(WikiLoader)) as WikiLoader;
                if (mInstance == null)
                {
                    GameObject obj = new GameObject("_WikiLoader"); 
                    mInstance = obj.AddComponent<WikiLoader>();
                }
            }

            return mInstance;
        }
    }

    private string currentLocale;
    private WikiInfoDelegate wikiInfoDelegate;
    private string wikiUrl = ".wikipedia.org/w/api.php?action=query&prop=extracts&format=json&redirects&exintro=&titles=";
    private GetURL _loader;
    private string extract_keyword = "extract";
    private int _paragraphCount;
    private bool isBusy = false;
    public bool IsBusy
    {
        get { return isBusy; }
    }

    /// <summary>
    /// While busy, the call returns without invoking infoDelegate. paragraphCount limits how many
    /// newline-separated paragraphs come back, and the default keeps them all.
    /// </summary>
    public void getWikiInfo(string text, string locale, WikiLoader.WikiInfoDelegate infoDelegate, int paragraphCount = Int32.MaxValue)
    {
        if (isBusy)
            return;

        isBusy = true;
        if (_loader == false)
        {
            _loader = GetComponent<GetURL>();
        }

        this.wikiInfoDelegate = infoDelegate;
        this.currentLocale = locale;
        this._paragraphCount = paragraphCount;
        loadData(text);

    }

    private void loadData(string text)
    {
        string url = "http://";
        // The locale becomes the subdomain, and the title is lower-cased and URL-escaped before it
        // is appended.
        url += currentLocale + wikiUrl + WWW.EscapeURL(text.ToLower());
        _loader.getURL(url, new GetURL.GetUrlDelegate(getUrlDelegate));
    }

    private void getUrlDelegate(WWW www)
    {
        parseWikiData(www.text);
    }

    void returnWikiInfo(string text)
    {
        string returnText = string.Empty;
        // With three paragraphs and a count of 1, only the first paragraph plus a newline is kept,
        // and Trim then drops that newline.
        string[] paragraphs = text.Split("\n"[0]);
        for (int i = 0; i < Mathf.Min(_paragraphCount, paragraphs.Length); i++)
        {
            returnText += paragraphs[i] + "\n";
        }
        wikiInfoDelegate(returnText.Trim());
        isBusy = false;
    }

    private void parseWikiData(string text)
    {

        //http://en.wikipedia.org/w/api.php?action=query&prop=extracts&format=json&redirects&exintro=&titles=minas-tirit
        Debug.Log(text);

        var extract = string.Empty;
        try
        {
            JSONNode N = JSON.Parse(text);

            // Takes the first entry under pages whatever its page key, so only one title is read.
            var pages = N["query"]["pages"][0];

            extract = pages[extract_keyword].Value;
        }
        catch (Exception)
        {
            // A body that is not JSON, such as an error page, counts as no data, so the request
            // still returns and isBusy is cleared.
        }

        if (string.IsNullOrEmpty(extract))
        {
            // This text goes to the delegate like any extract, so callers receive it as the
            // result.
            returnWikiInfo("wiki_parse_no_data_error");
        }
        else
        {
          	returnWikiInfo(clearText(extract));
        }
    }

    private string clearText(string text)
    {
        string res = text;
		
        string returnText = string.Empty;
        // Everything up to and including the first <p> is dropped. With no <p>, the result is an
        // empty string rather than the error text.
        var startingIndex = res.IndexOf("<p>");
		
        if (startingIndex >= 0)
        {
            returnText = res.Substring(startingIndex+3, res.Length - startingIndex - 3);
        }

        returnText = clearTags(returnText);
       
       returnText = returnText.Trim();
        
       return returnText;
	}

    private string clearTags(string text)
    {
        string s = text;
        // Cuts from the first < to the first > until no < remains: <b>X</b> y becomes X</b> y, and
        // then X y.
        var openBracketIndex = s.IndexOf("<");
        
        while (openBracketIndex >= 0)
        {
            var closeBracketIndex = s.IndexOf(">");
            string sPart1 = s.Substring(0, openBracketIndex);

            string sPart2 = s.Substring(closeBracketIndex + 1, s.Length - closeBracketIndex - 1);
            s = sPart1 + sPart2;
            openBracketIndex = s.IndexOf("<");
        }
        return s;
    }

    private string removeExtraBrackets (string text)
    {
        string s = text;
        int searchLastBracketIndex = 0;

        int extraBracketsCount = 0;
        
        for (int i = 0; i < s.Length; i++)
        {
            if (s[i] == '(')
            {
                extraBracketsCount++;
            }
            else if (s[i] == ')')
            {
                if (extraBracketsCount > 0)
                {
                    extraBracketsCount--;
                }
                else
                {
                    searchLastBracketIndex = i;
                    break;
                }
            }
        }

        s = s.Substring(0, searchLastBracketIndex);
        return s;
    }
}
