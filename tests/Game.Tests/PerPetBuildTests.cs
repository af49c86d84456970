using UnityEngine;
using Xunit;

public class PerPetBuildTests : EngineTest
{
    [Theory]
    [InlineData("Talking Cat", "Cat_Game")]
    [InlineData("Bear and Cat", "Bear_Game")]
    [InlineData("Talking Poodle", "Poodle_game")]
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
}
