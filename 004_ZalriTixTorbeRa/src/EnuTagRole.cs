namespace ZalriTix.TorbeRa
{
    /// <summary>
    /// Tag roles. TagTools compares the Synovio "Mode" (1..4) with these as ints: the default records pair
    /// role "01" (router) with mode 4 and role "02" (non-router) with mode 2; the auto-mode roles take the
    /// remaining 3 and 1.
    /// </summary>
    public enum EnuTagRole
    {
        Unknown = 0,
        NonRouterAutoMode = 1,
        NonRouter = 2,
        RouterAutoMode = 3,
        Router = 4,
        Anchor,
        Anchor210,
        AnchorLE,
        AnchorLL,
        AutoRole,
        Mobile,
        MobileAS,
        MobileAutoscan,
        MobileHC,
        MobileNrls,
        MobileNrlsPlus,
        MobilePlus,
        NonRouterLowLatency,
        RouterLowLatency,
        Sensor,
        SensorAR,
        SensorAutorole,
        SensorNonRouter,
        SensorNR,
        SensorR,
        SensorRouter,
        SimpleTag,
        TagAS,
        TagNrls,
    }
}
