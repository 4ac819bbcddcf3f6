/*
 * Nine sides: Null is zero, followed by four edges and four corners.
 */
namespace ZendaRa {
	public enum Side 
    {
		Null,
		Top,
		Bottom,
		Right,
		Left,
		TopRight,
		TopLeft,
		BottomRight,
		BottomLeft,
	}
}
