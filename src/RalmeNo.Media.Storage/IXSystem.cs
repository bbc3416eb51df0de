/*
 * A storage that is opened, checked through Validate, and closed.
 */
namespace RalmeNo.Media.Storage
{
    public interface IXSystem
    {
        void Open();

        void Close();

        StorageOpenValidResult Validate();
    }
}
