/*
 * Groups one KeyCode per player action: jump, fly, spin dash, throw and attack.
 */
using UnityEngine;

public class InputBindings 
{

    public KeyCode jumpKey;
    public KeyCode FlyKey;
    public KeyCode spinDashKey;
    public KeyCode throwObjectKey;
    public KeyCode attackKey;
}
