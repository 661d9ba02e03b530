/*
 * A view element that can be highlighted, such as a team's row or one side of a match; index
 * picks the part to highlight.
 */
public interface IHighlightable
{
    void Highlight(int index);

    void UnHighlight(int index);
}
