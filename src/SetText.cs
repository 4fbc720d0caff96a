/*
 * Fills UI Text components with localized strings looked up by key when the object starts;
 * setTextForItems can be called again to refresh them.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Object that allows viewing language previews
/// </summary>
public class SetText : MonoBehaviour {
    public TextItem[] items = new TextItem[0];
    // Use this for initialization
    void Start() {
        setTextForItems();
    }
    public void setTextForItems() {
        if (LanguageManager.Instance) {
            for (int i = 0; i < items.Length; i++) {
                // Items with no Text assigned are skipped, so empty slots are harmless.
                if (items[i].GUI_Text)
                    items[i].GUI_Text.text = LanguageManager.Instance.GetString(items[i].name);

            }
        }
    }
}
[System.Serializable]
public struct TextItem {
    public Text GUI_Text;
    public string name;
}
