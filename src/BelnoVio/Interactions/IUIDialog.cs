/*
 * Defines a dialog contract to add entries, remove them by name, show or hide the dialog and clear
 * it, plus entry status values.
 */
namespace BelnoVio.Interactions
{
    public interface IUIDialog
    {
        void Add(Info itemInfo);
        void Remove(string name);
        void Show(bool show);
        void Clear();
    }

    public enum Status
    {
        Active = 0,
        Expiring = 1,
        Expired = 2,
        Downloading = 3,
        Error = 4,
        Pending = 5
    }
}
