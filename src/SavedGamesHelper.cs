/*
 * Tracks whether a saved game exists through an ES2 boolean stored under the key SG; deleting only
 * stores false.
 */
using UnityEngine;

public static class SavedGamesHelper
{
    public static bool HasSavedGame()
    {
        if (ES2.Exists("SG") && ES2.Load<bool>("SG"))
        {
            return true;
        }
        return false;
    }

    public static void DeleteSavedGame()
    {
        ES2.Save(false, "SG");
    }
}
