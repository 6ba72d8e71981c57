/*
 * Holds global static counters, a flag and a list of names that any script can read and write,
 * most of them labelled for level one; nothing in this class resets them.
 */
using System.Collections.Generic;
using UnityEngine;

public static class LevelObjectsController 
{
    public static bool isPlayerDead = false;

    // Level 1 Variables
    public static int mCars = 0;
    public static int mHits = 0;
    public static int mPeople = 0;
    public static int mAnimals = 0;
    public static string mName = string.Empty;
    public static List<string> Names = new List<string>();

}
