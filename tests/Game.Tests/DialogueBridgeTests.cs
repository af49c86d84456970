/*
 * Checks the bridge between the dialogue system and ICode state machines. ICodeLuaFunctions
 * registers Lua getters and setters when it starts. These find a GameObject by name and read or
 * write a typed variable in its machines. The tests cover the default values for a missing object
 * or variable, how machines on the same object are searched, and how an object value is set by
 * name. They also cover sequencer commands that call the setters for the speaker, the listener or
 * a named object, and a dual-subtitle UI that routes player and conversant lines to separate
 * panels.
 */
using ICode;
using PixelCrushers.DialogueSystem;
using PixelCrushers.DialogueSystem.ICode;
using PixelCrushers.DialogueSystem.NGUI;
using PixelCrushers.DialogueSystem.SequencerCommands;
using UnityEngine;
using Xunit;
using CharacterInfo = PixelCrushers.DialogueSystem.CharacterInfo;

public class DialogueBridgeTests : EngineTest
{
    /// <summary>
    /// Attaches a new ICodeBehaviour that runs the given machine. Calling this more than once puts
    /// several machines on one object.
    /// </summary>
    private static StateMachine Machine(GameObject go, params FsmVariable[] variables)
    {
        StateMachine machine = new StateMachine();
        foreach (FsmVariable variable in variables)
        {
            machine.AddVariable(variable);
        }
        go.AddComponent<ICodeBehaviour>().stateMachine = machine;
        return machine;
    }

    // A subject whose ICode machine holds happy (bool), level (int), speed (float) and toy (object).
    private static StateMachine Subject(string name)
    {
        return Machine(new GameObject(name), new FsmBool { Name = "happy" }, new FsmInt { Name = "level" },
            new FsmFloat { Name = "speed" }, new FsmObject { Name = "toy" });
    }

    [Fact]
    public void LuaFunctionsRegisterAtStartThenWriteAndReadTheSubjectsVariables()
    {
        // The component only registers its Lua functions in Start, so nothing is registered until
        // the first frame.
        Add<ICodeLuaFunctions>("Dialogue Manager");
        Subject("Pet");
        // Ball is inactive, yet SetStateObject below still finds it by name and stores it.
        new GameObject("Ball").SetActive(false);
        Assert.False(Lua.IsRegistered("GetStateBool"));

        EngineHost.Frame();
        Lua.Call("SetStateBool", "Pet", "happy", true);
        Lua.Call("SetStateInt", "Pet", "level", 3);
        // The 2.5 passed as a double is read back as a float 2.5.
        Lua.Call("SetStateFloat", "Pet", "speed", 2.5);
        Lua.Call("SetStateObject", "Pet", "toy", "Ball");

        Assert.Equal(true, Lua.Call("GetStateBool", "Pet", "happy"));
        Assert.Equal(3, Lua.Call("GetStateInt", "Pet", "level"));
        Assert.Equal(2.5f, Lua.Call("GetStateFloat", "Pet", "speed"));
        Assert.Equal("Ball", Lua.Call("GetStateObject", "Pet", "toy"));
    }

    [Theory]
    [InlineData("Nobody", "happy")]
    [InlineData("Pet", "missing")]
    public void GettersGiveTheirDefaultsForAMissingObjectOrVariable(string objectName, string variable)
    {
        // A set value makes the defaults below come from the missing object or variable, not from
        // an unset variable.
        Subject("Pet").SetVariable("happy", true);

        Assert.False(ICodeLuaFunctions.GetStateBool(objectName, variable));
        Assert.Equal(0, ICodeLuaFunctions.GetStateInt(objectName, variable));
        Assert.Equal(0f, ICodeLuaFunctions.GetStateFloat(objectName, variable));
        // A missing object variable reads as the empty string, not null.
        Assert.Equal(string.Empty, ICodeLuaFunctions.GetStateObject(objectName, variable));
    }

    [Fact]
    public void GettersSearchEveryMachineForTheTypeAndSettersWriteThemAll()
    {
        GameObject pet = new GameObject("Pet");
        // This ICodeBehaviour has no machine assigned; the getters and setters must pass over it.
        pet.AddComponent<ICodeBehaviour>();
        Machine(pet, new FsmInt { Name = "level" }, new FsmObject { Name = "toy" });
        StateMachine second = Machine(pet, new FsmFloat { Name = "level" }, new FsmObject { Name = "toy" });

        // The float setter writes 2 into the int level of one machine as well as the float level
        // of the other, so both typed getters read 2.
        ICodeLuaFunctions.SetStateFloat("Pet", "level", 2f);
        second.SetVariable("toy", pet);

        Assert.Equal(2, ICodeLuaFunctions.GetStateInt("Pet", "level"));
        Assert.Equal(2f, ICodeLuaFunctions.GetStateFloat("Pet", "level"));
        // No machine has a bool named level, so the bool getter gives its default, false.
        Assert.False(ICodeLuaFunctions.GetStateBool("Pet", "level"));
        Assert.Equal("Pet", ICodeLuaFunctions.GetStateObject("Pet", "toy"));
    }

    [Fact]
    public void SetStateObjectKeepsTheValueForAnUnknownNameAndClearsItForAnEmptyOne()
    {
        Subject("Pet");
        ICodeLuaFunctions.SetStateObject("Pet", "toy", "Pet");

        // A name that matches no GameObject leaves the stored object unchanged.
        ICodeLuaFunctions.SetStateObject("Pet", "toy", "Nothing");
        Assert.Equal("Pet", ICodeLuaFunctions.GetStateObject("Pet", "toy"));

        // An empty name clears the variable, which then reads as the empty string.
        ICodeLuaFunctions.SetStateObject("Pet", "toy", "");
        Assert.Equal(string.Empty, ICodeLuaFunctions.GetStateObject("Pet", "toy"));
    }

    [Theory]
    [InlineData(typeof(SequencerCommandSetStateBool), "speaker", "happy", "true", "Pet")]
    [InlineData(typeof(SequencerCommandSetStateInt), "listener", "level", "4", "Owner")]
    [InlineData(typeof(SequencerCommandSetStateFloat), "Owner", "speed", "1.5", "Owner")]
    [InlineData(typeof(SequencerCommandSetStateObject), "speaker", "toy", "Owner", "Pet")]
    [InlineData(typeof(SequencerCommandSetStateInt), "speaker", "toy", "4", null)] // the setter throws: it still stops
    public void SequencerCommandsSetTheSubjectsVariableAndStop(System.Type command, string subject, string variable, string value, string changed)
    {
        Subject("Pet");
        Subject("Owner");
        Sequencer sequencer = Add<Sequencer>("Sequencer");
        sequencer.Speaker = GameObject.Find("Pet").transform;
        sequencer.Listener = GameObject.Find("Owner").transform;
        // AddComponent<T> is called through reflection because the command type is only known from
        // the test data.
        SequencerCommand cmd = (SequencerCommand)typeof(GameObject).GetMethod("AddComponent", System.Type.EmptyTypes).MakeGenericMethod(command).Invoke(sequencer.gameObject, null);
        // Initialize passes the subject, the variable and the value as the command's parameters.
        cmd.Initialize(sequencer, subject, variable, value);

        EngineHost.Frame();

        Assert.False(cmd.IsPlaying);
        // After one frame the command has stopped and destroyed itself; Unity's overloaded
        // equality makes the destroyed component compare equal to null.
        Assert.True(cmd == null);
        // Nobody's value is the getter's default, which a subject left unchanged still holds.
        Assert.Equal(changed == "Pet" ? value : Get("Nobody", variable), Get("Pet", variable));
        Assert.Equal(changed == "Owner" ? value : Get("Nobody", variable), Get("Owner", variable));
    }

    /// <summary>
    /// Formats each typed getter in the same text as the test data: bools in lower case, and floats
    /// with the invariant culture so that 1.5 keeps its dot.
    /// </summary>
    private static string Get(string name, string variable)
    {
        switch (variable)
        {
            case "happy": return ICodeLuaFunctions.GetStateBool(name, variable).ToString().ToLower();
            case "level": return ICodeLuaFunctions.GetStateInt(name, variable).ToString();
            case "speed": return ICodeLuaFunctions.GetStateFloat(name, variable).ToString(System.Globalization.CultureInfo.InvariantCulture);
            default: return ICodeLuaFunctions.GetStateObject(name, variable);
        }
    }

    [Fact]
    public void DualSubtitlesSplitPlayerAndConversantLinesAndHideThePlayerPanelForResponses()
    {
        DualSubtitleNGUIDialogueUI ui = Add<DualSubtitleNGUIDialogueUI>("Dialogue UI");
        Transform pet = new GameObject("Pet").transform;
        DialogueManager.CurrentConversant = pet;
        // The true flag marks Kid as the player, so its line goes to the player subtitle.
        Subtitle player = new Subtitle(new CharacterInfo(new GameObject("Kid").transform, true), "Hi");
        Subtitle reply = new Subtitle(new CharacterInfo(pet, false), "Woof");
        Subtitle stranger = new Subtitle(new CharacterInfo(new GameObject("Cat").transform, false), "Meow");

        ui.ShowSubtitle(player);
        ui.ShowSubtitle(reply);
        // Cat is neither the player nor the current conversant, so its line leaves the conversant
        // subtitle showing Woof.
        ui.ShowSubtitle(stranger);
        // Hiding the reply does not clear which subtitle the conversant panel holds.
        ui.HideSubtitle(reply);

        Assert.Same(player, ui.dialogue.pcSubtitle.CurrentSubtitle);
        Assert.Same(reply, ui.dialogue.npcSubtitle.CurrentSubtitle);

        Response[] responses = { new Response("Sit") };
        // Showing responses hides the player panel and keeps the conversant's line visible above
        // the menu.
        ui.ShowResponses(reply, responses, 5f);

        Assert.False(ui.dialogue.pcSubtitle.IsVisible);
        Assert.True(ui.dialogue.npcSubtitle.IsVisible);
        Assert.Same(responses, ui.dialogue.responseMenu.Responses);
    }
}
