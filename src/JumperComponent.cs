/*
 * Wire jumper that passes its input to its output until it is cut. While intact, it copies each
 * input change to the output. Interact cuts it once: it plays a sound, swaps the intact model for
 * the cut one, and from then on Update forces the output off every frame. Nothing in this class
 * sets _jumperState back to true.
 */
using UnityEngine;

public class JumperComponent : MonoBehaviour
{
    [Header("Jumper Component Variables")]

    public bool _jumperState;
    bool _previousState;

    [SerializeField]
    InputPiece _inputScript;

    [SerializeField]
    OutputPiece _outputScript;

    [SerializeField]
    GameObject _normalJumper;

    [SerializeField]
    GameObject _cuttedJumper;

    public bool canCut = false;

    void Start()
    {
        // The output is seeded here because JumperCheck copies only on a change, so an input that
        // starts high would otherwise never reach the output.
        _outputScript._outputState = _inputScript._inputState;
        _previousState = _inputScript._inputState;

        if (_normalJumper != null)
        {
            _normalJumper.SetActive(true);
        }

        if (_cuttedJumper != null)
        {
            _cuttedJumper.SetActive(false);
        }
    }

    void Update()
    {
        if (_jumperState)
        {
            JumperCheck();
        }
        else
        {
            _outputScript._outputState = false;
        }
    }

    void JumperCheck()
    {
        if (_inputScript._inputState != _previousState)
        {
            _outputScript._outputState = _inputScript._inputState;
            _previousState = _inputScript._inputState;
        }
    }

    public void Interact()
    {
        if (_jumperState)
        {
            AudioManager.instance.Play("Cut");
            if (_normalJumper != null)
            {
                _normalJumper.SetActive(false);
            }

            if (_cuttedJumper != null)
            {
                _cuttedJumper.SetActive(true);
            }

            _jumperState = false;
        }
    }

}
