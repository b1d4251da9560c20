/*
 * Bracketed emotion tag strings kept as static fields, readable without an instance.
 */
using UnityEngine;

public class CharacterEmotion
{
    public static string happy = "[HAPPY]";
    public static string smile = "[SMILE]";
    public static string sad = "[SAD]";
    public static string determined = "[DETERMINED]";
}
