/// <summary>
/// There are two animation kinds: Shake and Emphasize.
/// </summary>
public enum AnimationType
{
	Shake,
	Emphasize
}
