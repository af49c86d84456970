/*
 * Checks that the compare button reads both input fields, compares the texts through the
 * vectorizer and writes the similarity into the result label.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TextSimilarityTests : EngineTest
{
    [Fact]
    public void CompareButtonShowsTheSimilarityOfTheTwoTexts()
    {
        tests compare = Add<tests>("Compare");
        compare.gameObject.AddComponent<vQuery.vectorizer>();
        compare._text1 = Add<InputField>("Text1");
        compare._text2 = Add<InputField>("Text2");
        compare._result = Add<Text>("Result");
        Button button = Add<Button>("CompareButton");
        button.onClick.AddListener(compare.BeginCompareTwoText);
        EngineHost.Frame();

        compare._text1.text = "The cat sat";
        compare._text2.text = "the cat ran";
        EngineHost.Click(button.gameObject);

        // If The and the count as one word, two of the three words in each text match, and the
        // expected result is 2/3 written with the default ToString.
        Assert.Equal((2f / 3f).ToString(), compare._result.text);
    }
}
