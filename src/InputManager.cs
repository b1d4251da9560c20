/*
 * A MonoBehaviour with no members, so attaching it adds no behaviour.
 */
using UnityEngine;
using UnityEngine.InputSystem;


public class InputManager : MonoBehaviour
{
}
