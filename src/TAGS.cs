using UnityEngine;

public class TAGS
{
   /// <summary>
   /// Tag names that scripts compare objects against, kept in one place.
   /// </summary>
   public static string BOMBABLE = "Bombable";
   public static string GROUNDcHECKER = "GroundChecker";
}
