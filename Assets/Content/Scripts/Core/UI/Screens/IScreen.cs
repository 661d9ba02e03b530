/*
 * A screen the UI controller shows: Initialize runs each time the screen is activated.
 */
namespace Assets.Content.Scripts.Core.UI.Screens
{
    public interface IScreen
    {
        void Initialize();
    }
}
