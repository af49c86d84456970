/*
 * Spawns the explosion prefab at the bomb's position, then destroys the bomb's object.
 */
using UnityEngine;

public class Bomb : MonoBehaviour {

	public GameObject explosion;

	public void Explod () {
		Instantiate (explosion, transform.position, Quaternion.identity);
		Destroy (gameObject);
	}
}
