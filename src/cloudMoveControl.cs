/*
 * DestroySelf removes this object one second after it is called.
 */
using UnityEngine;

public class cloudMoveControl : MonoBehaviour
{
		public int lives;

		public void DestroySelf ()
		{
				Destroy (gameObject, 1);
		}
}
