using UnityEngine;

/// <summary>
/// Marks the English lesson's camera, to which RunnerNumber flies the items collected.
/// </summary>
public class PlayerCamera : MonoBehaviour
{
}
