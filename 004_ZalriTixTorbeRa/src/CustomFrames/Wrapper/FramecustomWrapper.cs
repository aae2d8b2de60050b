/*
 * Converts between a list of FrameCustomItem and raw bytes or their string form. wrap writes one
 * byte per item, in list order. unwrap walks the bytes one at a time and passes each byte plus the
 * previous byte's info to getNextInfos, which acts as a state machine. The previous info's
 * associatedType picks which definition table, or which data-value rule, describes the next byte.
 * A result with no associatedType (or FrameCustomItem) ends a chain, and the following byte starts
 * again from the main definition table.
 */
using JalnotorSoftwareCommon.Tools;
using ZalriTix.TorbeRa.CustomFrames.Identifiants;
using ZalriTix.TorbeRa.CustomFrames.Syntax;

namespace ZalriTix.TorbeRa.CustomFrames.Wrapper;

public class FramecustomWrapper
{
    /// <summary>
    /// Each item yields exactly one byte at the same index; an empty list gives an empty array.
    /// </summary>
    public static byte[] wrap(List<FrameCustomItem> items){
        byte[] res = new byte[items.Count];
        int index = 0;
        foreach(var item in items){
            res[index] = (byte) item.value;
            index++;
        }
        return res;
    }

    /// <summary>
    /// Any failure, such as a null list, returns an empty string instead of throwing.
    /// </summary>
    public static string wrapToString(List<FrameCustomItem> items)
    {
        try{
            return ConversionTools.ByteArrayToString(wrap(items));
        }catch{
            return string.Empty;
        }
    }

/// <summary>
/// State is carried only through info. A null or UNKNOWN info restarts decoding from the main
/// table. An unrecognised associatedType falls to the final else, which also restarts there.
/// </summary>
private static IDFcCommonInfo getNextInfos(int value, IDFcCommonInfo info = null){
    IDFcCommonInfo res = IDFcMainDefinition.UNKNOWN;

       if (null == info || info.Equals(IDFcMainDefinition.UNKNOWN))
        {   
            res = IDFcMainDefinition.getInstance().get(value);
        }
        else if (null != info.associatedType && info.associatedType.Equals(typeof(IDFcMainAdvSr)))
        {
            res = IDFcMainAdvSr.getInstance().get(value);
        }
        else if (null != info.associatedType && info.associatedType.Equals(typeof(IDFcPresence)))
        {
            res = IDFcPresence.getInstance().get(value);
        }
        else if (null != info.associatedType && info.associatedType.Equals(typeof(IDFcAdvTypes)))
        {
            res = IDFcAdvTypes.getInstance().get(value);
        }
        else if (null != info.associatedType && info.associatedType.Equals(typeof(IDFcAdvFlags)))
        {
            res = IDFcAdvFlags.getInstance().get(value);
        }
        else if (null != info.associatedType && info.associatedType.Equals(typeof(IDFcBlocTypes)))
        {
            res = IDFcBlocTypes.getInstance().get(value);
        }
        else if (null != info.associatedType && (info.associatedType.Equals(typeof(DataValue)) || info.associatedType.Equals(typeof(DataValueU8))))
        {
            res = new IDFcCommonInfo()
            {
                associatedType = null, 
                description = new DataValue().description, 
                identifiant = -1, 
                keyConditionProperty = info.keyConditionProperty,
                indexCondition = 1
            };
        }
        else if (null != info.associatedType && (info.associatedType.Equals(typeof(DataValue16)) || info.associatedType.Equals(typeof(DataValueU16))))
        {   
            // indexFinalData counts the bytes of a two-byte value. Example: an incoming info with
            // indexFinalData 0 gives 1 and keeps the type, so the next byte comes back here; that
            // byte gives 2 and a null type, ending the chain.
            int indexFinalData = info.indexFinalData + 1;
            res = new IDFcCommonInfo()
            {
                associatedType = indexFinalData == 2 ? null : info.associatedType, //on boucle pour avoir parlconc
                description = new DataValue().description, 
                identifiant = -1, 
                keyConditionProperty = info.keyConditionProperty,
                indexFinalData = indexFinalData,
                indexCondition = info.indexCondition
            };
        }
        else if (null != info.associatedType && info.associatedType.Equals(typeof(IDFcBlocData)))
        {
            res = IDFcBlocData.getInstance().get(value);
        }
        else if (null != info.associatedType && info.associatedType.Equals(typeof(IDFcDataX)))
        {
            res = IDFcDataX.getInstance().get(value);
        }else if (null != info.associatedType && info.associatedType.Equals(typeof(IDFcDataSensor.DataI)))
        {
            res = IDFcDataSensor.DataI.getInstance().get(value);
        }
        else if (null != info.associatedType && info.associatedType.Equals(typeof(IDFcDataSensor.DataSizePosI)))
        {
            res = IDFcDataSensor.DataSizePosI.getInstance().get(value);
        }
        else if (null != info.associatedType && info.associatedType.Equals(typeof(IDFcConditionX)))
        {
            res = IDFcConditionX.getInstance().get(value);
        }
        else if (null != info.associatedType && info.associatedType.Equals(typeof(IDFcConditionSensors.IDFcDataConditionned)))
        {
            res = IDFcConditionSensors.IDFcDataConditionned.getInstance().get(value);

            // KEY_V1 pins indexCondition to 1, while KEY_V1_V2 increments the previous index. Any
            // other key is copied without touching the index.
            if(null != info && null != info.keyConditionProperty)
            {   
                res.keyConditionProperty = info.keyConditionProperty;
                if(res.keyConditionProperty.Equals(IDFcConditionSensors.KEY_V1)){
                    res.indexCondition = 1;
                }
                else if(res.keyConditionProperty.Equals(IDFcConditionSensors.KEY_V1_V2)){
                    res.indexCondition = info.indexCondition + 1;
                }
            }
        }else if (null != info.associatedType && info.associatedType.Equals(typeof(IDFcConditionSensors.IDFcDataConditionMultiplicator)))
        {
            res = IDFcConditionSensors.IDFcDataConditionMultiplicator.getInstance().get(value);
            // The multiplicator and data-size entries below carry the condition key and index
            // forward unchanged.
            if(null != info && null != info.keyConditionProperty)
            {   
                res.keyConditionProperty = info.keyConditionProperty;
                res.indexCondition = info.indexCondition;
            }
        }else if (null != info.associatedType && info.associatedType.Equals(typeof(IDFcConditionSensors.IDFcDataConditionDataSize)))
        {
            res = IDFcConditionSensors.IDFcDataConditionDataSize.getInstance().get(value);
            if(null != info && null != info.keyConditionProperty)
            {   
                res.keyConditionProperty = info.keyConditionProperty;
                res.indexCondition = info.indexCondition;
            }

        }
        else
        {
            res = IDFcMainDefinition.getInstance().get(value);
        }

        if (null != info ){

            // Re-arms a finished data value for KEY_V1_V2 so a second value is read. Example: a
            // DataValue step with indexCondition 1 produces a null type. It gets the data type
            // back with indexCondition 2 and indexFinalData 0. On the next byte indexCondition is
            // 2, so this test fails and the chain ends.
            if (
                null != info.associatedType && info.associatedType.Equals(typeof(DataValue)) ||
                null != info.associatedType && info.associatedType.Equals(typeof(DataValueU8)) ||
                null != info.associatedType && info.associatedType.Equals(typeof(DataValue16)) ||
                null != info.associatedType && info.associatedType.Equals(typeof(DataValueU16))
                ){

                if(null != info && null != info.keyConditionProperty && info.keyConditionProperty.Equals(IDFcConditionSensors.KEY_V1_V2)
                    && 1 == info.indexCondition && null == res.associatedType){
                        res.associatedType = info.associatedType;
                        res.indexCondition = info.indexCondition + 1;
                        res.indexFinalData = 0;
                    }
                
            }   

        }
        
        // The metadata path is rebuilt on each step. It inherits the previous step's descriptions
        // unless that step closed a chain, then appends this step's own description. So three
        // chained bytes give a path of three descriptions.
        res.matadataDescription = new List<string>();
        if(null != info && info.matadataDescription.Count > 0 && !info.lastInformation){
            foreach(var str in info.matadataDescription){
                res.matadataDescription.Add(str);
            }
        }                        
        res.matadataDescription.Add(res.description);

        // This flag both marks the item as the last of its group and tells the next call not to
        // inherit the metadata path.
        if(null == res.associatedType || res.associatedType == typeof(FrameCustomItem)){
            res.lastInformation = true;
        }else{
            res.lastInformation = false;
        }
        return res;

    }
    /// <summary>
    /// A null or empty array returns an empty list. Otherwise each byte yields one item, whose
    /// description, end flag and metadata copy come from the info computed for it.
    /// </summary>
    public static List<FrameCustomItem> unwrap(byte[] bCustomframe){

        List<FrameCustomItem> res = new List<FrameCustomItem>();
        if (null == bCustomframe || bCustomframe.Length == 0)
        {
            return res;
        }
       
        int index = 0;
        IDFcCommonInfo info = null;
        do{
            byte data = bCustomframe[index];
            // Passing the previous info is what links a byte to its predecessor; the first byte
            // gets null and so starts at the main table.
            info = getNextInfos(data, info);
            FrameCustomItem item = new FrameCustomItem(){ 
                description = info.description,
                value = data,
                isLastInformation = info.lastInformation,
                metadata = new List<string>(info.matadataDescription)
            };
            res.Add(item);
            index ++;
        }while(index < bCustomframe.Length);
        return res;
    }


    /// <summary>
    /// A null or empty string returns an empty list without calling ConversionTools.
    /// </summary>
    public static List<FrameCustomItem> unwrap(string customframe)
    {
        List<FrameCustomItem> res = new List<FrameCustomItem>();
        if (!string.IsNullOrEmpty(customframe))
        {
           return unwrap(ConversionTools.ToByteArray(customframe));
        }
        return res;
    }
}
