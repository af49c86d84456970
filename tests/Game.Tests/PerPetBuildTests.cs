using PathologicalGames;
using UnityEngine;
using Xunit;

public class PerPetBuildTests : EngineTest
{
    [Theory]
    [InlineData("Bear and Cat", "Bear_Game")]
    [InlineData("Talking Puppy", "Labrador_Game")]
    public void LoadPlayerPicksThePetFromTheProductName(string productName, string pet)
    {
        EngineHost.ProductName = productName;
        LoadPlayer loader = Add<LoadPlayer>("PlayerRoot");
        loader.transform.position = new Vector3(3, 0, 0);

        EngineHost.Frame();

        Transform character = loader.transform.Find(pet + "(Clone)");
        Assert.NotNull(character);
        Assert.Equal(Vector3.zero, character.position);
    }

    // Other pets than bear, poodle and dalmatian close their eyes with blend shape 4.
    [Fact]
    public void PlayerDressBlinksWithThePetsEyeBlendShape()
    {
        EngineHost.ProductName = "Talking Cat";
        GameObject pet = new GameObject("Player");
        pet.SetActive(false);
        PlayerDress dress = pet.AddComponent<PlayerDress>();
        dress.playerdress = pet.AddComponent<PlayerDressUp>();
        dress.playerdress._replace_dress_material = new[] { new Material() };
        dress._meshrender = pet.AddComponent<SkinnedMeshRenderer>();

        pet.SetActive(true);
        EngineHost.Run(3.02f);

        Assert.Equal(100f, dress._meshrender.GetBlendShapeWeight(4));
    }

    // Only the pet choice of the English lesson: its first word has no letters to spell.
    [Theory]
    [InlineData("Talking Dalmatian", "PlayerDalmation")]
    [InlineData("Talking Puppy", "PlayerLabrador")]
    public void TheEnglishLessonLoadsThePetOfTheBuild(string productName, string player)
    {
        EngineHost.ProductName = productName;
        PoolManager.Pools.Create("Letter");
        EngineHost.RegisterPrefab("WordObj/cat", new GameObject("cat"));
        StudyEnglishPlayer runner = Add<StudyEnglishPlayer>(player);
        runner.handObj = new GameObject("Hand");
        runner.player = new GameObject("Pet");
        runner.huaban = new GameObject("Skateboard");
        runner.car = new GameObject("Car");
        EngineHost.RegisterPrefab("Player_Word/" + player, runner.gameObject);
        EnglishStudyManager lesson = Add<EnglishStudyManager>("EnglishStudyManager");
        lesson.isStudyWord = true;
        lesson.wordsName = new[] { "cat" };
        lesson.tts = Add<TextToSpeech>("TextToSpeech");
        lesson.speedSelect = new[] { new GameObject("Slow"), new GameObject("Middle"), new GameObject("Fast") };

        EngineHost.Frame();

        Assert.NotNull(GameObject.Find(player + "(Clone)"));
    }
}
