/*
 * Contract for views that fill controls, bind data and show a record by id.
 */
namespace Mvc.DerivedPattern.NorthWind.Tutorial.Viewports
{
    internal interface IViewPort
    {
        void PopulateViewPort();
        void Show(int id);
        void SetUpBindings();
    }
}
