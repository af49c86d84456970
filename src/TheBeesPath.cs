/*
 * Flies its object along five DOTween paths in turn, each with its own duration, and then starts
 * over. After each path, complete raises flyModel, calls itweenMove again and plays a named
 * animation on the Animator of the child "shenti".
 */
using UnityEngine;
using DG.Tweening;

public class TheBeesPath : MonoBehaviour 
{
	public Vector3[] path_one;
	public Vector3[] path_two;
	public Vector3[] path_three;
	public Vector3[] path_four;
	public Vector3[] path_five;
	Vector3[] pathSet;
	int flyModel;
	Transform[] path;
	float moveTime;
	Animator ani;
	Vector3  setScale;
	
	void Start () 
	{
		flyModel=1;
		ani=gameObject.transform.Find("shenti").GetComponent<Animator>();
		itweenMove();
	}

	void OnDrawGizmos()
	{
		DOTween.drawGizmos = true;
	}
	
	public void itweenMove()
	{
		switch(flyModel)
		{
		case 1:
			pathSet=path_one;
			moveTime=7;
			break;
		case 2:
			pathSet=path_two;
			moveTime=5;
			break;
		case 3:
			pathSet=path_three;
			moveTime=2;
			break;
		case 4:
			// Path four flips the sprite with a negative x scale, and the wrap-around branch
			// restores it to +95.
			setScale.Set(-95f,95f,0);
			gameObject.transform.localScale=setScale;
			pathSet=path_four;
			moveTime=6;
			break;
		case 5:
			pathSet=path_five;
			moveTime=2.5f;
			break;
		}


		// After path five, flyModel is 6. The scale is reset and flyModel is set to 0, then
		// complete raises it to 1, so path one starts again.
		if(flyModel>5)
		{
			setScale.Set(95f,95f,0);
			gameObject.transform.localScale=setScale;
			flyModel=0;
			complete();
		}
		else
		{
			transform.DOPath(pathSet,moveTime,PathType.CatmullRom,PathMode.Ignore,8).
						OnStepComplete(()=>{
						complete();
				});
		}
		}
	
	void complete()
	{
		flyModel++;
		itweenMove();
		ani.Play("mifeng_zhayan_Animation");
	}
} 
