/// <summary>
/// A side for the play guide's animation: RIGHT for an attack beat, LEFT for any other.
/// </summary>
public enum DIRECTION
{
    LEFT,
    RIGHT,
}
