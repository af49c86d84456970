using System;
using System.Net.Http;
using System.Threading.Tasks;
using SimpleJSON;
using UnityEngine;

/// <summary>
/// Baidu online speech recognition: posts a recording to url as 16-bit PCM and raises
/// STTResultDeleget with the first transcript, or STTFailedResultDeleget when nothing was
/// recognised or the request failed. The request runs off the main thread; the events are raised
/// on it, in a later frame.
/// </summary>
public class BaiduSTT : MonoBehaviour
{
    public string url = "http://vop.baidu.com/server_api";

    public event Action<string> STTResultDeleget;
    public event Action STTFailedResultDeleget;

    private static readonly HttpClient client = new HttpClient(new HttpClientHandler { UseProxy = false });

    public void VoiceToText(float[] data)
    {
        byte[] pcm = new byte[data.Length * 2];
        for (int i = 0; i < data.Length; i++)
        {
            short sample = (short)(Mathf.Clamp(data[i], -1f, 1f) * short.MaxValue);
            pcm[2 * i] = (byte)sample;
            pcm[2 * i + 1] = (byte)(sample >> 8);
        }
        // The rate is the one the microphone recorded at.
        string contentType = "audio/pcm;rate=" + GetComponent<AIGLMicController>()._Mic_Rec_Freq;
        string target = url;
        AUP.Dispatcher dispatcher = AUP.Dispatcher.GetInstance();
        Task.Run(async () =>
        {
            string result = null;
            try
            {
                ByteArrayContent content = new ByteArrayContent(pcm);
                content.Headers.TryAddWithoutValidation("Content-Type", contentType);
                HttpResponseMessage response = await client.PostAsync(target, content);
                JSONNode answer = JSON.Parse(await response.Content.ReadAsStringAsync());
                // err_no 0 means recognised; an empty transcript is passed on as it is.
                if (answer["err_no"].Value == "0")
                    result = answer["result"][0].Value;
            }
            catch (Exception e)
            {
                Debug.Log("BaiduSTT: " + e.Message);
            }
            dispatcher.InvokeAction(() =>
            {
                if (result != null)
                    STTResultDeleget(result);
                else
                    STTFailedResultDeleget();
            });
        });
    }
}
