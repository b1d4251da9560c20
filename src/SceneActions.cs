/*
 * Static bracketed action tags; StoryTeller tests script lines for the phone pickup and explosion
 * ones.
 */
using UnityEngine;

public class SceneActions
{
   public static string fadeIn = "[FADEIN]";
   public static string fadOut = "[FADEOUT]";
   public static string explosion = "[EXPLOSION]";
   public static string phoneRing = "[PHONERINGING]";
   public static string pickUpPhone = "[PICKUPPHONE]";
}
