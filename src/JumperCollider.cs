/*
 * Clickable part of a jumper. Interact is forwarded to the parent JumperComponent, and each frame
 * the parent's canCut and _jumperState are copied into the local fields; ReleaseInteract does
 * nothing.
 */
using UnityEngine;

public class JumperCollider : MonoBehaviour, IInteractible
{
    public bool _jumperState = true;

    public JumperComponent _jumperParentScript;

    public bool _canCut;

    void Start()
    {
        _canCut = _jumperParentScript.canCut;
        _jumperState = _jumperParentScript._jumperState;
    }

    public void Interact()
    {
        _jumperParentScript.Interact();
    }

    public void ReleaseInteract()
    {

    }

    void Update()
    {
        if (_canCut != _jumperParentScript.canCut)
        {
           _canCut = _jumperParentScript.canCut;
        }
        
        if (_jumperState != _jumperParentScript._jumperState)
        {
            _jumperState = _jumperParentScript._jumperState;
        }
    }
}
