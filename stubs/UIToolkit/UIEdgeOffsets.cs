// A plain stand-in for the UIToolkit sprite UI library: UIEdgeOffsets, the margins by which a
// touchable sprite's touch area reaches beyond (or, when negative, stays inside) its drawn frame.

public struct UIEdgeOffsets
{
	public int top;
	public int left;
	public int bottom;
	public int right;

	/// <summary>The same margin, in screen pixels, on all four sides.</summary>
	public UIEdgeOffsets( int offset )
	{
		top = offset;
		left = offset;
		bottom = offset;
		right = offset;
	}
}
