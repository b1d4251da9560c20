using UnityEngine;

/// <summary>
/// Sits beside PlayerControl, which fetches it in Awake; it declares no members.
/// </summary>
public class ActionManager : MonoBehaviour
{
}
