/*
 * Toggle switch that gates its input to its output. A click through Interact, or through
 * InteractibleClick as ComponentManager calls it, flips switchState. SwitchCheck then updates the
 * texture and lever rotation, CheckInput recomputes the output, and a sound plays. Each frame
 * CheckInput passes the input through while the switch is on.
 */
using UnityEngine;

public class Switch_ON_OFF : MonoBehaviour, IInteractible
{
    [Header("Switch ON/OFF Variables")]

    [SerializeField]
    Material switchMaterial;

    [SerializeField]
    bool switchState;

    [SerializeField]
    GameObject switchObject;

    [SerializeField]
    InputPiece _inputScript;

    [SerializeField]
    OutputPiece _outputScript;

    [HideInInspector]
    public bool _input;

    [HideInInspector]
    public bool _output;

    [Header("Material Variables")]
    [SerializeField]
    Texture switchOnTexture;
    [SerializeField]
    Texture switchOffTexture;

    /// <summary>
    /// SwitchCheck runs first so the lever and texture match the serialized state before the output
    /// is computed.
    /// </summary>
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
        InteractibleClick();
    }

    public void ReleaseInteract()
    {

    }

    public void InteractibleClick()
    {
        ChangeSwitchState();
        AudioManager.instance.Play("Switch");
    }

    public void ChangeSwitchState()
    {
        switchState = !switchState;
        SwitchCheck();
        CheckInput();
    }

    public void SwitchCheck()
    {
        if (switchState)
        {
            if (switchMaterial != null && switchOnTexture != null)
            {
                switchMaterial.mainTexture = switchOnTexture;
                // The lever sits at -72 degrees on X when on and -107 when off; the rotation is
                // applied only when both the material and the matching texture are set, so a
                // missing texture also leaves the lever unrotated.
                switchObject.transform.localRotation = Quaternion.Euler(-72f, 0f, 0f);
            }
            else
            {
                Debug.Log("There is a reference error with switchMaterial or switchOnTexture.");
            }

        }
        else
        {
            if (switchMaterial != null && switchOffTexture != null)
            {
                switchMaterial.mainTexture = switchOffTexture;
                switchObject.transform.localRotation = Quaternion.Euler(-107f, 0f, 0f);
            }
            else
            {
                Debug.Log("There is a reference error with switchMaterial or switchOffTexture.");
            }
        }
    }

    public void CheckInput()
    {
        // While on, the input state passes through _input and _output to the output piece on every
        // call.
        if (switchState)
        {
            _input = _inputScript._inputState;
            _output = _input;
            _outputScript._outputState = _output;
        }
        else
        {
            _outputScript._outputState = _output;
            _output = false;
        }
    }

}
