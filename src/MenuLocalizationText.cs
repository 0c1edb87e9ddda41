/*
 * Keeps a sibling Text showing the menu string for key: it fills the text in Start and again on
 * every OnLanguageChanged until this component is destroyed.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class MenuLocalizationText : MonoBehaviour
{
    public EnumsManager.MenuKey key;

    void Start()
    {
        UpdateText();
        MenuLocalizationManager.instance.OnLanguageChanged += UpdateText;       
    }

    void OnDestroy()
    {
        // Guards against a manager destroyed before this text.
        if (MenuLocalizationManager.instance != null)
        {
            MenuLocalizationManager.instance.OnLanguageChanged -= UpdateText;
        }
    }

    void UpdateText()
    {
        string value = MenuLocalizationManager.instance.GetLocalizedValue(key);
        // Turns a literal backslash-n from the CSV into a real line break.
        value = value.Replace("\\n", "\n");
        GetComponent<Text>().text = value;
    }
}
