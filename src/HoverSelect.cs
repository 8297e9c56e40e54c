/*
 * Makes a UI button take the selection when the mouse pointer enters it, so hover and keyboard or
 * gamepad selection share one highlight. Awake caches the required Button and EventTrigger, then
 * adds a PointerEnter entry that calls the same handler.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

[RequireComponent(typeof(Button), typeof(EventTrigger))]
public class HoverSelect : MonoBehaviour, IPointerEnterHandler
{
    private Button _button;
    private EventTrigger _eventTrigger;
    private void Awake() 
    {
        _button = GetComponent<Button>();
        _eventTrigger = GetComponent<EventTrigger>();
        AddPointerEnterEventTrigger();
    }
    public void OnPointerEnter(PointerEventData eventData)
    {
        // Check if using gamepad, then return preventing select by hovering mouse
        if (InputTypeBetweenScenes.instance != null && InputTypeBetweenScenes.instance.isUsingGamepad)
        {
            return;
        }

        // Disabled buttons are never selected by hovering.
        if (_button.interactable)
        {
            _button.Select();
        }
    }
    private void AddPointerEnterEventTrigger()
    {
        EventTrigger.Entry entry = new EventTrigger.Entry();
        entry.eventID = EventTriggerType.PointerEnter;
        entry.callback.AddListener((eventData) => { OnPointerEnter((PointerEventData)eventData); });
        _eventTrigger.triggers.Add(entry);
    }
}
