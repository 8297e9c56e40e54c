/*
 * Routes a click to a component on the same GameObject according to componentType. Only
 * Switch_ON_OFF is acted on, the two other listed types do nothing, and any other type only logs a
 * message.
 */
using UnityEngine;

public class ComponentManager : MonoBehaviour
{
    public ComponentType componentType;
    void Start()
    {

    }

    void Update()
    {

    }

    public void Interactible_Component_Click()
    {
        switch (componentType)
        {
            case ComponentType.Switch_ON_OFF:
                gameObject.GetComponent<Switch_ON_OFF>().InteractibleClick();
                break;
            case ComponentType.Switch_3_States:
                break;
            case ComponentType.Switch_2_States:
                break;
            default:
                Debug.Log("None interactible component found");
                break;
        }
    }
}
