/*
 * Tests for MathKnowledge in two of its modes, chosen by the int saved under "MatkKnowledgeType":
 * 1 is counting practice that hands over to a test, and 3 is arithmetic. Scene wires every place,
 * operator sign, digit prefab and picture prefab the component uses. Spoken captures speech, which
 * is compared as "|"-joined text. Pictures and Digit read back what is on screen by counting
 * picture clones and by finding the digit object at a given place. EngineHost.Run advances time,
 * so the pauses between spoken steps are checked as well.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MathTests : EngineTest
{
    private static GameObject Made(string name, bool shown = false, float x = 0, float y = 5)
    {
        GameObject go = new GameObject(name) { transform = { position = new Vector3(x, y, 0) } };
        go.SetActive(shown);
        return go;
    }

    private static Transform Prefab(string name)
    {
        // Every prefab carries the "NumberKnow" tag and is registered under "Math/" plus its name.
        GameObject go = new GameObject(name) { tag = "NumberKnow" };
        EngineHost.RegisterPrefab("Math/" + name, go);
        return go.transform;
    }

    private static MathKnowledge Scene(int mode)
    {
        // The mode is saved before the component is added.
        PlayerPrefs.SetInt("MatkKnowledgeType", mode);
        MathKnowledge m = Add<MathKnowledge>("MathKnowledge");
        // The twenty picture places lie on y = 0, while the five number places use Made's default
        // y = 5, so no number place coincides with a picture place.
        m.ItemPos = Enumerable.Range(0, 20).Select(i => Made("ItemPos" + i, true, i, 0).transform).ToArray();
        Transform[] at = Enumerable.Range(0, 5).Select(i => Made("Pos" + i, true, i).transform).ToArray();
        m.NumberLearnPos = at[0];
        m.NumberTestPos = at[1];
        m.LeftNumberPos = at[2];
        m.RightNumberPos = at[3];
        m.ResultPos = at[4];
        m.AddObj = Made("Add").transform;
        m.MinusObj = Made("Minus").transform;
        m.EqualObj = Made("Equal").transform;
        m.Numbers = Enumerable.Range(0, 10).Select(i => Prefab("Number" + i)).ToArray();
        m.ShowItems = new[] { Prefab("Apple"), Prefab("Duck") };
        m.LearnGuide = Made("LearnGuide");
        m.LevelLearnPanel = Made("LevelLearnPanel");
        m.LevelTestPanel = Made("LevelTestPanel");
        m.LevelArithmeticPanel = Made("LevelArithmeticPanel");
        m.MoveCoin = Made("MoveCoin");
        m.Speach = Add<TextToSpeech>("TextToSpeech");
        m.Progress = Add<UIProgressBar>("Progress");
        m.CoinLabel = Add<UILabel>("CoinLabel");
        return m;
    }

    private static int Pictures()
    {
        return Object.FindObjectsOfType(typeof(GameObject)).Count(o => o.name == "Apple(Clone)" || o.name == "Duck(Clone)");
    }

    // The digit shown at that place, -1 if none.
    private static int Digit(Transform place)
    {
        GameObject digit = (GameObject)Object.FindObjectsOfType(typeof(GameObject)).FirstOrDefault(o => o.name.StartsWith("Number") && Vector3.Distance(((GameObject)o).transform.position, place.position) < 0.01f);
        // Index 6 is the character after "Number", so "Number7(Clone)" gives 7. This reading only
        // works for single digits.
        return digit ? digit.name[6] - '0' : -1;
    }

    [Fact]
    public void LearningCountsAloudAdvancesOnTapsAndHandsOverToTheTest()
    {
        using (Spoken said = new Spoken())
        {
            MathKnowledge math = Scene(1);
            // Nothing is said in the first 1.9 s; "One" follows by 2.1 s.
            EngineHost.Run(1.9f);
            Assert.Equal("", said.Take());
            EngineHost.Run(0.2f);
            Assert.Equal("One", said.Take());
            Assert.True(math.LevelLearnPanel.activeSelf && math.LearnGuide.activeSelf);
            Assert.Equal(1, Pictures());
            Assert.Equal(1, Digit(math.NumberLearnPos));

            // ResetCognize acts as the tap. The first tap hides the guide and sets progress to
            // 0.2. Over the next 3.1 s, "One" is heard again and then "Zero", which shows digit 0
            // and no pictures.
            math.ResetCognize();
            Assert.False(math.LearnGuide.activeSelf);
            Assert.Equal(0.2f, math.Progress.value, 3);
            EngineHost.Run(3.1f);
            Assert.Equal("One|Zero", said.Take());
            Assert.Equal(0, Pictures());
            Assert.Equal(0, Digit(math.NumberLearnPos));

            // Taps every half second: only those taken (after the count) speak.
            List<int> levels = new List<int>();
            int taps = 0;
            string last = null;
            // The test taps every half second, up to 2000 times, until the learn panel closes. It
            // expects 59 taps that produced speech, every level from 1 to 9 along the way, and the
            // hand-over line as the last thing said.
            for (int i = 0; i < 2000 && math.LevelLearnPanel.activeSelf; i++)
            {
                levels.Add(PlayerPrefs.GetInt("LearnNumberLevel"));
                said.Take();
                math.ResetCognize();
                string now = said.Take();
                taps += now.Length > 0 ? 1 : 0;
                last = now.Length > 0 ? now : last;
                EngineHost.Run(0.5f);
            }
            Assert.Equal(59, taps);
            Assert.Equal(Enumerable.Range(1, 9), levels.Distinct());
            Assert.Equal("You are so powerful, come and test it", last);
            // After 3.6 s more, the test panel is open, asking for one with one picture.
            EngineHost.Run(3.6f);
            Assert.Equal("One", said.Take());
            Assert.True(math.LevelTestPanel.activeSelf);
            Assert.Equal(1, Pictures());

            // A wrong answer speaks its own number and then "Wrong Number". The right one shows
            // the digit at the test place and keeps progress at 0.2.
            math.ClickTestNumberList(2);
            EngineHost.Run(1.1f);
            Assert.Equal("Two|Wrong Number", said.Take());
            math.ClickTestNumberList(1);
            EngineHost.Run(1.1f);
            Assert.Equal("One|Great, you are brilliant", said.Take());
            Assert.Equal(1, Digit(math.NumberTestPos));
            Assert.Equal(0.2f, math.Progress.value, 3);

            math.BackToMenu();
            EngineHost.Frame();
            // A single space is spoken on the way back, and the menu scene becomes active after
            // one frame.
            Assert.Equal(" ", said.Take());
            Assert.Equal("MathMenu", SceneManager.GetActiveScene().name);
        }
    }

    [Fact]
    public void ArithmeticShowsAndSpeaksTheSumAndScoresOnlyTheRightAnswer()
    {
        using (Spoken said = new Spoken())
        {
            MathKnowledge math = Scene(3);
            EngineHost.Run(2f);
            HashSet<string> ops = new HashSet<string>();
            for (int round = 1; round <= 6; round++)
            {
                string heard = "";
                // Frames run until "Equal" has been heard, with at most 300 frames per round.
                for (int i = 0; i < 300 && !heard.EndsWith("Equal"); i++)
                {
                    EngineHost.Frame();
                    heard += (heard.Length > 0 ? "|" : "") + said.Take();
                    // A frame with nothing said appends only a separator, and trimming removes it,
                    // so the heard text never gets empty fields.
                    heard = heard.Trim('|');
                }
                string op = math.AddObj.gameObject.activeSelf ? "plus" : "minus";
                // Exactly one of the plus and minus signs must be showing.
                Assert.NotEqual(op == "plus", math.MinusObj.gameObject.activeSelf);
                int left = Digit(math.LeftNumberPos), right = Digit(math.RightNumberPos);
                int result = op == "plus" ? left + right : left - right;
                string[] words = { "Zero", "One", "Two", "Three", "Four", "Five", "Six", "Seven", "Eight", "Nine" };
                Assert.Equal(words[left] + "|" + op + "|" + words[right] + "|Equal", heard);
                // The number of pictures equals the answer, so 3 plus 2 shows five pictures.
                Assert.Equal(result, Pictures());
                ops.Add(op);

                // result + 1 is always wrong. Indexing words with it assumes the result never
                // exceeds 8.
                math.ClickArithList(result + 1);
                EngineHost.Run(1.1f);
                Assert.Equal(words[result + 1] + "|Wrong Number", said.Take());
                math.ClickArithList(result);
                Assert.Equal(result, Digit(math.ResultPos));
                // Progress goes 0.2, 0.4, 0.6 and 0.8 over rounds 1 to 4, reaches 1 in round 5,
                // and starts again at 6 % 5 * 0.2 = 0.2 in round 6.
                Assert.Equal(round == 5 ? 1f : round % 5 * 0.2f, math.Progress.value, 3);
                EngineHost.Run(4.6f);
                // Within 4.6 s the answer is spoken, then the whole sum with a lowercase "equal",
                // then the answer again and the praise.
                Assert.Equal(string.Join("|", words[result], words[left], op, words[right], "equal", words[result], "Great, you are brilliant"), said.Take());
            }
            // Six right answers leave ArithmeticLevel at 3, and the rounds must have used both
            // plus and minus.
            Assert.Equal(3, PlayerPrefs.GetInt("ArithmeticLevel"));
            Assert.Equal(2, ops.Count);
        }
    }
}
