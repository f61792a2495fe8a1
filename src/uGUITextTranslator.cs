/*
 * At Start, replaces the Text content with the localized string for key, or "Undefined".
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class uGUITextTranslator : MonoBehaviour
{
    public string key;

    void Start()
    {
        var text = GetComponent<Text>();
        text.text = DradaniaLocalizator.Instance.GetLocalizedString(key);
    }
}
