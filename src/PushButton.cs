/*
 * Momentary button. Interact presses it and ReleaseInteract lets go; each plays a sound, recolours
 * the material and sets the animator's isPressed flag. While pressed, Update copies the input
 * piece's state through to the output piece every frame; once released, the output is forced off.
 */
using UnityEngine;

public class PushButton : MonoBehaviour, IInteractible
{
    [Header("Push Button Variables")]
    [SerializeField]
    Animator _anim;

    [SerializeField]
    Material switchMaterial;

    [SerializeField]
    Color _normalSwitchColor;

    [SerializeField]
    Color _pressedSwitchColor;

    [SerializeField]
    InputPiece _inputScript;

    [SerializeField]
    OutputPiece _outputScript;

    [HideInInspector]
    public bool _input;

    [HideInInspector]
    public bool _output;

    [SerializeField]
    bool switchState;

    void Start()
    {
        // Only the colour is reset here; switchState keeps its serialized value, so a button saved
        // as pressed passes its input until the first release.
        switchMaterial.color = _normalSwitchColor;
    }

    void Update()
    {
        if (switchState)
        {
            _input = _inputScript._inputState;
            _output = _input;
            _outputScript._outputState = _output;
        }
        else
        {
            _outputScript._outputState = false;
        }
    }

    public void Interact()
    {
        AudioManager.instance.Play("Push Button");
        switchMaterial.color = _pressedSwitchColor;
        _anim.SetBool("isPressed", true);
        switchState = true;
    }

    public void ReleaseInteract()
    {
        AudioManager.instance.Play("Push Button");
        switchMaterial.color = _normalSwitchColor;
        _anim.SetBool("isPressed", false);
        switchState = false;
    }
}
