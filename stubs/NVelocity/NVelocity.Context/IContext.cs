// Stand-in for the NVelocity template engine (not served by the package registry).
namespace NVelocity.Context
{
    public interface IContext
    {
        object Put(string key, object value);
    }
}
