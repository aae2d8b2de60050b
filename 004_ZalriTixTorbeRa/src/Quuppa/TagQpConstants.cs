/*
 * Holds the string keys used to store or look up Quuppa tag settings, as static readonly fields
 * read through the type; the empty constructor adds nothing.
 */
namespace ZalriTix.TorbeRa.Quuppa
{
    public class TagQpConstants
    {
        public static readonly string KEY_TAG_QP_NAME = "Tag_QP_Name";
        public static readonly string KEY_TAG_QP_ENABLE = "Tag_QP_Enable";
        public static readonly string KEY_TAG_QP_MAC_ADD = "Tag_QP_Macc_Add";
        public static readonly string KEY_TAG_QP_ACC_EN = "Tag_QP_Acc_En";
        public static readonly string KEY_TAG_QP_ACC_TH = "Tag_QP_Acc_Th";
        public static readonly string KEY_TAG_QP_ACC_TH_110 = "Tag_QP_Acc_Th_110";
        public static readonly string KEY_TAG_QP_STORAGE_LS = "Tag_QP_Storage_Long_sleep";
        public static readonly string KEY_TAG_QP_MOV_LAT = "Tag_QP_Mov_Lat";
        public TagQpConstants() { }
    }
}
