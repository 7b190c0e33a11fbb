/// <summary>
/// A contract for a type that resets its colliders through one parameterless method.
/// </summary>
public interface IResetColliders
{
    void ResetColliders();
}
