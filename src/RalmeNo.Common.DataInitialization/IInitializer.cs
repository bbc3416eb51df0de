/*
 * ControlPanelHost.Initialize calls this on every created object that implements it.
 */
namespace RalmeNo.Common.DataInitialization
{
    public interface IInitializer
    {
        void Initialize();
    }
}
