/*
 * Declares a notification hook that receives an AspectMessageDto wrapping a service.
 */
namespace RalmeNo.GCommon.Contract.Service
{
    public interface IServiceAspect
    {
        void Notify(AspectMessageDto message);
    }
}
