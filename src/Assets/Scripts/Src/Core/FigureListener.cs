/// <summary>
/// Callbacks taking the Figure involved, for drag start, dragging, movement and rotation.
/// </summary>
public interface  FigureListener{
	void figureMouseStartDragiing (Figure figure);
	void figureMouseDrag (Figure figure);
	void figureOnMoved (Figure figure);
	void figureOnRotated (Figure figure);
}
