/*
 * Bracketed speaker tags; StoryTeller finds them in script lines with Contains.
 */
using UnityEngine;

public class CharacterName
{
   public static string TAILS = "[TAILS]";
   public static string AMY = "[AMY]";
}
