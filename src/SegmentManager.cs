/*
 * Drives one display segment. It colours this object's renderer material with the activated or
 * deactivated colour to match the input piece, and keeps that state in _segmentState.
 */
using UnityEngine;

public class SegmentManager : MonoBehaviour
{
    [Header("Segment Variables")]
    [SerializeField]
    InputPiece _inputScript;

    [SerializeField]
    Color _activatedColor;

    [SerializeField]
    Color _deactivatedColor;

    bool _previousInputState;

    public bool _segmentState;

    void Start()
    {
        GetComponent<Renderer>().material.color = _inputScript._inputState ? _activatedColor : _deactivatedColor;
        _previousInputState = _inputScript._inputState;
        _segmentState = _inputScript._inputState;
    }

    void Update()
    {
        // Recolours only when the input changes, so the renderer and material are touched on
        // transitions, not every frame.
        if (_previousInputState != _inputScript._inputState)
        {
            GetComponent<Renderer>().material.color = _inputScript._inputState ? _activatedColor : _deactivatedColor;
            _previousInputState = _inputScript._inputState;
            _segmentState = _inputScript._inputState;
        }
    }
}
