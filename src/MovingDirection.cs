/// <summary>
/// Two movement axes, horizontal and vertical.
/// </summary>
public enum MovingDirection {
    HORIZONTAL,
    VERTICAL
}
