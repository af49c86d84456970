using UnityEngine;
using Xunit;

public class ZooTests : EngineTest
{
    [Fact]
    public void AnimalAIControlWalksThePetToTargetsInsideTheAreaAndStopsThere()
    {
        GameObject area = new GameObject("MoveArea");
        area.transform.position = new Vector3(10, 0, 5);
        area.transform.localScale = new Vector3(4, 1, 6);
        GameObject pet = new GameObject("P_Cat");
        pet.transform.position = new Vector3(10, 0, 5);
        pet.AddComponent<CharacterController>();
        Animator animator = pet.AddComponent<Animator>();
        AnimalAIControl ai = Add<AnimalAIControl>("AI");
        ai.P_Cat = pet;
        ai.MoveArea = area;
        ai.MoveTarget = new GameObject("MoveTarget");
        ai.speed = 2f;

        bool walked = false, arrived = false;
        for (int i = 0; i < 30 * 60; i++)
        {
            EngineHost.Frame();
            Vector3 p = pet.transform.position;
            Assert.InRange(p.x, 8f, 12f);
            Assert.InRange(p.z, 2f, 8f);
            walked |= animator.GetBool("Walk");
            arrived |= walked && !ai.OnMove_Flag && Vector3.Distance(p, ai.endPosition) < 0.4f;
        }

        Assert.True(walked);
        Assert.True(arrived);
    }

    [Fact]
    public void AnimalMoveAIWandersInsideTheAreaInLocalSpace()
    {
        GameObject area = new GameObject("MoveArea");
        area.transform.localScale = new Vector3(4, 1, 4);
        GameObject pet = new GameObject("P_Dog");
        pet.AddComponent<CharacterController>();
        Animator animator = pet.AddComponent<Animator>();
        AnimalMoveAI ai = Add<AnimalMoveAI>("AI");
        ai.P_Cat = pet;
        ai.MoveArea = area;
        ai.MoveTarget = new GameObject("MoveTarget");
        ai.speed = 2f;

        Vector3 start = pet.transform.position;
        bool walked = false;
        for (int i = 0; i < 30 * 60; i++)
        {
            EngineHost.Frame();
            walked |= animator.GetBool("Walk");
            Assert.InRange(pet.transform.localPosition.x, -2f, 2f);
            Assert.InRange(pet.transform.localPosition.z, -2f, 2f);
        }

        Assert.True(walked);
        Assert.NotEqual(start, pet.transform.position);
    }
}
