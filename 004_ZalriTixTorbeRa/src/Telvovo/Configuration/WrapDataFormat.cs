namespace ZalriTix.TorbeRa.Telvovo.Configuration
{
    /// <summary>
    /// How the bytes of a Telvovo ID1 value are read.
    /// </summary>
    public enum WrapDataFormat
    {
        byte_array_to_ascii,
        byte_array_to_date_3,
        byte_array_to_date_4,
        byte_array_to_date_9,
        byte_array_to_hexa,
        integer_16_array,
        integer_8_array,
        integer_array,
        integer_array_counter,
        integer_signed_16,
        integer_signed_8,
        unsigned_integer_16,
        unsigned_integer_32,
        unsigned_integer_8,
        version,
    }
}
