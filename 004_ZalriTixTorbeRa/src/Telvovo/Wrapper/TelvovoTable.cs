/*
 * Keeps one master list of Telvovo parameter descriptors. Each descriptor ties an id from ID1s to
 * a dotted path into TagTelvovoBase, four per-network permission flags, a WrapDataFormat and an
 * EnuTelvovoProperties member. The constructor fills that list, then builds the inherited
 * dictionary keyed by the text of each id. The two getIdentifier overloads rebuild the dictionary
 * with the key they need (id text or property name) whenever the current mode differs, so one
 * instance serves both lookups at the cost of a full rebuild on each switch. Separately,
 * getPropertiesDepth walks TagTelvovoBase by reflection and lists leaf paths in the same dotted
 * form as the pathwrapper strings.
 */
using System.Reflection;
using ZalriTix.TorbeRa.Telvovo.Configuration;
using ZalriTix.TorbeRa.Telvovo.Identifiants;

namespace ZalriTix.TorbeRa.Telvovo.Wrapper;

/// <summary>
/// Gère l'association entre un ID et le chemin vers le paramètre dans l'objet TagTelvovoBase
/// </summary>
public class TelvovoTable: Dictionary<string, TelvovoIdentifier>
{
    /// <summary>
    /// Declared static readonly rather than const, so code in other assemblies reads the value at
    /// run time instead of copying it at compile time. It has the same dotted two-segment shape as
    /// the pathwrapper strings in the table below.
    /// </summary>
    public static readonly string KEY_NO_PATH_FOUND = "dead.path";

    /// <summary>
    /// Names the key scheme the inherited dictionary uses at the moment. m_tableType holds the
    /// active value, and reloadTable is the only place that changes it.
    /// </summary>
    public enum EnuTableType
    {
        /// <summary>
        /// Mode before the constructor's first reload. Passing it to reloadTable clears the
        /// dictionary, records None and returns false.
        /// </summary>
        None,
        /// <summary>
        /// Keys in this mode are id1.ToString() of each descriptor, matched by getIdentifier(int).
        /// </summary>
        TelvovoIds,
        /// <summary>
        /// reloadTable has no branch for this value. Requesting it clears the dictionary, records
        /// JsonKeys as the mode and returns false, leaving no keys at all.
        /// </summary>
        JsonKeys,
        /// <summary>
        /// Keys in this mode are enum member names from property.ToString(), such as
        /// "properties_name", matched by getIdentifier(EnuTelvovoProperties).
        /// </summary>
        PropertyEnum
    }

    /// <summary>
    /// Written only by reloadTable, and before the dictionary is refilled. It therefore names the
    /// requested mode even when the refill throws partway and returns false.
    /// </summary>
    private EnuTableType m_tableType = EnuTableType.None;
    /// <summary>
    /// Callers that index the inherited dictionary directly should check this first. Any
    /// getIdentifier call can switch the key scheme, so a key valid a moment ago may be missing
    /// now.
    /// </summary>
    public EnuTableType TableType => m_tableType;
    
    /// <summary>
    /// Master copy of every descriptor. The dictionary is always rebuilt from this list, so
    /// clearing the dictionary on a mode switch loses nothing. initializeTable is its only writer
    /// in this class.
    /// </summary>
    private readonly List<TelvovoIdentifier> m_internalTable = new ();
    /// <summary>
    /// The two calls must stay in this order. reloadTable copies from m_internalTable, so reloading
    /// before initializeTable would leave an id-mode dictionary with no keys.
    /// </summary>
    public TelvovoTable()
    {
        // Fills the master list once for this instance. initializeTable never clears the list, so
        // any later call appends a second copy of every entry.
        initializeTable();
        // Starts in id mode, so a first getIdentifier(int) finds the dictionary ready. A first
        // getIdentifier(EnuTelvovoProperties) triggers a rebuild.
        reloadTable(EnuTableType.TelvovoIds);
    }

    /// <summary>
    /// Appends every descriptor without clearing the list first, so each call adds a full copy.
    /// After a second call, the next reloadTable adds the first copy of each key, throws on the
    /// first repeated key, catches the exception and returns false. Because Add refuses duplicate
    /// keys, id1 values must also be unique across the list for id mode, and property values for
    /// property mode.
    /// </summary>
    public void initializeTable()
    {
        // Entries whose path has one segment sit at the top level of TagTelvovoBase with no parent
        // object. The fields are named initializers, so their order inside the braces has no
        // meaning. Only the column alignment groups them for reading.
        m_internalTable.Add( new TelvovoIdentifier() { id1 = ID1s.TAG_FIRM_VERSION                 , pathwrapper =  "version_firm"                        , allowedInBluetooth = true   ,allowedInSynovio = true ,allowedInQuuppa = true ,allowedInLora = true  , format = WrapDataFormat.version                           , property = EnuTelvovoProperties.version_firm });
        // All four network flags are true for this whole top-level group.
        m_internalTable.Add( new TelvovoIdentifier() { id1 = ID1s.TAG_APP_INFO                     , pathwrapper =  "info_app"                            , allowedInBluetooth = true   ,allowedInSynovio = true ,allowedInQuuppa = true ,allowedInLora = true  , format = WrapDataFormat.integer_8_array              , property = EnuTelvovoProperties.info_app });
        m_internalTable.Add( new TelvovoIdentifier() { id1 = ID1s.TAG_RELEASE_STATE                , pathwrapper =  "release_state"                       , allowedInBluetooth = true   ,allowedInSynovio = true ,allowedInQuuppa = true ,allowedInLora = true  , format = WrapDataFormat.unsigned_integer_8          , property = EnuTelvovoProperties.release_state });
        m_internalTable.Add( new TelvovoIdentifier() { id1 = ID1s.TAG_TELVOVO_VERSION              , pathwrapper =  "version_telvovo"                      , allowedInBluetooth = true   ,allowedInSynovio = true ,allowedInQuuppa = true ,allowedInLora = true  , format = WrapDataFormat.version                           , property = EnuTelvovoProperties.version_telvovo });
        // This group mixes format values: version, integer_8_array and fixed-width unsigned
        // integers. This class stores format in the descriptor but never reads it, so changing it
        // affects only code that consumes TelvovoIdentifier.
        m_internalTable.Add( new TelvovoIdentifier() { id1 = ID1s.TAG_TARGET_MICROPROCESSOR        , pathwrapper =  "target_microprocessor"               , allowedInBluetooth = true   ,allowedInSynovio = true ,allowedInQuuppa = true ,allowedInLora = true  , format = WrapDataFormat.unsigned_integer_16         , property = EnuTelvovoProperties.target_microprocessor });
        // Each entry carries two independent names. The enum member name becomes a dictionary key
        // in PropertyEnum mode, while the path is carried along for callers. Nothing in this class
        // checks that they agree.
        m_internalTable.Add( new TelvovoIdentifier() { id1 = ID1s.TAG_VERSION_GIT_FIRM            , pathwrapper =  "git_firmware_code_version"           , allowedInBluetooth = true   ,allowedInSynovio = true ,allowedInQuuppa = true ,allowedInLora = true  , format = WrapDataFormat.integer_8_array              , property = EnuTelvovoProperties.git_firmware_code_version });
        // Paths are dot-separated segments. Each segment is a property name, in the same form that
        // getPropertiesDepth produces from TagTelvovoBase, for example "properties" and "name"
        // give "properties.name".
        m_internalTable.Add( new TelvovoIdentifier() { id1 = ID1s.TAG_NAME                        , pathwrapper =  "properties.name"                     , allowedInBluetooth = true   ,allowedInSynovio = true ,allowedInQuuppa = true ,allowedInLora = true  , format = WrapDataFormat.byte_array_to_ascii          , property = EnuTelvovoProperties.properties_name });
        // An entry can be allowed on one network only. Here only the Synovio flag is true.
        m_internalTable.Add( new TelvovoIdentifier() { id1 = ID1s.TAG_ID_SYNOVIO                  , pathwrapper =  "properties.indentifiant_wp"          , allowedInBluetooth = false  ,allowedInSynovio = true ,allowedInQuuppa = false,allowedInLora = false , format = WrapDataFormat.unsigned_integer_32         , property = EnuTelvovoProperties.properties_indentifiant_wp });
        // The properties group continues one level below the properties object. The four flags
        // vary entry by entry, not by group, so availability on a network must be read per entry.
        m_internalTable.Add( new TelvovoIdentifier() { id1 = ID1s.TAG_VIRTUAL_MAC_ADD             , pathwrapper =  "properties.virtual_mac_address"      , allowedInBluetooth = true   ,allowedInSynovio = true ,allowedInQuuppa = true ,allowedInLora = true  , format = WrapDataFormat.byte_array_to_hexa           , property = EnuTelvovoProperties.properties_virtual_mac_address });
        // This entry is for Bluetooth only: allowedInBluetooth is its single true flag.
        m_internalTable.Add( new TelvovoIdentifier() { id1 = ID1s.TAG_MANUFACTURER_DATA_NUM       , pathwrapper =  "properties.manufacturer_data_number" , allowedInBluetooth = true   ,allowedInSynovio = false,allowedInQuuppa = false,allowedInLora = false , format = WrapDataFormat.byte_array_to_hexa           , property = EnuTelvovoProperties.properties_manufacturer_data_number });
        m_internalTable.Add( new TelvovoIdentifier() { id1 = ID1s.TAG_MAC_ADDRESS_TYPE            , pathwrapper =  "properties.mac_address_type"         , allowedInBluetooth = true   ,allowedInSynovio = false,allowedInQuuppa = false,allowedInLora = false , format = WrapDataFormat.unsigned_integer_8          , property = EnuTelvovoProperties.properties_mac_address_type });
        // This entry and the next two network_ entries are for Synovio only.
        m_internalTable.Add( new TelvovoIdentifier() { id1 = ID1s.TAG_WP_NETWORK_ADDR             , pathwrapper =  "properties.network_address"          , allowedInBluetooth = false  ,allowedInSynovio = true ,allowedInQuuppa = false,allowedInLora = false , format = WrapDataFormat.unsigned_integer_32         , property = EnuTelvovoProperties.properties_network_address });
        m_internalTable.Add( new TelvovoIdentifier() { id1 = ID1s.TAG_WP_NETWORK_CHANNEL          , pathwrapper =  "properties.network_channel"          , allowedInBluetooth = false  ,allowedInSynovio = true ,allowedInQuuppa = false,allowedInLora = false , format = WrapDataFormat.unsigned_integer_8          , property = EnuTelvovoProperties.properties_network_channel });
        m_internalTable.Add( new TelvovoIdentifier() { id1 = ID1s.TAG_WP_NETWORK_CLASS            , pathwrapper =  "properties.network_class"            , allowedInBluetooth = false  ,allowedInSynovio = true ,allowedInQuuppa = false,allowedInLora = false , format = WrapDataFormat.unsigned_integer_8          , property = EnuTelvovoProperties.properties_network_class });
        // An entry for LoRa only. In id mode it is keyed by the text of
        // ID1s.TAG_LORA_DEVEUI.ToString(). In property mode it is keyed by
        // "properties_lora_deveui", the name ToString gives for its enum member.
        m_internalTable.Add( new TelvovoIdentifier() { id1 = ID1s.TAG_LORA_DEVEUI                 , pathwrapper =  "properties.lora_deveui"              , allowedInBluetooth = false  ,allowedInSynovio = false,allowedInQuuppa = false,allowedInLora = true  , format = WrapDataFormat.byte_array_to_hexa           , property = EnuTelvovoProperties.properties_lora_deveui });
        m_internalTable.Add( new TelvovoIdentifier() { id1 = ID1s.TAG_LORA_APPEUI                 , pathwrapper =  "properties.lora_appeui"              , allowedInBluetooth = false  ,allowedInSynovio = false,allowedInQuuppa = false,allowedInLora = true  , format = WrapDataFormat.byte_array_to_hexa           , property = EnuTelvovoProperties.properties_lora_appeui });
        m_internalTable.Add( new TelvovoIdentifier() { id1 = ID1s.TAG_LORA_APPKEY                 , pathwrapper =  "properties.lora_appkey"              , allowedInBluetooth = false  ,allowedInSynovio = false,allowedInQuuppa = false,allowedInLora = true  , format = WrapDataFormat.byte_array_to_hexa           , property = EnuTelvovoProperties.properties_lora_appkey });
        // The ibeacon and eddystone entries that follow are for Bluetooth only and all use
        // byte_array_to_hexa as their format.
        m_internalTable.Add( new TelvovoIdentifier() { id1 = ID1s.TAG_IBEACON_UUID                , pathwrapper =  "properties.ibeacon_uuid"             , allowedInBluetooth = true   ,allowedInSynovio = false,allowedInQuuppa = false,allowedInLora = false , format = WrapDataFormat.byte_array_to_hexa           , property = EnuTelvovoProperties.properties_ibeacon_uuid });
        m_internalTable.Add( new TelvovoIdentifier() { id1 = ID1s.TAG_IBEACON_MAJOR               , pathwrapper =  "properties.ibeacon_major"            , allowedInBluetooth = true   ,allowedInSynovio = false,allowedInQuuppa = false,allowedInLora = false , format = WrapDataFormat.byte_array_to_hexa           , property = EnuTelvovoProperties.properties_ibeacon_major });
        m_internalTable.Add( new TelvovoIdentifier() { id1 = ID1s.TAG_IBEACON_MINOR               , pathwrapper =  "properties.ibeacon_minor"            , allowedInBluetooth = true   ,allowedInSynovio = false,allowedInQuuppa = false,allowedInLora = false , format = WrapDataFormat.byte_array_to_hexa           , property = EnuTelvovoProperties.properties_ibeacon_minor });
        m_internalTable.Add( new TelvovoIdentifier() { id1 = ID1s.TAG_EDDYSTONE_NID              , pathwrapper =  "properties.eddystone_nid"            , allowedInBluetooth = true   ,allowedInSynovio = false,allowedInQuuppa = false,allowedInLora = false , format = WrapDataFormat.byte_array_to_hexa           , property = EnuTelvovoProperties.properties_eddystone_nid });
        m_internalTable.Add( new TelvovoIdentifier() { id1 = ID1s.TAG_EDDYSTONE_BID              , pathwrapper =  "properties.eddystone_bid"            , allowedInBluetooth = true   ,allowedInSynovio = false,allowedInQuuppa = false,allowedInLora = false , format = WrapDataFormat.byte_array_to_hexa           , property = EnuTelvovoProperties.properties_eddystone_bid });
        // This entry and the next one are allowed on every network. Here integer_signed_8 on the
        // following line stands out among unsigned neighbours.
        m_internalTable.Add( new TelvovoIdentifier() { id1 = ID1s.TAG_ENABLE_TAG                 , pathwrapper =  "properties.enable"                   , allowedInBluetooth = true   ,allowedInSynovio = true ,allowedInQuuppa = true ,allowedInLora = true  , format = WrapDataFormat.unsigned_integer_8          , property = EnuTelvovoProperties.properties_enable });
        m_internalTable.Add( new TelvovoIdentifier() { id1 = ID1s.TAG_MAIN_TX_POWER              , pathwrapper =  "properties.main_tx_power"            , allowedInBluetooth = true   ,allowedInSynovio = true ,allowedInQuuppa = true ,allowedInLora = true  , format = WrapDataFormat.integer_signed_8            , property = EnuTelvovoProperties.properties_main_tx_power });
        // Three LoRa-only entries in a row, each with an unsigned_integer_8 format.
        m_internalTable.Add( new TelvovoIdentifier() { id1 = ID1s.TAG_LORACLASS                  , pathwrapper =  "properties.lora_class"               , allowedInBluetooth = false  ,allowedInSynovio = false,allowedInQuuppa = false,allowedInLora = true  , format = WrapDataFormat.unsigned_integer_8          , property = EnuTelvovoProperties.properties_lora_class });
        m_internalTable.Add( new TelvovoIdentifier() { id1 = ID1s.TAG_LORA_DR_MODE               , pathwrapper =  "properties.lora_dr_mode"             , allowedInBluetooth = false  ,allowedInSynovio = false,allowedInQuuppa = false,allowedInLora = true  , format = WrapDataFormat.unsigned_integer_8          , property = EnuTelvovoProperties.properties_lora_dr_mode });
        m_internalTable.Add( new TelvovoIdentifier() { id1 = ID1s.TAG_LORA_TX_ACQ               , pathwrapper =  "properties.lora_tx_ack"              , allowedInBluetooth = false  ,allowedInSynovio = false,allowedInQuuppa = false,allowedInLora = true  , format = WrapDataFormat.unsigned_integer_8          , property = EnuTelvovoProperties.properties_lora_tx_ack });
        // Synovio-only and Quuppa-only entries sit next to each other. Only the flags, not the
        // path root, say where a parameter applies.
        m_internalTable.Add( new TelvovoIdentifier() { id1 = ID1s.TAG_WP_ROLE                    , pathwrapper =  "properties.tag_wp_role"              , allowedInBluetooth = false  ,allowedInSynovio = true ,allowedInQuuppa = false,allowedInLora = false , format = WrapDataFormat.unsigned_integer_8          , property = EnuTelvovoProperties.properties_tag_wp_role });
        m_internalTable.Add( new TelvovoIdentifier() { id1 = ID1s.TAG_QP_STORAGE_LONGSLEEP       , pathwrapper =  "properties.qp_storage_longsleep"     , allowedInBluetooth = false  ,allowedInSynovio = false,allowedInQuuppa = true ,allowedInLora = false , format = WrapDataFormat.unsigned_integer_8          , property = EnuTelvovoProperties.properties_qp_storage_longsleep });
        // The two emit periods are allowed on every network and use the 32-bit unsigned format, as
        // do the other _ms and period entries nearby.
        m_internalTable.Add( new TelvovoIdentifier() { id1 = ID1s.TAG_TX_EMIT_PERIOD_1           , pathwrapper =  "properties.tx_emit_period_1_ms"      , allowedInBluetooth = true   ,allowedInSynovio = true ,allowedInQuuppa = true ,allowedInLora = true  , format = WrapDataFormat.unsigned_integer_32         , property = EnuTelvovoProperties.properties_tx_emit_period_1_ms });
        m_internalTable.Add( new TelvovoIdentifier() { id1 = ID1s.TAG_TX_EMIT_PERIOD_2           , pathwrapper =  "properties.tx_emit_period_2_ms"      , allowedInBluetooth = true   ,allowedInSynovio = true ,allowedInQuuppa = true ,allowedInLora = true  , format = WrapDataFormat.unsigned_integer_32         , property = EnuTelvovoProperties.properties_tx_emit_period_2_ms });
        m_internalTable.Add( new TelvovoIdentifier() { id1 = ID1s.TAG_BLE_FRAME_TYPE             , pathwrapper =  "properties.ble_frame_type"           , allowedInBluetooth = true   ,allowedInSynovio = true ,allowedInQuuppa = true ,allowedInLora = true  , format = WrapDataFormat.unsigned_integer_8          , property = EnuTelvovoProperties.properties_ble_frame_type });
        m_internalTable.Add( new TelvovoIdentifier() { id1 = ID1s.TAG_BLE_TX_CHANNELS            , pathwrapper =  "properties.ble_tx_channels"          , allowedInBluetooth = true   ,allowedInSynovio = false,allowedInQuuppa = false,allowedInLora = false , format = WrapDataFormat.unsigned_integer_8          , property = EnuTelvovoProperties.properties_ble_tx_channels });
        // The emulated BLE entries are for Synovio only, even though their names mention BLE.
        // Availability comes from the flags alone.
        m_internalTable.Add( new TelvovoIdentifier() { id1 = ID1s.TAG_EMUL_BLE_FRAME_TYPE        , pathwrapper =  "properties.emul_ble_frame_type"      , allowedInBluetooth = false  ,allowedInSynovio = true ,allowedInQuuppa = false,allowedInLora = false , format = WrapDataFormat.unsigned_integer_8          , property = EnuTelvovoProperties.properties_emul_ble_frame_type });
        m_internalTable.Add( new TelvovoIdentifier() { id1 = ID1s.TAG_EMULATED_BLE_ENABLE        , pathwrapper =  "properties.emulated_ble_enable"      , allowedInBluetooth = false  ,allowedInSynovio = true ,allowedInQuuppa = false,allowedInLora = false , format = WrapDataFormat.unsigned_integer_8          , property = EnuTelvovoProperties.properties_emulated_ble_enable });
        m_internalTable.Add( new TelvovoIdentifier() { id1 = ID1s.TAG_EMULATED_BLE_PERIOD        , pathwrapper =  "properties.emulated_ble_period"      , allowedInBluetooth = false  ,allowedInSynovio = true ,allowedInQuuppa = false,allowedInLora = false , format = WrapDataFormat.unsigned_integer_32         , property = EnuTelvovoProperties.properties_emulated_ble_period });
        m_internalTable.Add( new TelvovoIdentifier() { id1 = ID1s.TAG_WP_BATT_VOLTAGE_PERIOD     , pathwrapper =  "properties.wp_battvoltage_period"    , allowedInBluetooth = false  ,allowedInSynovio = true ,allowedInQuuppa = false,allowedInLora = false , format = WrapDataFormat.unsigned_integer_32         , property = EnuTelvovoProperties.properties_wp_battvoltage_period });
        // From here to the sensor format entry, the properties group is almost all Bluetooth-only.
        m_internalTable.Add( new TelvovoIdentifier() { id1 = ID1s.TAG_BATT_VOLTAGE_IN_SCANRESP   , pathwrapper =  "properties.battvoltage_in_sr"        , allowedInBluetooth = true   ,allowedInSynovio = false,allowedInQuuppa = false,allowedInLora = false , format = WrapDataFormat.unsigned_integer_8          , property = EnuTelvovoProperties.properties_battvoltage_in_sr });
        m_internalTable.Add( new TelvovoIdentifier() { id1 = ID1s.TAG_MANUFACTURER_DATA_ENABLE    , pathwrapper =  "properties.manufacturer_data_enable" , allowedInBluetooth = true   ,allowedInSynovio = false,allowedInQuuppa = false,allowedInLora = false , format = WrapDataFormat.unsigned_integer_8          , property = EnuTelvovoProperties.properties_manufacturer_data_enable });
        m_internalTable.Add( new TelvovoIdentifier() { id1 = ID1s.TAG_DATA_TRANSMIT_MODE         , pathwrapper =  "properties.data_transmit_mode"       , allowedInBluetooth = true   ,allowedInSynovio = false,allowedInQuuppa = false,allowedInLora = false , format = WrapDataFormat.unsigned_integer_8          , property = EnuTelvovoProperties.properties_data_transmit_mode });
        m_internalTable.Add( new TelvovoIdentifier() { id1 = ID1s.TAG_EVENT_TX                   , pathwrapper =  "properties.event_tx_ms"              , allowedInBluetooth = true   ,allowedInSynovio = false,allowedInQuuppa = false,allowedInLora = false , format = WrapDataFormat.unsigned_integer_32         , property = EnuTelvovoProperties.properties_event_tx_ms });
        m_internalTable.Add( new TelvovoIdentifier() { id1 = ID1s.TAG_SENSOR_EDGE_DETECT_01      , pathwrapper =  "properties.sensor_edge_detect_01"    , allowedInBluetooth = true   ,allowedInSynovio = false,allowedInQuuppa = false,allowedInLora = false , format = WrapDataFormat.unsigned_integer_8          , property = EnuTelvovoProperties.properties_sensor_edge_detect_01 });
        m_internalTable.Add( new TelvovoIdentifier() { id1 = ID1s.TAG_SENSOR_EDGE_DETECT_02      , pathwrapper =  "properties.sensor_edge_detect_02"    , allowedInBluetooth = true   ,allowedInSynovio = false,allowedInQuuppa = false,allowedInLora = false , format = WrapDataFormat.unsigned_integer_8          , property = EnuTelvovoProperties.properties_sensor_edge_detect_02 });
        m_internalTable.Add( new TelvovoIdentifier() { id1 = ID1s.TAG_DT_SENSOR_INFO_DETECT      , pathwrapper =  "properties.dt_sensor_info_detect"    , allowedInBluetooth = true   ,allowedInSynovio = false,allowedInQuuppa = false,allowedInLora = false , format = WrapDataFormat.unsigned_integer_8          , property = EnuTelvovoProperties.properties_dt_sensor_info_detect });
        m_internalTable.Add( new TelvovoIdentifier() { id1 = ID1s.TAG_NULL_PAYLOAD_FRAME_NUMBER , pathwrapper =  "properties.null_payload_frames"      , allowedInBluetooth = true   ,allowedInSynovio = false,allowedInQuuppa = false,allowedInLora = false , format = WrapDataFormat.unsigned_integer_8          , property = EnuTelvovoProperties.properties_null_payload_frames });
        m_internalTable.Add( new TelvovoIdentifier() { id1 = ID1s.TAG_DTM_TIMER_COUNTER_ENABLE   , pathwrapper =  "properties.dtm_counter_timer_enable"  , allowedInBluetooth = true   ,allowedInSynovio = false,allowedInQuuppa = false,allowedInLora = false , format = WrapDataFormat.unsigned_integer_8          , property = EnuTelvovoProperties.properties_dtm_counter_timer_enable });
        // This line breaks the column alignment, but its named initializers make it equivalent in
        // form to its neighbours.
        m_internalTable.Add( new TelvovoIdentifier() { id1 = ID1s.TAG_DTM_TIMER_DATALOG_MIN_PERIOD, pathwrapper = "properties.dtm_timer_datalog_minimum_period", allowedInBluetooth = true, allowedInSynovio = false, allowedInQuuppa = false, allowedInLora = false, format = WrapDataFormat.unsigned_integer_16, property = EnuTelvovoProperties.properties_dtm_timer_datalog_minimum_period });
        // The sensor format entry returns to all four flags true.
        m_internalTable.Add( new TelvovoIdentifier() { id1 = ID1s.TAG_SENSOR_FORMAT               , pathwrapper =  "properties.sensor_format"            , allowedInBluetooth = true   ,allowedInSynovio = true ,allowedInQuuppa = true ,allowedInLora = true  , format = WrapDataFormat.unsigned_integer_8          , property = EnuTelvovoProperties.properties_sensor_format });
        m_internalTable.Add( new TelvovoIdentifier() { id1 = ID1s.TAG_NUM_USED_SENSOR            , pathwrapper =  "properties.number_used_sensor"       , allowedInBluetooth = false  ,allowedInSynovio = false,allowedInQuuppa = false,allowedInLora = true  , format = WrapDataFormat.unsigned_integer_8          , property = EnuTelvovoProperties.properties_number_used_sensor });
        // This LoRa-only entry uses integer_array as its format, unlike the fixed-width integer
        // formats around it.
        m_internalTable.Add( new TelvovoIdentifier() { id1 = ID1s.TAG_SIMULTANEOUS_SENSOR_CFG    , pathwrapper =  "properties.simultaneous_sensor_config"  , allowedInBluetooth = false  , allowedInSynovio = false, allowedInQuuppa = false,allowedInLora = true  , format = WrapDataFormat.integer_array                , property = EnuTelvovoProperties.properties_simultaneous_sensor_config });
        m_internalTable.Add( new TelvovoIdentifier() { id1 = ID1s.TAG_SENSOR_MEASUREMENT_PERIOD_MS, pathwrapper =  "properties.sensor_measurement_period"  , allowedInBluetooth = true   ,allowedInSynovio = true ,allowedInQuuppa = true ,allowedInLora = true  , format = WrapDataFormat.unsigned_integer_32         , property = EnuTelvovoProperties.properties_sensor_measurement_period });
        // Both threshold entries use the signed 16-bit format and are allowed on every network.
        m_internalTable.Add( new TelvovoIdentifier() { id1 = ID1s.TAG_SENSOR_THRESHOLD_01        , pathwrapper =  "properties.sensor_threshold_01"      , allowedInBluetooth = true   ,allowedInSynovio = true ,allowedInQuuppa = true ,allowedInLora = true  , format = WrapDataFormat.integer_signed_16           , property = EnuTelvovoProperties.properties_sensor_threshold_01 });
        m_internalTable.Add( new TelvovoIdentifier() { id1 = ID1s.TAG_SENSOR_THRESHOLD_02        , pathwrapper =  "properties.sensor_threshold_02"      , allowedInBluetooth = true   ,allowedInSynovio = true ,allowedInQuuppa = true ,allowedInLora = true  , format = WrapDataFormat.integer_signed_16           , property = EnuTelvovoProperties.properties_sensor_threshold_02 });
        m_internalTable.Add( new TelvovoIdentifier() { id1 = ID1s.TAG_SENSOR_DATALOG_ENABLE      , pathwrapper =  "properties.sensor_datalog_enable"    , allowedInBluetooth = true   ,allowedInSynovio = false,allowedInQuuppa = false,allowedInLora = false , format = WrapDataFormat.unsigned_integer_8          , property = EnuTelvovoProperties.properties_sensor_datalog_enable });
        m_internalTable.Add( new TelvovoIdentifier() { id1 = ID1s.TAG_SENSOR_DATALOG_PERIOD_MS   , pathwrapper =  "properties.sensor_datalog_period"      , allowedInBluetooth = true   ,allowedInSynovio = false,allowedInQuuppa = false,allowedInLora = false , format = WrapDataFormat.unsigned_integer_32         , property = EnuTelvovoProperties.properties_sensor_datalog_period });
        // A LoRa-only entry in the middle of a run of Bluetooth-only sensor entries.
        m_internalTable.Add( new TelvovoIdentifier() { id1 = ID1s.TAG_SENSOR_GPS_REQUEST_ONLY    , pathwrapper =  "properties.sensor_gps_request_only"  , allowedInBluetooth = false  , allowedInSynovio = false, allowedInQuuppa = false,allowedInLora = true  , format = WrapDataFormat.unsigned_integer_8          , property = EnuTelvovoProperties.properties_sensor_gps_request_only });
        m_internalTable.Add( new TelvovoIdentifier() { id1 = ID1s.TAG_SENSOR_DATALOG_PERIOD_2_MS , pathwrapper =  "properties.sensor_datalog_period_2_ms"  , allowedInBluetooth = true   ,allowedInSynovio = false,allowedInQuuppa = false,allowedInLora = false , format = WrapDataFormat.unsigned_integer_32         , property = EnuTelvovoProperties.properties_sensor_datalog_period_2_ms });
        m_internalTable.Add( new TelvovoIdentifier() { id1 = ID1s.TAG_SENSOR_MEASUREMENT_PERIOD_2_MS, pathwrapper =  "properties.sensor_measurement_period_2_ms", allowedInBluetooth = true   ,allowedInSynovio = false,allowedInQuuppa = false,allowedInLora = false , format = WrapDataFormat.unsigned_integer_32         , property = EnuTelvovoProperties.properties_sensor_measurement_period_2_ms });
        // The binary sensor hold and minimum signal settings each come as an enable flag entry
        // followed by a duration entry. All four are Bluetooth only.
        m_internalTable.Add( new TelvovoIdentifier() { id1 = ID1s.TAG_BINARYSENSOR_HOLD_ENABLE  , pathwrapper =  "properties.binary_sensor_hold_enable"   , allowedInBluetooth = true   ,allowedInSynovio = false,allowedInQuuppa = false,allowedInLora = false , format = WrapDataFormat.unsigned_integer_8          , property = EnuTelvovoProperties.properties_binary_sensor_hold_enable });
        m_internalTable.Add( new TelvovoIdentifier() { id1 = ID1s.TAG_BINARYSENSOR_HOLD_DURATION_MS, pathwrapper =  "properties.binary_sensor_hold_duration_ms", allowedInBluetooth = true   , allowedInSynovio = false, allowedInQuuppa = false,allowedInLora = false , format = WrapDataFormat.unsigned_integer_32         , property = EnuTelvovoProperties.properties_binary_sensor_hold_duration_ms });
        m_internalTable.Add( new TelvovoIdentifier() { id1 = ID1s.TAG_BINARYSENSOR_MINIMAL_SIGNAL_DURATION_ENABLE, pathwrapper =  "properties.binary_sensor_min_signal_enable", allowedInBluetooth = true   ,allowedInSynovio = false,allowedInQuuppa = false,allowedInLora = false , format = WrapDataFormat.unsigned_integer_8     , property = EnuTelvovoProperties.properties_binary_sensor_min_signal_enable});
        m_internalTable.Add( new TelvovoIdentifier() { id1 = ID1s.TAG_BINARYSENSOR_MINIMAL_SIGNAL_DURATION_MS    , pathwrapper =  "properties.binary_sensor_min_signal_duration_ms"  , allowedInBluetooth = true   ,allowedInSynovio = false,allowedInQuuppa = false,allowedInLora = false , format = WrapDataFormat.unsigned_integer_32         , property = EnuTelvovoProperties.properties_binary_sensor_min_signal_duration_ms });
        m_internalTable.Add( new TelvovoIdentifier() { id1 = ID1s.TAG_SENSOR_AVERAGE_DEPTH       , pathwrapper =  "properties.sensor_average_depth"     , allowedInBluetooth = true   ,allowedInSynovio = false,allowedInQuuppa = false,allowedInLora = false , format = WrapDataFormat.unsigned_integer_8          , property = EnuTelvovoProperties.properties_sensor_average_depth });
        // A Quuppa-only entry, followed by latency and level entries that are allowed on every
        // network.
        m_internalTable.Add( new TelvovoIdentifier() { id1 = ID1s.TAG_QP_ENABLE_ACC              , pathwrapper =  "properties.qp_enable_acc"            , allowedInBluetooth = false  ,allowedInSynovio = false,allowedInQuuppa = true ,allowedInLora = false , format = WrapDataFormat.unsigned_integer_8          , property = EnuTelvovoProperties.properties_qp_enable_acc });
        m_internalTable.Add( new TelvovoIdentifier() { id1 = ID1s.TAG_ACC_LATENCY                , pathwrapper =  "properties.acc_latency"              , allowedInBluetooth = true   ,allowedInSynovio = true ,allowedInQuuppa = true ,allowedInLora = true  , format = WrapDataFormat.unsigned_integer_8          , property = EnuTelvovoProperties.properties_acc_latency });
        m_internalTable.Add( new TelvovoIdentifier() { id1 = ID1s.TAG_MAG_LATENCY                , pathwrapper =  "properties.mag_latency"              , allowedInBluetooth = true   ,allowedInSynovio = true ,allowedInQuuppa = true ,allowedInLora = true  , format = WrapDataFormat.unsigned_integer_8          , property = EnuTelvovoProperties.properties_mag_latency });
        m_internalTable.Add( new TelvovoIdentifier() { id1 = ID1s.TAG_PIR_SENSITIVITY_LEVEL      , pathwrapper =  "properties.pir_sensivity_level"      , allowedInBluetooth = true   ,allowedInSynovio = true ,allowedInQuuppa = true ,allowedInLora = true  , format = WrapDataFormat.unsigned_integer_8          , property = EnuTelvovoProperties.properties_pir_sensivity_level });
        // The enum member name (properties_td_range_mod) and the last path segment (td_range_mode)
        // differ. Property-mode keys come only from the enum name, and the path is never used as a
        // key, so lookups are unaffected.
        m_internalTable.Add( new TelvovoIdentifier() { id1 = ID1s.TAG_TD_RANGE_MODE              , pathwrapper =  "properties.td_range_mode"            , allowedInBluetooth = true  , allowedInSynovio = true ,allowedInQuuppa = true ,allowedInLora = true  , format = WrapDataFormat.unsigned_integer_8          , property = EnuTelvovoProperties.properties_td_range_mod });
        m_internalTable.Add( new TelvovoIdentifier() { id1 = ID1s.TAG_DOT_RSSI_LEVEL             , pathwrapper =  "properties.dot_rssi_level"           , allowedInBluetooth = true  , allowedInSynovio = true ,allowedInQuuppa = true ,allowedInLora = true  , format = WrapDataFormat.unsigned_integer_8          , property = EnuTelvovoProperties.properties_dot_rssi_level });
        m_internalTable.Add( new TelvovoIdentifier() { id1 = ID1s.TAG_DOT_ACTIVATION_DELAY      , pathwrapper =  "properties.dot_activation_delay"     , allowedInBluetooth = true  , allowedInSynovio = true ,allowedInQuuppa = true ,allowedInLora = true  , format = WrapDataFormat.unsigned_integer_16         , property = EnuTelvovoProperties.properties_dot_activation_delay });
        m_internalTable.Add( new TelvovoIdentifier() { id1 = ID1s.TAG_DOT_DISABLE_DELAY         , pathwrapper =  "properties.dot_disable_delay"        , allowedInBluetooth = true   ,allowedInSynovio = true ,allowedInQuuppa = true ,allowedInLora = true  , format = WrapDataFormat.unsigned_integer_16         , property = EnuTelvovoProperties.properties_dot_disable_delay });
        m_internalTable.Add( new TelvovoIdentifier() { id1 = ID1s.TAG_DOT_RESET_TIME             , pathwrapper =  "properties.dot_reset_time"           , allowedInBluetooth = true   ,allowedInSynovio = true ,allowedInQuuppa = true ,allowedInLora = true  , format = WrapDataFormat.unsigned_integer_16         , property = EnuTelvovoProperties.properties_dot_reset_time });
        // Entries under the calibration root. These four are allowed on every network.
        m_internalTable.Add( new TelvovoIdentifier() { id1 = ID1s.TAG_CALIBRATION_T_ENABLE       , pathwrapper =  "calibration.calibration_enable"      , allowedInBluetooth = true   ,allowedInSynovio = true ,allowedInQuuppa = true ,allowedInLora = true  , format = WrapDataFormat.unsigned_integer_8          , property = EnuTelvovoProperties.calibration_calibration_enable });
        // The three polynomial entries share the calibration root but use three different format
        // values: integer_array_counter, integer_16_array and integer_8_array.
        m_internalTable.Add( new TelvovoIdentifier() { id1 = ID1s.TAG_CALIBRATION_T_POLY_NUM    , pathwrapper =  "calibration.number_poynomial_values" , allowedInBluetooth = true   ,allowedInSynovio = true ,allowedInQuuppa = true ,allowedInLora = true  , format = WrapDataFormat.integer_array_counter        , property = EnuTelvovoProperties.calibration_number_poynomial_values });
        m_internalTable.Add( new TelvovoIdentifier() { id1 = ID1s.TAG_CALIBRATION_T_POLY_COEF   , pathwrapper =  "calibration.poynomial_coefficient"    , allowedInBluetooth = true   ,allowedInSynovio = true ,allowedInQuuppa = true ,allowedInLora = true  , format = WrapDataFormat.integer_16_array             , property = EnuTelvovoProperties.calibration_poynomial_coefficient });
        m_internalTable.Add( new TelvovoIdentifier() { id1 = ID1s.TAG_CALIBRATION_T_POLY_EXPO   , pathwrapper =  "calibration.poynomial_exponents"       , allowedInBluetooth = true   ,allowedInSynovio = true ,allowedInQuuppa = true ,allowedInLora = true  , format = WrapDataFormat.integer_8_array              , property = EnuTelvovoProperties.calibration_poynomial_exponents });
        // Paths switch to the datalogger root, and these entries are Bluetooth only. The
        // date-style formats carry a numeric suffix that is part of their WrapDataFormat name.
        m_internalTable.Add( new TelvovoIdentifier() { id1 = ID1s.TAG_EN12830_CALIB_DATE         , pathwrapper =  "datalogger.datalog_calibration_t_date" , allowedInBluetooth = true  ,allowedInSynovio = false,allowedInQuuppa = false,allowedInLora = false , format = WrapDataFormat.byte_array_to_date_4         , property = EnuTelvovoProperties.datalogger_datalog_calibration_t_date });
        m_internalTable.Add( new TelvovoIdentifier() { id1 = ID1s.TAG_EN12830_REPORT_DATE        , pathwrapper =  "datalogger.datalog_value_report_date" , allowedInBluetooth = true   ,allowedInSynovio = false,allowedInQuuppa = false,allowedInLora = false , format = WrapDataFormat.byte_array_to_date_9     , property = EnuTelvovoProperties.datalogger_datalog_value_report_date });
        m_internalTable.Add( new TelvovoIdentifier() { id1 = ID1s.TAG_EN12830_REPORT_NUM_VALUES  , pathwrapper =  "datalogger.datalog_value_report_number_values" , allowedInBluetooth = true  ,allowedInSynovio = false,allowedInQuuppa = false,allowedInLora = false , format = WrapDataFormat.unsigned_integer_8        , property = EnuTelvovoProperties.datalogger_datalog_value_report_number_values });
        // The target and measured values entries use byte_array_to_hexa, while the count and
        // result entries around them use unsigned_integer_8.
        m_internalTable.Add( new TelvovoIdentifier() { id1 = ID1s.TAG_EN12830_REPORT_TARGET_VALUES  , pathwrapper =  "datalogger.datalog_value_report_target_values" , allowedInBluetooth = true  ,allowedInSynovio = false,allowedInQuuppa = false,allowedInLora = false , format = WrapDataFormat.byte_array_to_hexa , property = EnuTelvovoProperties.datalogger_datalog_value_report_target_values });
        m_internalTable.Add( new TelvovoIdentifier() { id1 = ID1s.TAG_EN12830_REPORT_MEAS_VALUES    , pathwrapper =  "datalogger.datalog_value_report_measured_values" , allowedInBluetooth = true  ,allowedInSynovio = false,allowedInQuuppa = false,allowedInLora = false , format = WrapDataFormat.byte_array_to_hexa , property = EnuTelvovoProperties.datalogger_datalog_value_report_measured_values });
        m_internalTable.Add( new TelvovoIdentifier() { id1 = ID1s.TAG_EN12830_REPORT_REPORT_RESULT  , pathwrapper =  "datalogger.datalog_value_report_result" , allowedInBluetooth = true  ,allowedInSynovio = false,allowedInQuuppa = false,allowedInLora = false , format = WrapDataFormat.unsigned_integer_8        , property = EnuTelvovoProperties.datalogger_datalog_value_report_result });
        // The enum member begins with calibration_ while the path root is datalogger. A lookup by
        // property still returns this descriptor with its datalogger path, because the two names
        // are never compared here.
        m_internalTable.Add( new TelvovoIdentifier() { id1 = ID1s.TAG_CALIBRATION_RH_ENABLE      , pathwrapper =  "datalogger.calibration_rh_enable"    , allowedInBluetooth = true   ,allowedInSynovio = false,allowedInQuuppa = false,allowedInLora = false , format = WrapDataFormat.unsigned_integer_8          , property = EnuTelvovoProperties.calibration_calibration_rh_enable });
        m_internalTable.Add( new TelvovoIdentifier() { id1 = ID1s.TAG_CALIBRATION_RH_COEF_POLY   , pathwrapper =  "datalogger.calibration_rh_coef_poly"   , allowedInBluetooth = true   ,allowedInSynovio = false,allowedInQuuppa = false,allowedInLora = false , format = WrapDataFormat.integer_16_array             , property = EnuTelvovoProperties.calibration_calibration_rh_coef_poly });
        m_internalTable.Add( new TelvovoIdentifier() { id1 = ID1s.TAG_CALIBRATION_RH_EXPO_POLY   , pathwrapper =  "datalogger.calibration_rh_expo_poly"   , allowedInBluetooth = true   ,allowedInSynovio = false,allowedInQuuppa = false,allowedInLora = false , format = WrapDataFormat.integer_8_array              , property = EnuTelvovoProperties.calibration_calibration_rh_expo_poly });
        // Entries under the production root begin here. They are interrupted by the single command
        // entry two lines below.
        m_internalTable.Add( new TelvovoIdentifier() { id1 = ID1s.TAG_FAST_CONNECT_AFTER_NFC_TIME     , pathwrapper =  "production.fast_connect_after_nfc_time", allowedInBluetooth = true   ,allowedInSynovio = false,allowedInQuuppa = false,allowedInLora = false , format = WrapDataFormat.unsigned_integer_8  , property = EnuTelvovoProperties.production_fast_connect_after_nfc_time });
        m_internalTable.Add( new TelvovoIdentifier() { id1 = ID1s.TAG_FAST_CONNECT_AFTER_NFC_ENABLE, pathwrapper =  "production.fast_connect_after_nfc_enable", allowedInBluetooth = true   ,allowedInSynovio = false,allowedInQuuppa = false,allowedInLora = false , format = WrapDataFormat.unsigned_integer_8 , property = EnuTelvovoProperties.production_fast_connect_after_nfc_enable });
        // The command root holds one entry, and it is Synovio only.
        m_internalTable.Add( new TelvovoIdentifier() { id1 = ID1s.TAG_COMMAND_ID                , pathwrapper =  "command.command_id"                  , allowedInBluetooth = false  ,allowedInSynovio = true ,allowedInQuuppa = false,allowedInLora = false , format = WrapDataFormat.unsigned_integer_32         , property = EnuTelvovoProperties.command_command_id  });
        // The production entries from here on are allowed on every network.
        m_internalTable.Add( new TelvovoIdentifier() { id1 = ID1s.TAG_PRODUCTION_SERIAL_NUMBER   , pathwrapper =  "production.production_serial_number"  , allowedInBluetooth = true   ,allowedInSynovio = true ,allowedInQuuppa = true ,allowedInLora = true  , format = WrapDataFormat.unsigned_integer_32         , property = EnuTelvovoProperties.production_serial_number  });
        m_internalTable.Add( new TelvovoIdentifier() { id1 = ID1s.TAG_PRODUCTION_COMMAND_NUMBER  , pathwrapper =  "production.production_command_number", allowedInBluetooth = true   ,allowedInSynovio = true ,allowedInQuuppa = true ,allowedInLora = true  , format = WrapDataFormat.unsigned_integer_32         , property = EnuTelvovoProperties.production_command_number  });
        // The production date uses byte_array_to_date_3, a different date format from the
        // datalogger entries above.
        m_internalTable.Add( new TelvovoIdentifier() { id1 = ID1s.TAG_PRODUCTION_MANUFECTURING_DATE, pathwrapper =  "production.production_manufacturing_date", allowedInBluetooth = true   ,allowedInSynovio = true ,allowedInQuuppa = true ,allowedInLora = true  , format = WrapDataFormat.byte_array_to_date_3   , property = EnuTelvovoProperties.production_manufacturing_date });
        m_internalTable.Add( new TelvovoIdentifier() { id1 = ID1s.TAG_PRODUCTION_LED_PRESENT     , pathwrapper =  "production.prodution_led_present"    , allowedInBluetooth = true   ,allowedInSynovio = true ,allowedInQuuppa = true ,allowedInLora = true  , format = WrapDataFormat.unsigned_integer_8          , property = EnuTelvovoProperties.production_led_present });
        m_internalTable.Add( new TelvovoIdentifier() { id1 = ID1s.TAG_PRODUCTION_BUZZER_PRESENT  , pathwrapper =  "production.production_buzzer_present", allowedInBluetooth = true   ,allowedInSynovio = true ,allowedInQuuppa = true ,allowedInLora = true  , format = WrapDataFormat.unsigned_integer_8          , property = EnuTelvovoProperties.production_buzzer_present });
        m_internalTable.Add( new TelvovoIdentifier() { id1 = ID1s.TAG_PRODUCTION_BOARD_SENSOR_DETECTION, pathwrapper =  "production.production_board_sensor", allowedInBluetooth = true  , allowedInSynovio = true  ,allowedInQuuppa = true  ,allowedInLora = true   , format = WrapDataFormat.unsigned_integer_32  , property = EnuTelvovoProperties.production_board_sensor_detect });
        m_internalTable.Add( new TelvovoIdentifier() { id1 = ID1s.TAG_PRODUCTION_DIAG_FLAGS     , pathwrapper =  "production.production_diadnostic_flag", allowedInBluetooth = true   ,allowedInSynovio = true ,allowedInQuuppa = true ,allowedInLora = true  , format = WrapDataFormat.unsigned_integer_16         , property = EnuTelvovoProperties.production_diagnostic_flag });
        m_internalTable.Add( new TelvovoIdentifier() { id1 = ID1s.TAG_PRODUCTION_PRODUCT_RANGE  , pathwrapper =  "production.production_product_range"  , allowedInBluetooth = true   ,allowedInSynovio = true ,allowedInQuuppa = true ,allowedInLora = true  , format = WrapDataFormat.integer_8_array             , property = EnuTelvovoProperties.production_product_range });
        m_internalTable.Add( new TelvovoIdentifier() { id1 = ID1s.TAG_PRODUCTION_DATALOGGER_BLOC_SIZE  , pathwrapper =  "production.production_datalogger_bloc_size", allowedInBluetooth = true   ,allowedInSynovio = true ,allowedInQuuppa = true ,allowedInLora = true  , format = WrapDataFormat.unsigned_integer_16         , property = EnuTelvovoProperties.production_datalogger_bloc_size });
        m_internalTable.Add( new TelvovoIdentifier() { id1 = ID1s.TAG_PRODUCTION_COLD_CHAIN_MODE           , pathwrapper =  "production.production_cold_chain_mode", allowedInBluetooth = true   ,allowedInSynovio = true ,allowedInQuuppa = true ,allowedInLora = true  , format = WrapDataFormat.unsigned_integer_8          , property = EnuTelvovoProperties.production_cold_chain_mode });
        m_internalTable.Add( new TelvovoIdentifier() { id1 = ID1s.TAG_PRODUCTION_MINI_DATALOGGER_SIZE      , pathwrapper =  "production.production_mini_datalogger_size", allowedInBluetooth = true   ,allowedInSynovio = true ,allowedInQuuppa = true ,allowedInLora = true  , format = WrapDataFormat.unsigned_integer_16         , property = EnuTelvovoProperties.production_mini_datalogger_size });
        // The scanner root starts here. Every scanner entry is Bluetooth only.
        m_internalTable.Add( new TelvovoIdentifier() { id1 = ID1s.TAG_SCANNER_ON_REQUEST              , pathwrapper =  "scanner.scanner_on_request"           , allowedInBluetooth = true   ,allowedInSynovio = false,allowedInQuuppa = false,allowedInLora = false , format = WrapDataFormat.unsigned_integer_8          , property = EnuTelvovoProperties.scanner_scanner_on_request });
        m_internalTable.Add( new TelvovoIdentifier() { id1 = ID1s.TAG_SCANNER_DURATION_MS             , pathwrapper =  "scanner.scanner_duration_ms"           , allowedInBluetooth= true   ,allowedInSynovio= false ,allowedInQuuppa= false,allowedInLora= false , format = WrapDataFormat.unsigned_integer_32         , property = EnuTelvovoProperties.scanner_scanner_duration_ms });
        m_internalTable.Add( new TelvovoIdentifier() { id1 = ID1s.TAG_SCANNER_FILTER_TYPE             , pathwrapper =  "scanner.scanner_filter_type"           , allowedInBluetooth= true   ,allowedInSynovio= false ,allowedInQuuppa= false,allowedInLora= false , format = WrapDataFormat.unsigned_integer_8          , property = EnuTelvovoProperties.scanner_scanner_filter_type });
        m_internalTable.Add( new TelvovoIdentifier() { id1 = ID1s.TAG_SCANNER_CIN_VALUE             , pathwrapper =  "scanner.scanner_cin_value"             , allowedInBluetooth= true   ,allowedInSynovio= false ,allowedInQuuppa= false,allowedInLora= false , format = WrapDataFormat.integer_8_array             , property = EnuTelvovoProperties.scanner_scanner_cin_value });
        m_internalTable.Add( new TelvovoIdentifier() { id1 = ID1s.TAG_SCANNER_NB_USED_MAC_ADDRESS    , pathwrapper =  "scanner.nb_used_mac_address"           , allowedInBluetooth= true   ,allowedInSynovio= false ,allowedInQuuppa= false,allowedInLora= false , format = WrapDataFormat.unsigned_integer_8          , property = EnuTelvovoProperties.scanner_nb_used_mac_address });
        // The nine scanner filter MAC entries differ only in their numeric suffix, and all share
        // the integer_8_array format. Each still needs its own unique id and enum member to
        // survive reloadTable.
        m_internalTable.Add( new TelvovoIdentifier() { id1 = ID1s.TAG_SCANNER_FILTER_MAC_01        , pathwrapper =  "scanner.scanner_filter_mac_01"         , allowedInBluetooth= true   ,allowedInSynovio= false ,allowedInQuuppa= false,allowedInLora= false , format = WrapDataFormat.integer_8_array             , property = EnuTelvovoProperties.scanner_scanner_filter_mac_01 });
        m_internalTable.Add( new TelvovoIdentifier() { id1 = ID1s.TAG_SCANNER_FILTER_MAC_02        , pathwrapper =  "scanner.scanner_filter_mac_02"         , allowedInBluetooth= true   ,allowedInSynovio= false ,allowedInQuuppa= false,allowedInLora= false , format = WrapDataFormat.integer_8_array             , property = EnuTelvovoProperties.scanner_scanner_filter_mac_02 });
        m_internalTable.Add( new TelvovoIdentifier() { id1 = ID1s.TAG_SCANNER_FILTER_MAC_03        , pathwrapper =  "scanner.scanner_filter_mac_03"         , allowedInBluetooth= true   ,allowedInSynovio= false ,allowedInQuuppa= false,allowedInLora= false , format = WrapDataFormat.integer_8_array             , property = EnuTelvovoProperties.scanner_scanner_filter_mac_03 });
        m_internalTable.Add( new TelvovoIdentifier() { id1 = ID1s.TAG_SCANNER_FILTER_MAC_04        , pathwrapper =  "scanner.scanner_filter_mac_04"         , allowedInBluetooth= true   ,allowedInSynovio= false ,allowedInQuuppa= false,allowedInLora= false , format = WrapDataFormat.integer_8_array             , property = EnuTelvovoProperties.scanner_scanner_filter_mac_04 });
        m_internalTable.Add( new TelvovoIdentifier() { id1 = ID1s.TAG_SCANNER_FILTER_MAC_05        , pathwrapper =  "scanner.scanner_filter_mac_05"         , allowedInBluetooth= true   ,allowedInSynovio= false ,allowedInQuuppa= false,allowedInLora= false , format = WrapDataFormat.integer_8_array             , property = EnuTelvovoProperties.scanner_scanner_filter_mac_05 });
        m_internalTable.Add( new TelvovoIdentifier() { id1 = ID1s.TAG_SCANNER_FILTER_MAC_06        , pathwrapper =  "scanner.scanner_filter_mac_06"         , allowedInBluetooth= true   ,allowedInSynovio= false ,allowedInQuuppa= false,allowedInLora= false , format = WrapDataFormat.integer_8_array             , property = EnuTelvovoProperties.scanner_scanner_filter_mac_06 });
        m_internalTable.Add( new TelvovoIdentifier() { id1 = ID1s.TAG_SCANNER_FILTER_MAC_07        , pathwrapper =  "scanner.scanner_filter_mac_07"         , allowedInBluetooth= true   ,allowedInSynovio= false ,allowedInQuuppa= false,allowedInLora= false , format = WrapDataFormat.integer_8_array             , property = EnuTelvovoProperties.scanner_scanner_filter_mac_07 });
        m_internalTable.Add( new TelvovoIdentifier() { id1 = ID1s.TAG_SCANNER_FILTER_MAC_08        , pathwrapper =  "scanner.scanner_filter_mac_08"         , allowedInBluetooth= true   ,allowedInSynovio= false ,allowedInQuuppa= false,allowedInLora= false , format = WrapDataFormat.integer_8_array             , property = EnuTelvovoProperties.scanner_scanner_filter_mac_08 });
        m_internalTable.Add( new TelvovoIdentifier() { id1 = ID1s.TAG_SCANNER_FILTER_MAC_09        , pathwrapper =  "scanner.scanner_filter_mac_09"         , allowedInBluetooth= true   ,allowedInSynovio= false ,allowedInQuuppa= false,allowedInLora= false , format = WrapDataFormat.integer_8_array             , property = EnuTelvovoProperties.scanner_scanner_filter_mac_09 });
        m_internalTable.Add( new TelvovoIdentifier() { id1 = ID1s.TAG_SCANNER_PERIOD_MS             , pathwrapper =  "scanner.scanner_period_ms"             , allowedInBluetooth= true   ,allowedInSynovio= false ,allowedInQuuppa= false,allowedInLora= false , format = WrapDataFormat.unsigned_integer_32         , property = EnuTelvovoProperties.scanner_scanner_period_ms });
        m_internalTable.Add( new TelvovoIdentifier() { id1 = ID1s.TAG_SCANNER_SECOND_FILTER         , pathwrapper =  "scanner.scanner_second_filter"         , allowedInBluetooth= true   ,allowedInSynovio= false ,allowedInQuuppa= false,allowedInLora= false , format = WrapDataFormat.integer_8_array             , property = EnuTelvovoProperties.scanner_scanner_second_filter });
        m_internalTable.Add( new TelvovoIdentifier() { id1 = ID1s.TAG_SCANNER_DURATION_MS_2         , pathwrapper =  "scanner.scanner_duration_ms_2"         , allowedInBluetooth= true   ,allowedInSynovio= false ,allowedInQuuppa= false,allowedInLora= false , format = WrapDataFormat.unsigned_integer_32         , property = EnuTelvovoProperties.scanner_scanner_duration_ms_2 });
        m_internalTable.Add( new TelvovoIdentifier() { id1 = ID1s.TAG_SCANNER_PERIOD_MS_2           , pathwrapper =  "scanner.scanner_period_ms_2"           , allowedInBluetooth= true   ,allowedInSynovio= false ,allowedInQuuppa= false,allowedInLora= false , format = WrapDataFormat.unsigned_integer_32         , property = EnuTelvovoProperties.scanner_scanner_period_ms_2 });
        m_internalTable.Add( new TelvovoIdentifier() { id1 = ID1s.TAG_SCAN_HOLD_DURATION_AFTER_EVENT  , pathwrapper =  "scanner.scan_hold_duration_after_event"  , allowedInBluetooth= true   ,allowedInSynovio= false ,allowedInQuuppa= false,allowedInLora= false , format = WrapDataFormat.unsigned_integer_32         , property = EnuTelvovoProperties.scanner_scan_hold_duration_after_event });
        // These led_alarm and at_ entries go back to the properties root after the scanner group.
        // List position has no effect on lookups, which go through dictionary keys.
        m_internalTable.Add( new TelvovoIdentifier() { id1 = ID1s.TAG_LED_ALARM_TIMEOUT         , pathwrapper =  "properties.led_alarm_timeout"         , allowedInBluetooth= true   ,allowedInSynovio= false ,allowedInQuuppa= false,allowedInLora= false , format = WrapDataFormat.unsigned_integer_32         , property = EnuTelvovoProperties.properties_led_alarm_timeout });
        m_internalTable.Add( new TelvovoIdentifier() { id1 = ID1s.TAG_LED_ALARM_BLINK_PERIOD    , pathwrapper =  "properties.led_alarm_blink_period"    , allowedInBluetooth= true   ,allowedInSynovio= false ,allowedInQuuppa= false,allowedInLora= false , format = WrapDataFormat.unsigned_integer_32         , property = EnuTelvovoProperties.properties_led_alarm_blink_period });
        m_internalTable.Add( new TelvovoIdentifier() { id1 = ID1s.TAG_LED_ALARM_TOTAL_TIME      , pathwrapper =  "properties.led_alarm_total_time"      , allowedInBluetooth= true   ,allowedInSynovio= false ,allowedInQuuppa= false,allowedInLora= false , format = WrapDataFormat.unsigned_integer_32         , property = EnuTelvovoProperties.properties_led_alarm_total_time });
        m_internalTable.Add( new TelvovoIdentifier() { id1 = ID1s.TAG_AT_BUILDING                 , pathwrapper =  "properties.at_building"                , allowedInBluetooth= true   ,allowedInSynovio= false ,allowedInQuuppa= false,allowedInLora= false , format = WrapDataFormat.unsigned_integer_8          , property = EnuTelvovoProperties.properties_at_building });
        m_internalTable.Add( new TelvovoIdentifier() { id1 = ID1s.TAG_AT_FLOOR                    , pathwrapper =  "properties.at_floor"                   , allowedInBluetooth= true   ,allowedInSynovio= false ,allowedInQuuppa= false,allowedInLora= false , format = WrapDataFormat.unsigned_integer_8          , property = EnuTelvovoProperties.properties_at_floor });
        m_internalTable.Add( new TelvovoIdentifier() { id1 = ID1s.TAG_AT_BEACON_TYPE              , pathwrapper =  "properties.at_beacon_type"             , allowedInBluetooth= true   ,allowedInSynovio= false ,allowedInQuuppa= false,allowedInLora= false , format = WrapDataFormat.unsigned_integer_8          , property = EnuTelvovoProperties.properties_at_beacon_type });
        // Entries under the security root. Each of them is allowed on every network.
        m_internalTable.Add( new TelvovoIdentifier() { id1 = ID1s.TAG_NFC_FIRM_PASSWORD           , pathwrapper =  "security.nfc_firmware_password"        , allowedInBluetooth= true   ,allowedInSynovio= true  ,allowedInQuuppa= true ,allowedInLora= true  , format = WrapDataFormat.unsigned_integer_32         , property = EnuTelvovoProperties.security_nfc_firmware_password });
        // Most security entries use byte_array_to_hexa. The exceptions are the NFC firmware value,
        // which is 32-bit unsigned, and the security mode, which is 8-bit unsigned.
        m_internalTable.Add(new TelvovoIdentifier() { id1 = ID1s.TAG_SECURITY_PASSWORD_BLE_LV2    , pathwrapper = "security.security_password_ble_lv2"     , allowedInBluetooth = true  , allowedInSynovio = true ,allowedInQuuppa = true ,allowedInLora = true           , format = WrapDataFormat.byte_array_to_hexa  , property = EnuTelvovoProperties.security_security_password_ble_lv2});
        m_internalTable.Add(new TelvovoIdentifier() { id1 = ID1s.TAG_SECURITY_AES_ECB_128         , pathwrapper = "security.aes_ecb_128_key"               , allowedInBluetooth = true  , allowedInSynovio = true  ,allowedInQuuppa = true ,allowedInLora = true          , format = WrapDataFormat.byte_array_to_hexa  , property = EnuTelvovoProperties.security_aes_ecb_128_key});
        m_internalTable.Add(new TelvovoIdentifier() { id1 = ID1s.TAG_SECURITY_PASSWORD_BLE_LV1    , pathwrapper = "security.security_password_ble_lv1"     , allowedInBluetooth = true  , allowedInSynovio = true  ,allowedInQuuppa = true ,allowedInLora = true          , format = WrapDataFormat.byte_array_to_hexa  , property = EnuTelvovoProperties.security_security_password_ble_lv1});
        m_internalTable.Add(new TelvovoIdentifier() { id1 = ID1s.TAG_SECURITY_PASSWORD_BLE_LV3    , pathwrapper = "security.security_password_ble_lv3"     , allowedInBluetooth = true  , allowedInSynovio = true ,allowedInQuuppa = true ,allowedInLora = true           , format = WrapDataFormat.byte_array_to_hexa  , property = EnuTelvovoProperties.security_security_password_ble_lv3});
        m_internalTable.Add(new TelvovoIdentifier() { id1 = ID1s.TAG_SECURITY_AES_ECB_128_2       , pathwrapper = "security.aes_ecb_128_key_2"             , allowedInBluetooth = true  , allowedInSynovio = true ,allowedInQuuppa = true ,allowedInLora = true          , format = WrapDataFormat.byte_array_to_hexa  , property = EnuTelvovoProperties.security_aes_ecb_128_key_2});
        m_internalTable.Add(new TelvovoIdentifier() { id1 = ID1s.TAG_SECURITY_SECURITY_MODE       , pathwrapper = "security.security_mode"                 , allowedInBluetooth = true  , allowedInSynovio = true  ,allowedInQuuppa = true ,allowedInLora = true          , format = WrapDataFormat.unsigned_integer_8  , property = EnuTelvovoProperties.security_security_mode});
        m_internalTable.Add(new TelvovoIdentifier() { id1 = ID1s.TAG_SUPER_USER_AUTHENTICATE      , pathwrapper = "security.super_user_authenticate"       , allowedInBluetooth = true  , allowedInSynovio = true  ,allowedInQuuppa = true ,allowedInLora = true          , format = WrapDataFormat.byte_array_to_hexa  , property = EnuTelvovoProperties.security_super_user_authenticate});
        m_internalTable.Add(new TelvovoIdentifier() { id1 = ID1s.TAG_PASSWORD_AUTHENTICATION      , pathwrapper = "security.password_authenticate_ro"      , allowedInBluetooth = true  , allowedInSynovio = true  ,allowedInQuuppa = true ,allowedInLora = true          , format = WrapDataFormat.byte_array_to_hexa  , property = EnuTelvovoProperties.security_password_authenticate_ro});
        // Last entry, another top-level path with no parent object. A new descriptor needs an id1
        // and a property not used by any other entry, or the next reloadTable fails on Add and
        // returns false.
        m_internalTable.Add(new TelvovoIdentifier() { id1 = ID1s.TAG_CUSTOM_FRAME                 , pathwrapper = "custom_frame"                           , allowedInBluetooth = true  , allowedInSynovio = true  ,allowedInQuuppa = true ,allowedInLora = true          , format = WrapDataFormat.byte_array_to_hexa  , property = EnuTelvovoProperties.custom_frame}); 
    }
    
    /// <summary>
    /// Switch to input table and re initialize it
    /// </summary>
    /// <param name="type">Output table type</param>
    public bool reloadTable( EnuTableType type)
    {
        // Any exception raised while filling becomes a false return instead of propagating. An
        // example is the ArgumentException that Add throws for a repeated key.
        try
        {
            // Clearing first means every mode starts from an empty dictionary, so no key from the
            // previous scheme survives a switch.
            Clear();
            // The mode is recorded before the fill is attempted. It is not restored if the fill
            // throws, so later getIdentifier calls in the same mode will not retry the reload.
            m_tableType = type;

            // Id mode: one key per master-list entry, built from the descriptor's id.
            if (type.Equals(EnuTableType.TelvovoIds))
            {
                foreach (var identifier in m_internalTable)
                {
                    // The key is the ToString text of id1. getIdentifier(int) must produce the
                    // same text from its argument to find the entry.
                    Add(identifier.id1.ToString(), identifier);
                }
                // Returns true only once every entry has been added without a duplicate key.
                return true;
            }

            // Property mode: same source list, different key for each entry.
            if (type.Equals(EnuTableType.PropertyEnum))
            {
                foreach (var identifier in m_internalTable)
                {
                    // Enum ToString gives the member name, which is the same text
                    // getIdentifier(EnuTelvovoProperties) builds from its argument.
                    Add(identifier.property.ToString(), identifier);
                }
                return true;
            }

            // Reached for None and JsonKeys. The dictionary stays empty, yet m_tableType already
            // holds the requested value.
            return false;
        }
        catch(Exception)
        {
            // After a failure the dictionary holds only the keys added before the failing Add, and
            // the mode is not rolled back.
            return false;
        }
    }

    /// <summary>
    /// Get a Telvovo identifier from its id
    /// </summary>
    public TelvovoIdentifier? getIdentifier(int id)
    {
        // Reloads only when the mode differs. The boolean result of reloadTable is not checked, so
        // a failed reload shows up as a key miss below and a null return.
        if (!m_tableType.Equals(EnuTableType.TelvovoIds))
        {
            // Coming from property mode, this rebuilds the whole dictionary from m_internalTable.
            // Alternating calls between the two overloads pays that rebuild on every call, and a
            // lookup changes the keys other code sees.
            reloadTable(EnuTableType.TelvovoIds);
        }
        // Keys in id mode come from id1.ToString(), so an id of 7 is looked up as the text "7".
        string key = id.ToString();
        // ContainsKey guards the indexer below, which would throw KeyNotFoundException for a
        // missing key.
        if (this.ContainsKey(key))
        {
            return this[key];
        }

        // An unknown id, or an empty dictionary after a failed reload, gives null rather than an
        // exception. Callers must handle null.
        return null;
    }
    
    /// <summary>
    /// Get Telvovo identifier from its property
    /// </summary>
    public TelvovoIdentifier? getIdentifier(EnuTelvovoProperties p)
    {
        // Mirror of the id overload. It switches to property mode when needed and leaves the
        // dictionary in that mode afterwards.
        if (!m_tableType.Equals(EnuTableType.PropertyEnum))
        {
            // Rebuilds every key from the master list, replacing the id keys that were present.
            reloadTable(EnuTableType.PropertyEnum);
        }
        // The enum member name is the key, such as "properties_name" for
        // EnuTelvovoProperties.properties_name. This matches how reloadTable built the keys.
        string key = p.ToString();
        if (this.ContainsKey(key))
        {
            return this[key];
        }

        // A property with no descriptor in the master list returns null.
        return null;
    }

    /// <summary>
    /// Get all enums matching the paths
    /// </summary>
    public List<string> getMatchingTable()
    {
        // Lists leaf paths only and does not consult m_internalTable. A caller wanting to know
        // which paths have descriptors must compare this list with the pathwrapper values itself.
        return getPropertiesDepth(typeof(TagTelvovoBase));
    }

    /// <summary>
    /// Return the paths of all leaf properties
    /// For example it will return "properties.name" but not "properties"  
    /// </summary>
    public List<string> getPropertiesDepth(Type t, string basename = "")
    {
        // Collects paths from this level and from every recursive call below it, flattened into
        // one list.
        List<string> results = new List<string>();
        // Type.GetProperties() with no flags returns public instance and static properties in no
        // guaranteed order, so the order of the result is not fixed either.
        foreach (PropertyInfo prop in t.GetProperties())
        {
            // Leaf types end the walk. Any other type is expanded into its own public properties.
            if (isMinimumType(prop.PropertyType))
            {
                // Top-level names get no leading dot. Deeper names get the parent path and a dot
                // in front of them.
                string name = basename.Equals(String.Empty) ? prop.Name : basename + "." + prop.Name;
                results.Add(name);
            }
            else
            {
                // The prefix is built the same way and handed down, so each recursion level adds
                // one segment. A type whose properties lead back to a type already being walked
                // recurses with no end and exhausts the stack, as DateTime does through its Date
                // property. An enum or any type with no public properties adds no path.
                string p = basename.Equals(String.Empty) ? prop.Name : basename + "." + prop.Name;
                // An array property is not a leaf by name (Byte[] is not Byte), so it expands into
                // the array type's public properties such as Length and Rank. A Nullable<T>
                // property likewise expands into HasValue and Value.
                List<string> str_collections = getPropertiesDepth(prop.PropertyType, p);
                foreach (string substr in str_collections)
                {
                    results.Add(substr);
                }
            }   
        }
        // An empty list comes back when the type has no public properties.
        return results;
    }

    /// <summary>
    /// Decides whether a property type ends the walk in getPropertiesDepth. The first test compares
    /// only Type.Name and ignores the namespace, so a type named String or Object in any namespace
    /// also counts as a leaf.
    /// </summary>
    public bool isMinimumType(Type t)
    {
        // Type.Name is the short runtime name, for example Int32 for int. Nullable and array forms
        // of these types have other names and do not match.
        if (t.Name.Equals(typeof(string).Name) || 
            t.Name.Equals(typeof(byte).Name) || 
            t.Name.Equals(typeof(sbyte).Name) || 
            t.Name.Equals(typeof(int).Name) || 
            t.Name.Equals(typeof(uint).Name) ||
            t.Name.Equals(typeof(short).Name) ||
            t.Name.Equals(typeof(ushort).Name) ||
            t.Name.Equals(typeof(long).Name) ||
            t.Name.Equals(typeof(ulong).Name) ||
            t.Name.Equals(typeof(float).Name) ||
            t.Name.Equals(typeof(double).Name) ||
            t.Name.Equals(typeof(char).Name) ||
            t.Name.Equals(typeof(bool).Name) ||
            t.Name.Equals(typeof(object).Name) ||
            t.Name.Equals(typeof(decimal).Name))
            return true;
        
        // A second leaf rule, for lists of object, which tests for both substrings in FullName.
        // List<object> passes, and so does List<List<object>>. List<int> does not pass and is
        // expanded into its Capacity, Count and Item properties.
        if (t.FullName.Contains("System.Collections.Generic.List") && t.FullName.Contains("System.Object"))
            return true;

        // Everything else is walked further by getPropertiesDepth, including enums, arrays,
        // DateTime and user classes.
        return false;
    }

}
