/*
 * While the won-game count is below winsToUnlock, shows a localized message with the number of
 * wins still needed; otherwise hides that text. isLocked reports the same test.
 */
using UnityEngine;
using UnityEngine.UI;

public class LockedItem : MonoBehaviour {

    public Text blockingText;
    public int winsToUnlock;

    private void Start()
    {
        if (PlayerStats.WonGames < winsToUnlock)
        {
            blockingText.text = string.Format(DradaniaLocalizator.Instance.GetLocalizedString("opciones.scrolldados"), 
                winsToUnlock - PlayerStats.WonGames);
        }
        else
        {
            blockingText.gameObject.SetActive(false);
        }
    }

    public bool isLocked()
    {
        return PlayerStats.WonGames < winsToUnlock;
    }
}
