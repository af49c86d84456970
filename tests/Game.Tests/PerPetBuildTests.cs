/*
 * Checks that the product name alone decides which pet the shared code uses: the prefab that
 * LoadPlayer spawns, the eye blend shape PlayerDress blinks with, and the player the English
 * lesson loads.
 */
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
        // The root is moved to x = 3, yet the pet is expected at the world origin.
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
        // The object stays inactive while its fields are wired, so the components only start once
        // everything is set.
        pet.SetActive(false);
        PlayerDress dress = pet.AddComponent<PlayerDress>();
        dress.playerdress = pet.AddComponent<PlayerDressUp>();
        dress.playerdress._replace_dress_material = new[] { new Material() };
        dress._meshrender = pet.AddComponent<SkinnedMeshRenderer>();

        pet.SetActive(true);
        // After 3.02 s the blink has closed the eyes fully: weight 100 on shape 4.
        EngineHost.Run(3.02f);

        Assert.Equal(100f, dress._meshrender.GetBlendShapeWeight(4));
    }

    [Theory]
    [InlineData("Talking Dalmatian", "PlayerDalmation")]
    [InlineData("Talking Puppy", "PlayerLabrador")]
    public void TheEnglishLessonLoadsThePetOfTheBuild(string productName, string player)
    {
        // The expected player prefab is passed in together with the product name.
        EnglishWordsTests.Lesson(productName, player, "Cat");
        EngineHost.Frame();

        Assert.NotNull(GameObject.Find(player + "(Clone)"));
    }
}
