namespace JalnotorSoftwareCommon.Interfaces
{
    /// <summary>
    /// Raised by a dialog content with the value it gives back (target).
    /// </summary>
    public delegate void NotifyObjectUpdatedEventHandler(object sender, object target);

    /// <summary>
    /// The content of a dialog: it is given values, gives its values back, and tells its
    /// listeners through evObjectUpdated when onNotifyUpdate is called (the dialog's OK).
    /// </summary>
    public interface IDialogInterface
    {
        event NotifyObjectUpdatedEventHandler evObjectUpdated;
        object getValues();
        void setValues(object values);
        void onNotifyUpdate(object target);
    }
}
