using UnityEngine;

/// <summary>
/// Sits on a "Spring"-tagged collider; PlayerControl pushes the player along its up by bouncePower.
/// </summary>
public class Spring : MonoBehaviour
{
    public float bouncePower;
}
