using UnityEngine;
using System.Collections;

/// <summary>
/// One bubble: its type, its grid cell, and whether it is the shot (loaded or flying).
/// </summary>
public class Bubble : MonoBehaviour
{
	// The colours run BlueA..RedA and the special bubbles RainbowRow..StarStone: callers compare ranges.
	public enum Type
	{
		None,
		BlueA,
		RedA,
		RainbowRow,
		StarStone
	}

	public Type type;
	public int row;
	public int col;
	public bool isShooter;
	// Set by an obstacle the shot hits; the manager then starts the shot's new run from here.
	public bool isCollision;

	/// <summary>
	/// Pops the bubble after delay seconds, leaving the effect where it was.
	/// </summary>
	public void BeginRemove (float delay, GameObject effect)
	{
		StartCoroutine (Remove (delay, effect));
	}

	IEnumerator Remove (float delay, GameObject effect)
	{
		yield return new WaitForSeconds (delay);
		Destroy (Instantiate (effect, transform.position, Quaternion.identity), 1);
		Destroy (gameObject);
	}
}
