/*
 * Drags an object across the world Y–Z plane while its X stays fixed. TouchBeginMethed records the
 * pointer's world point. Each TouchMove adds the pointer's movement since the last call to the
 * position, clamps the result to the boundary, then stores the new pointer point. Releasing over a
 * MouseZoon collider ends the drag.
 */
using UnityEngine;
using UnityEngine.EventSystems;




public class TouchMoveZoneTrigger :TouchMoveTrigger {
	Vector3 last_position = Vector3.zero;
	Vector3 snapositon = Vector3.zero;


	/// <summary>
	/// These are clamp limits: x bounds world Y and y bounds world Z, and the gizmo draws the same
	/// box.
	/// </summary>
	public Vector2 boundaryMin = new Vector2(-100,-100);
	public Vector2 boundaryMax = new Vector2(100,100);


	public override bool TouchIsEndMethed(RaycastHit _hitinfo) {

		return _hitinfo.collider.GetComponent<MouseZoon> ();
	}
	public override void TouchEndMethed (RaycastHit _hitinfo)
	{
		base.TouchEndMethed (_hitinfo);
	}





	public override void TouchBeginMethed ()
	{
		base.TouchBeginMethed ();
		last_position = GetMousePositionToWorldPosition ();
	}

	public override void TouchMove(BaseEventData _data) {


		Vector3 _snap_mouse_position = GetMousePositionToWorldPosition ();

		_snap_mouse_position = ResetPosition (transform.position+(_snap_mouse_position - last_position) );

		snapositon.Set (transform.position.x, _snap_mouse_position.y, _snap_mouse_position.z);
		transform.position = snapositon;

		// Storing the pointer's point keeps the grab offset; dragging past an edge then back moves at once.
		last_position = GetMousePositionToWorldPosition ();

		TouchMoveMethed ();


	}

	Vector3 GetMousePositionToWorldPosition()
	{
		// Uses the object's screen depth, so the pointer is projected onto a plane through the
		// object rather than onto the camera's near plane.
		Vector3 _scrren_positon = Camera.main.WorldToScreenPoint(transform.position); 

		Vector3 _screenmouspositon = new Vector3(Input.mousePosition.x,Input.mousePosition.y,_scrren_positon.z);

		Vector3 _mouseworldposition = Camera.main.ScreenToWorldPoint (_screenmouspositon);
		
		return _mouseworldposition;
	}



	Vector3 ResetPosition( Vector3 _snap_position)
	{
		Vector3 _return_map_position = _snap_position;

		// Example: with boundaryMax (100,100), a target z of 130 becomes 100, while a y of 50 is
		// left unchanged.
		if (_return_map_position.z >= boundaryMax.y) {
			_return_map_position.z = boundaryMax.y;
		}

		if (_return_map_position.z <= boundaryMin.y) {
			_return_map_position.z = boundaryMin.y;
		}


		if (_return_map_position.y >= boundaryMax.x) {
			_return_map_position.y = boundaryMax.x;
		}

		if (_return_map_position.y <= boundaryMin.x) {
			_return_map_position.y = boundaryMin.x;
		}

		return _return_map_position;
	}


	public void OnDrawGizmosSelected()
	{
		Gizmos.color = Color.yellow;
		Vector2 _localboundaryCenter =  0.5f*(boundaryMin+boundaryMax);
		Vector2 _localboundaryExtents = (boundaryMax-boundaryMin);
		// The Vector2's x maps to world Y and its y to world Z; the box is centered at world X 8
		// and is 1 unit thick in X.
		Vector3 _boundaryWorldPosition = UnprojectVector2(_localboundaryCenter,8);
		Vector3 _boundaryWorldAva = UnprojectVector2(_localboundaryExtents,1);
		Gizmos.DrawWireCube(_boundaryWorldPosition,_boundaryWorldAva);

	}

	Vector3 UnprojectVector2(Vector2 v2, float offset = 1)
	{
		return new Vector3(offset, v2.x, v2.y);
	}


}
