namespace JalnotorSoftwareCommon.Interfaces
{
    /// <summary>
    /// Raised by a row that asks to be removed; id is the row's id as set by setId.
    /// </summary>
    public delegate void RemoveEventHandler(object sender, string id);

    /// <summary>
    /// One row of a list inside a dialog: numbered by its list, it gives back its value.
    /// </summary>
    public interface IDialogControl
    {
        event RemoveEventHandler evRemove;
        void setId(int id, int max);
        object getValue();
    }
}
