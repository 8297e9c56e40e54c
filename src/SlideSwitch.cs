/*
 * Two-way selector that routes its input to one of two output pieces. When _slideSwitchState is
 * true, output 1 carries the input and output 2 is off; otherwise it is the reverse. Interact
 * flips the position, updates the animator flag, plays a sound and reroutes at once; Update
 * reroutes only when the input itself changes. Start takes the Animator from the same GameObject
 * and sets the initial routing.
 */
using UnityEngine;

public class SlideSwitch : MonoBehaviour, IInteractible
{
    [Header("Slide Switch Variables")]
    
    [SerializeField]
    GameObject _sliderObject;

    [SerializeField]
    bool _slideSwitchState;

    [SerializeField]
    InputPiece _inputScript;

    [SerializeField]
    OutputPiece _outputScript1;

    [SerializeField]
    OutputPiece _outputScript2;

    Animator _anim;

    /// <summary>
    /// Last input seen by Update; routing is rewritten only when the input differs from it, and
    /// position changes are handled by Interact instead.
    /// </summary>
    bool _previousInputState;

    void Start()
    {
        _anim = gameObject.GetComponent<Animator>();
        _anim.SetBool("slideSwitchState", _slideSwitchState);

        if (_slideSwitchState)
        {
            _outputScript1._outputState = _inputScript._inputState;
            _outputScript2._outputState = false;
        }
        else
        {
            _outputScript1._outputState = false;
            _outputScript2._outputState = _inputScript._inputState;
        }

        _previousInputState = _inputScript._inputState;
    }

    void Update()
    {
        if (_inputScript._inputState != _previousInputState)
        {
            Debug.Log("Input State Changed");
            if (_slideSwitchState)
            {
                _outputScript1._outputState = _inputScript._inputState;
                _outputScript2._outputState = false;
            }
            else
            {
                _outputScript1._outputState = false;
                _outputScript2._outputState = _inputScript._inputState;
            }
            _previousInputState = _inputScript._inputState;
        }
        
    }

    public void Interact()
    {
        _slideSwitchState = !_slideSwitchState;
        _anim.SetBool("slideSwitchState", _slideSwitchState);
        AudioManager.instance.Play("Slide Switch");

        // Rerouting is needed here because Update would otherwise wait for the next input change
        // before moving the signal to the other output.
        if (_slideSwitchState)
        {
            _outputScript1._outputState = _inputScript._inputState;
            _outputScript2._outputState = false;
        }
        else
        {
            _outputScript1._outputState = false;
            _outputScript2._outputState = _inputScript._inputState;
        }
    }

    public void ReleaseInteract()
    {

    }
}
