/*
 * Food dragged onto a collider carrying MouseZoon ends the drag there: the food is destroyed and
 * that zone's OnPickUp runs.
 */
using UnityEngine;

public class TouchMoveFoodTrigger : TouchMoveTrigger {

	public override bool TouchIsEndMethed(RaycastHit _hitinfo) {

		return _hitinfo.collider.GetComponent<MouseZoon> ();
	}
	public override void TouchEndMethed (RaycastHit _hitinfo)
	{
		base.TouchEndMethed (_hitinfo);

		Destroy (this.gameObject);
		_hitinfo.collider.GetComponent<MouseZoon>().OnPickUp ();
	}




}
