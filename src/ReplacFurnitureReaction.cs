/*
 * Switches the material on replacefurnitureparent's MeshRenderer among the entries of
 * furnituredatas. SpecificInit initializes every entry, applies the material of any entry flagged
 * as selected, and clones the button template under the template's own parent, bound to this
 * reaction. ImmediateReaction passes this reaction to the UIFurnitureInfo found in the scene.
 */
using UnityEngine;

public class ReplacFurnitureReaction : Reaction
{
	private UIFurnitureInfo uifurnitureinfo;
	public GameObject replacefurnitureparent;
	public UIFurnitureButton uifurniturebutton_source;
	[HideInInspector]
	public FurnitureData[] furnituredatas = new FurnitureData[0];


	protected override void SpecificInit()
	{
		uifurnitureinfo = FindObjectOfType<UIFurnitureInfo>();
		for (int i = 0; i < furnituredatas.Length; i++) {
			furnituredatas[i].Init();
		}
		ShowSelecttagObj();
		InitFurnitureButton();
	}
	//装修
	//初始化装修桌子上按钮
	private void InitFurnitureButton()
	{
		GameObject go = Instantiate(uifurniturebutton_source.gameObject);
		go.transform.parent = uifurniturebutton_source.transform.parent;
		go.GetComponent<UIFurnitureButton>().InitFurnitureButton(this);
	}

	protected override void ImmediateReaction()
	{
		if (uifurnitureinfo != null) {
			uifurnitureinfo.ShowFurnitureInfo(this);
		}
	}

	public void ShowSelecttagObj()
	{
		// Every flagged entry is applied in turn, so if several are flagged the last one's
		// material stays.
		for (int i = 0; i < furnituredatas.Length; i++) {
			if (furnituredatas[i].furniture_is_slelect) {
				ShowCurrentTagObj(i);
			}
		}
	}

	//显示
	public void ShowCurrentTagObj(int _current_tag)
	{
		FurnitureData _tag = furnituredatas[_current_tag];
		if (_tag != null) {
			replacefurnitureparent.GetComponent<MeshRenderer>().material = _tag.furniture_material;
		}
	}
	//选中
	public void SelectCurrentTag(int _current_tag)
	{
		// Selection only sets flags and leaves the material alone; an index outside the array
		// clears every flag.
		for (int i = 0; i < furnituredatas.Length; i++) {
			if (i == _current_tag) {
				furnituredatas[i].SetFurnitreIsSelect(true);
			} else {
				furnituredatas[i].SetFurnitreIsSelect(false);
			}
		}
	}
}
