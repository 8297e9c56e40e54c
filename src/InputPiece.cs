/*
 * Copies the _outputState of a linked OutputPiece into _inputState; this is how one component's
 * output feeds the next component's input. With no link set, the code here never changes
 * _inputState, so it keeps its Inspector value.
 */
using UnityEngine;

public class InputPiece : MonoBehaviour
{
    [Header("Input Variables")]

    public bool _inputState;
    bool _previous_InputState;

    public OutputPiece _outputToListen;

    void Start()
    {
        if (_outputToListen != null)
        {
            _inputState = _outputToListen._outputState;
            _previous_InputState = _inputState;
        }
    }

    public void Update()
    {
        Input_Listener();
    }

    public void Input_Listener()
    {
        if (_outputToListen != null && _outputToListen._outputState != _previous_InputState)
        {
            _inputState = _outputToListen._outputState;
            _previous_InputState = _inputState;
        }
    }
}
