/*
 * Rotates the board for game types 4 and 7. Rotate turns a hit into a target rotation, and Update
 * eases toward it each frame. While turning, Update removes every grid bubble pushed out of bounds
 * and then drops the bubbles left unlinked. Start caches the Controller's BubbleManager, the ball
 * pool and the static Instance; Reset snaps the rotation back to identity.
 */
using UnityEngine;
using PathologicalGames;
using System.Collections.Generic;

public class RoundedLevel : MonoBehaviour
{
	public static RoundedLevel Instance;
	Vector3 ballPos;
	float angle;
	Quaternion newRot;
	LBRect _boundRect;
	BubbleGrid _grid;
	BubbleManager bubble_manager;
	GameObject controller;
	SpawnPool ballPool;
	void Start ()
	{
		controller = GameObject.Find ("Controller");
		bubble_manager = controller.GetComponent<BubbleManager> ();
		Instance = this;
		newRot = Quaternion.identity;	
		ballPool = PoolManager.Pools ["poolBall"];
	}

	//外部调用，进行旋转
	public void Rotate (Vector3 _dir, Vector3 _ballPos, LBRect temp_boundRect, BubbleGrid temp_grid)
	{
		_boundRect = temp_boundRect;
		_grid = temp_grid;
		// The turn is a third of the angle between _dir - _ballPos and the vector from the pivot
		// to the ball; for example, 60 degrees gives a 20 degree turn.
		angle = Vector2.Angle ((_dir - _ballPos), (_ballPos - transform.position)) / 3;
		//transform.position在_ballPos左边
		if (transform.position.x < _ballPos.x) {
			angle *= -1;
		}
		newRot = transform .rotation * Quaternion.AngleAxis (angle, Vector3.back);
	}

	void Update ()
	{
		if (CommonDataBubble.current_game_type == 4 || CommonDataBubble.current_game_type == 7) {
			if (transform .rotation != newRot) {
				transform.rotation = Quaternion.Lerp (transform .rotation, newRot, Time.deltaTime * 2);

				if (_grid != null) {
					for (int row = 0; row < G.rows; row++) {
						for (int col = 0; col < G.cols; col++) {
							Bubble temp_bubble = _grid.Get (row, col);
							if (temp_bubble != null) {
								// A bubble counts as out when it crosses a side bound inset by
								// G.radius, or goes above top or below -top.
								if (temp_bubble.transform.position.x > _boundRect.right - G.radius || temp_bubble.transform.position.x < _boundRect.left + G.radius || temp_bubble.transform.position.y > _boundRect.top || temp_bubble.transform.position.y < -_boundRect.top) {
									_grid.Remove (new Index (row, col));
									bubble_manager.createEffect (G.effect_boom2, temp_bubble.transform.position);
									if (temp_bubble.gameObject.tag == "poolBall") {
										ballPool.Despawn (temp_bubble.transform, ballPool.transform);
									} else if (temp_bubble.type >= Bubble.Type.RainbowRow && temp_bubble.type <= Bubble.Type.StarStone) {
										bubble_manager.RemoveLaser (temp_bubble, row, col, false);
									} else {
										Destroy (temp_bubble.gameObject);
									}
									var unlinked = bubble_manager.GetUnlinkedRotate ();
									bubble_manager.RemoveBubbles (unlinked,  BubbleManager.RemoveType.UnlinkRemoval);
								}
							}
						}
					}
				}
			}
		}
	}
	
	public void Reset ()
	{
		newRot = Quaternion.identity;
		transform.rotation = Quaternion.identity;
		angle = 0;	
	}
}
