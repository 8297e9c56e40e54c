/*
 * Two-position lever that passes its input to its output only in the true position and forces the
 * output off otherwise. Interact plays a sound and flips the position; SwitchCheck then rotates
 * the lever and CheckInput updates the output at once. Update repeats CheckInput every frame so
 * input changes flow through.
 */
using UnityEngine;

public class Switch_Two_States : MonoBehaviour, IInteractible
{
    [Header("Two States Switch Variables")]

    [SerializeField]
    bool switchState;

    [SerializeField]
    GameObject switchObject;

    [SerializeField]
    InputPiece _inputScript;

    [SerializeField]
    OutputPiece _outputScript;

    void Start()
    {
        SwitchCheck();
        CheckInput();
    }

    void Update()
    {
        CheckInput();
    }

    public void Interact()
    {
        AudioManager.instance.Play("Two States Switch");
        InteractibleClick();
    }

    public void ReleaseInteract()
    {

    }

    void InteractibleClick()
    {
        switchState = !switchState;
        SwitchCheck();
        CheckInput();
    }

    public void SwitchCheck()
    {
        if (switchState)
        {
            if (switchObject != null)
            {
                // The lever sits at -125 degrees on X for true and -45 for false; without a
                // switchObject the rotation is skipped and only a message is logged.
                switchObject.transform.localRotation = Quaternion.Euler(-125f, 0f, 0f);
            }
            else
            {
                Debug.Log("There is a reference error with switchMaterial or switchOnTexture.");
            }

        }
        else
        {
            if (switchObject != null)
            {
                switchObject.transform.localRotation = Quaternion.Euler(-45f, 0f, 0f);
            }
            else
            {
                Debug.Log("There is a reference error with switchMaterial or switchOffTexture.");
            }
        }
    }

    /// <summary>
    /// Rewritten every frame, so the output follows the input continuously while the switch is in
    /// the true position.
    /// </summary>
    void CheckInput()
    {
        if (switchState)
        {
            _outputScript._outputState = _inputScript._inputState;
        }
        else
        {
            _outputScript._outputState = false;
        }
    }

}
