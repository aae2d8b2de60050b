namespace ZalriTix.TorbeRa
{
    /// <summary>
    /// Settings that can be incremented from tag to tag.
    /// </summary>
    public enum EnuIncrementalVariable
    {
        bid,
        global_increment,
        major,
        mfr_id,
        minor,
        name_ble,
        name_lora,
        name_qp,
        nid,
        synovio_id,
        uuid,
    }
}
