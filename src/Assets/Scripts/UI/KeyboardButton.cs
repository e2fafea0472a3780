/*
 * Shows its key's name on the label and, when that key is pressed, sends a submit event to the
 * button as if it were activated through the UI.
 */
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class KeyboardButton : MonoBehaviour
{
    public Button button;
    public KeyCode key;
    public TextMeshProUGUI keyText;

    void Start()
    {
        keyText.text = key.ToString();
    }

    void Update()
    {
        if (Input.GetKeyDown(key))
        {
            ExecuteEvents.Execute(button.gameObject, new BaseEventData(EventSystem.current), ExecuteEvents.submitHandler);
        }
    }
}
