/// <summary>
/// The bubbles by cell, G.rows by G.cols; an empty cell holds null.
/// </summary>
public class BubbleGrid
{
	Bubble[,] cells = new Bubble[G.rows, G.cols];

	public Bubble Get (int row, int col)
	{
		return cells [row, col];
	}

	public void Set (int row, int col, Bubble bubble)
	{
		cells [row, col] = bubble;
	}

	public void Remove (int row, int col)
	{
		cells [row, col] = null;
	}

	public void Remove (Index index)
	{
		Remove (index.row, index.col);
	}
}
