namespace JalnotorSoftwareCommon.Interfaces
{
    /// <summary>
    /// A user control that builds its parts and then sets their texts (002 controls).
    /// </summary>
    public interface IUserControlBase
    {
        void initializeInternalComponents();
        void localizeComponents();
    }
}
