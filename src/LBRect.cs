/// <summary>
/// The play area's edges, in world units.
/// </summary>
public class LBRect
{
	public float left;
	public float right;
	public float top;
	public float bottom;

	public LBRect (float left, float right, float top, float bottom)
	{
		this.left = left;
		this.right = right;
		this.top = top;
		this.bottom = bottom;
	}
}
