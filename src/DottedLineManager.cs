/*
 * Draws a LineRenderer through a list of point objects and shows or hides a line object to mirror
 * an OutputPiece's output state. Start sets the positions and the initial visibility, and Update
 * reacts only when the output changes.
 */
using System.Collections.Generic;
using UnityEngine;

public class DottedLineManager : MonoBehaviour
{
    [SerializeField] private LineRenderer lineRend;

    [Header("Line Manager Variables")]
    [SerializeField] private OutputPiece _outputToListen;

    [SerializeField] private bool _inputState;
    [SerializeField] private bool _bypass;
    private bool _previous_InputState;

    [SerializeField] private GameObject lineObject;

    [Header("Line Variables")]
    [SerializeField] private List<GameObject> linePoints = new List<GameObject>();
    void Start()
    {
        lineRend.positionCount = linePoints.Count;
        for (int i = 0; i < linePoints.Count; i++)
        {
            // A null point ends Start here, leaving later positions unset and skipping the
            // listener and bypass setup below.
            if (linePoints[i] == null)
                return;

            lineRend.SetPosition(i, linePoints[i].transform.localPosition);

            
        }

        if(_outputToListen != null)
        {
            _inputState = _outputToListen._outputState;
            _previous_InputState = _inputState;

          
            if (_inputState)
            {
                lineObject.SetActive(true);
            }
            else
            {              
                lineObject.SetActive(false);
            }
            }
            // Bypass shows the line at start even when the output is off, but Input_Listener can
            // still hide it after a later output change.
            if (_bypass)
            {
                lineObject.SetActive(true);
            }
        

    }

    // Update is called once per frame
    void Update()
    {
        Input_Listener();
    }
    public void Input_Listener()
    {

        // Comparing against the stored previous state means SetActive runs only when the output
        // changes, not every frame.
        if(_outputToListen != null && _outputToListen._outputState != _previous_InputState)
        {
            _inputState = _outputToListen._outputState;
            _previous_InputState = _inputState;

            

            if (_inputState)
            { 
                lineObject.SetActive(true);

            }
            else 
            {

                lineObject.SetActive(false);
            }
        }
      
    }
    
}
