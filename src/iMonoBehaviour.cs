using UnityEngine;

/// <summary>
/// The game's own base of behaviours.
/// </summary>
public class iMonoBehaviour : MonoBehaviour
{
}
