/// <summary>
/// Contract for objects that react to an interaction and its release.
/// </summary>
public interface IInteractible 
{
    void Interact();
    void ReleaseInteract();
}
