namespace ZalriTix.TorbeRa.Quuppa.Configuration
{
    /// <summary>
    /// Quuppa tag fields: the 7 always-present properties first, then qp_ranging
    /// (TagTools.checkConfigValidity stops there), then the production fields.
    /// </summary>
    public enum EnuTagQpFields
    {
        property_accEN,
        property_accthresh,
        property_en,
        property_macaddr,
        property_movLat,
        property_name,
        property_storageLS,
        qp_ranging,
        production_buzz,
        production_cmd,
        production_date,
        production_hw,
        production_led,
        production_pr,
        production_pwd,
        production_sn,
    }
}
