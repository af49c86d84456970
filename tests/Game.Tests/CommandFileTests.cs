/*
 * Checks that JsonTest reads Resources/Command.json into a CommanList and writes its fields to the
 * error stream. A missing or empty file must give null, and ButtonClicked must not throw.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class CommandFileTests : EngineTest
{
    [Fact]
    public void JsonTestReadsCommandFileAndPrintsIt()
    {
        StringWriter log = new StringWriter();
        TextWriter old = System.Console.Error;
        // Console.Error is captured to read the printed lines, and restored in finally even if the
        // click throws.
        System.Console.SetError(log);
        try
        {
            Add<JsonTest>("JsonTest").ButtonClicked();
        }
        finally
        {
            System.Console.SetError(old);
        }

        CommanList list = JsonTest.LoadJsonFromFile();
        Assert.Equal("Talking Pet", list.gameStatus[0].gameName);
        Assert.True(list.gameStatus[0].isUseHardWare);
        Assert.Equal(2, list.gameStatus[0].statusList[1].id);
        Assert.Contains("gameName = Talking Pet", log.ToString());
        // The gaps inside this line are matched exactly as printed.
        Assert.Contains("r.name =  Speak      r.id = 2", log.ToString());
    }

    [Theory]
    [InlineData(null)]
    [InlineData("")]
    public void MissingOrEmptyCommandFileGivesNull(string content)
    {
        string path = Application.dataPath + "/Resources/Command.json";
        // The real file is saved first and written back in finally, so later tests see it
        // unchanged.
        string saved = File.ReadAllText(path);
        try
        {
            if (content == null)
            {
                File.Delete(path);
            }
            else
            {
                File.WriteAllText(path, content);
            }
            Assert.Null(JsonTest.LoadJsonFromFile());
            // ButtonClicked must also cope with the null result without throwing.
            Add<JsonTest>("JsonTest").ButtonClicked();
        }
        finally
        {
            File.WriteAllText(path, saved);
        }
    }
}
