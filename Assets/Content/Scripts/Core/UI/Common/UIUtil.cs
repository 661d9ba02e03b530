/*
 * Highlights or un-highlights a view element at the given index.
 */
namespace Assets.Content.Scripts.Core.UI.Common
{
    public static class UIUtil
    {
        public static void HighlightTarget(IHighlightable target, int index)
        {
            target.Highlight(index);
        }

        public static void UnHighlightTarget(IHighlightable target, int index)
        {
            target.UnHighlight(index);
        }
    }
}
