/// <summary>
/// Side of RocketCharacter2D.shift's impulse: LEFT pushes toward Vector2.left.
/// </summary>
public enum Direction {
    LEFT,
    RIGHT
}
