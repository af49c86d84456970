/*
 * Checks furniture material swaps. Table builds a table, a hidden source button and a
 * ReplacFurnitureReaction with one FurnitureData per material, then lets a ReactionCollection run
 * it for a frame. Clicking the cloned button fills a UIFurnitureInfo panel with the materials'
 * textures. SelectFurniture then changes the table's material, the selection flags and the sign.
 * Building the table again shows the saved choice.
 */
using UnityEngine;
using Xunit;

public class FurnitureTests : EngineTest
{
    // A table with three materials; the inspector flags the last one. The scene's ReactionCollection
    // starts the reaction, which makes the table's button from the hidden source button.
    static ReplacFurnitureReaction Table(Material[] materials, out GameObject table)
    {
        table = new GameObject("Table");
        table.AddComponent<MeshRenderer>();
        // The source sits inactive under Buttons. The reaction clones it, and the test clicks
        // "ButtonSource(Clone)".
        UIFurnitureButton source = Add<UIFurnitureButton>("ButtonSource");
        source.transform.parent = new GameObject("Buttons").transform;
        source.gameObject.SetActive(false);
        ReplacFurnitureReaction reaction = new ReplacFurnitureReaction { replacefurnitureparent = table, uifurniturebutton_source = source };
        reaction.furnituredatas = new FurnitureData[materials.Length];
        for (int i = 0; i < materials.Length; i++)
        {
            // Only the last entry is flagged, so with three materials the table first shows
            // materials[2].
            reaction.furnituredatas[i] = new FurnitureData { furniture_name = "Table" + i, furniture_material = materials[i], furniture_is_slelect = i == materials.Length - 1 };
        }
        Add<ReactionCollection>("ReactionCollection").reactions = new Reaction[] { reaction };
        EngineHost.Frame();
        return reaction;
    }

    [Fact]
    public void APieceShowsItsSelectedMaterialAndKeepsANewChoiceOnTheNextStart()
    {
        Material[] materials = new Material[3];
        for (int i = 0; i < materials.Length; i++)
        {
            materials[i] = new Material { mainTexture = new Texture2D(1, 1) };
        }
        UIFurnitureInfo info = Add<UIFurnitureInfo>("UIFurnitureInfo");
        info.infopanel = new GameObject("InfoPanel");
        info.infopanel.SetActive(false);
        // There are four slots for three materials, so the spare slot is expected to be hidden.
        info.choices = new UITexture[4];
        for (int i = 0; i < info.choices.Length; i++)
        {
            info.choices[i] = Add<UITexture>("Choice" + i);
        }
        info.selectsign = new GameObject("Sign").transform;

        ReplacFurnitureReaction reaction = Table(materials, out GameObject table);
        Assert.Same(materials[2], table.GetComponent<MeshRenderer>().material);

        // The panel opens with slots 0 to 2 holding the textures and slot 3 hidden. The sign sits
        // under the flagged slot 2.
        EngineHost.Click(GameObject.Find("ButtonSource(Clone)"));
        Assert.True(info.infopanel.activeSelf);
        Assert.Same(materials[1].mainTexture, info.choices[1].mainTexture);
        Assert.False(info.choices[3].gameObject.activeSelf);
        Assert.Same(info.choices[2].transform, info.selectsign.parent);

        // Choice 0 takes the table's material, the sign and the flag, which slot 2 loses.
        info.SelectFurniture(0);
        Assert.Same(materials[0], table.GetComponent<MeshRenderer>().material);
        Assert.Same(info.choices[0].transform, info.selectsign.parent);
        Assert.True(reaction.furnituredatas[0].furniture_is_slelect);
        Assert.False(reaction.furnituredatas[2].furniture_is_slelect);

        // Next start: the inspector still flags the last entry, the saved choice wins.
        Table(materials, out GameObject again);
        Assert.Same(materials[0], again.GetComponent<MeshRenderer>().material);
    }
}
