using System;
using System.Linq;
using ZalriTix.TorbeRa;
using ZalriTix.TorbeRa.Common.Json;
using static ZalriTix.TorbeRa.Common.Json.JsonField;

namespace ZalriTix.TorbeRa.Quuppa.Configuration
{
    /// <summary>
    /// Static helpers that diff, merge and score TagQp settings field by field. Every JsonField is
    /// compared on its init, value, minimum, maximum and items parts.
    /// </summary>
    public class TagQpTools
    {
        /// <summary>
        /// isFullReadTag needs more than 18 counted entries. Example: title, info and properties
        /// give 3, and seven complete fields at 6 each give 42, so a tag clears 18 well before
        /// every field is filled.
        /// </summary>
        private static readonly int I_MAX_COUNT_CANDIDATE = 18;


        /// <summary>
        /// Méthode static de soustraction des champs d'une instance du TAG par une instance du cuurent Tag valide (#1)
        /// </summary>
        /// <param name="instanceTag">instance du TAG</param>
        /// <param name="currentTag">current TAG</param>
        /// <returns>TagQp</returns>
        public static TagQp substract(TagQp instanceTag, TagQp currentTag)
        {
            // The result keeps only what differs from instanceTag. A null field means "unchanged".
            TagQp rValue = new TagQp();

            // title and info of instanceTag must be non-null, or this throws. FW_RS alone is
            // guarded.
            rValue.title = instanceTag.title.Equals(currentTag.title) ? null : currentTag.title;
            rValue.info = instanceTag.info.Equals(currentTag.info) ? null : currentTag.info;
            if (instanceTag.FW_RS != null)
            {
                rValue.FW_RS = instanceTag.FW_RS.Equals(currentTag.FW_RS) ? null : currentTag.FW_RS;
            }

            // The properties of currentTag are read without a check, so they must exist whenever
            // instanceTag has properties.
            if (instanceTag.properties != null)
            {
                bool isNullProperties = true;
                rValue.properties = new TagQp.Properties();
                rValue.properties.Name = substractField(instanceTag.properties.Name, currentTag.properties.Name);
                if (rValue.properties.Name != null)
                {
                    isNullProperties = false;
                }
                rValue.properties.EN = substractField(instanceTag.properties.EN, currentTag.properties.EN);
                if (rValue.properties.EN != null)
                {
                    isNullProperties = false;
                }
                rValue.properties.MacAddr = substractField(instanceTag.properties.MacAddr, currentTag.properties.MacAddr);
                if (rValue.properties.MacAddr != null)
                {
                    isNullProperties = false;
                }
                rValue.properties.AccEN = substractField(instanceTag.properties.AccEN, currentTag.properties.AccEN);
                if (rValue.properties.AccEN != null)
                {
                    isNullProperties = false;
                }
                rValue.properties.AccThresh = substractField(instanceTag.properties.AccThresh, currentTag.properties.AccThresh);
                if (rValue.properties.AccThresh != null)
                {
                    isNullProperties = false;
                }
                rValue.properties.StorageLS = substractField(instanceTag.properties.StorageLS, currentTag.properties.StorageLS);
                if (rValue.properties.StorageLS != null)
                {
                    isNullProperties = false;
                }
                rValue.properties.MovLat = substractField(instanceTag.properties.MovLat, currentTag.properties.MovLat);
                if (rValue.properties.MovLat != null)
                {
                    isNullProperties = false;
                }

                // When no property differs, properties is dropped as well, so an unchanged tag
                // yields a TagQp with only title and info differences.
                if (isNullProperties)
                {
                    rValue.properties = null;
                }
            }
            return rValue;
        }


        /// <summary>
        /// Méthode static de soustraction de deux instances de JsonField
        /// </summary>
        /// <param name="instanceField">instance de l'objet JSONField d'origine et non null</param>
        /// <param name="currentField">instance de l'objet JSONField à mettre en oeuvre et non null</param>
        /// <returns>instance de l'objet JSONField si les deux champs sont non egaux sinon null</returns>
        public static JsonField substractField(JsonField instanceField, JsonField currentField)
        {
            // A field missing on either side is treated as "no difference" rather than "added" or
            // "removed".
            if (instanceField == null || currentField == null)
            {
                return null;
            }
            bool isNull = true;
            JsonField rValue = new JsonField();
            if (instanceField.init != null && currentField.init != null)
            {
                // Values are compared by their ToString text, so values that print the same count
                // as equal even if their types differ.
                rValue.init = instanceField.init.ToString().Equals(currentField.init.ToString()) ? null : currentField.init;
                isNull &= rValue.init != null ? false : true;
            }
            else
            {
                rValue.init = null;
            }
            if (instanceField.value != null && currentField.value != null)
            {
                rValue.value = instanceField.value.ToString().Equals(currentField.value.ToString()) ? null : currentField.value;
                isNull &= rValue.value != null ? false : true;
            }
            else
            {
                rValue.value = null;
            }
            if (instanceField.minimum != null && currentField.minimum != null)
            {
                rValue.minimum = instanceField.minimum.ToString().Equals(currentField.minimum.ToString()) ? null : currentField.minimum;
                isNull &= rValue.minimum != null ? false : true;
            }
            else
            {
                rValue.minimum = null;
            }
            if (instanceField.maximum != null && currentField.maximum != null)
            {
                rValue.maximum = instanceField.maximum.ToString().Equals(currentField.maximum.ToString()) ? null : currentField.maximum;
                isNull &= rValue.maximum != null ? false : true;
            }
            else
            {
                rValue.maximum = null;
            }
            if (instanceField.items != null && currentField.items != null)
            {
                // Lists are compared by count only. Same-sized lists with different entries count
                // as equal.
                rValue.items = instanceField.items.Count.Equals(currentField.items.Count) ? null : currentField.items;
                isNull &= rValue.items != null ? false : true;
            }
            else
            {
                rValue.items = null;
            }

            // Null means every part that both fields carry matched. Parts present on only one side
            // never make a difference.
            return isNull ? null : rValue;
        }


        /// <summary>
        /// Fills each slot from currentTag, falling back to originalTag. A tag that passes
        /// isFullReadTag is returned as is, with no copy.
        /// </summary>
        public static TagQp merge(TagQp originalTag, TagQp currentTag)
        {
            // currentTag must be non-null here. isFullReadTag returns false on null, and the next
            // line would then throw.
            if (isFullReadTag(currentTag))
            {
                return currentTag;
            }
            TagQp rValue = new TagQp();

            rValue.title = currentTag.title == null ? (originalTag.title == null ? null : originalTag.title) : currentTag.title;
            rValue.info = currentTag.info == null ? (originalTag.info == null ? null : originalTag.info) : currentTag.info;
            rValue.FW_RS = currentTag.FW_RS == null ? (originalTag.FW_RS == null ? null : originalTag.FW_RS) : currentTag.FW_RS;
            if (originalTag.properties != null || currentTag.properties != null)
            {
                rValue.properties = new TagQp.Properties();
                rValue.properties.Name = mergeJsonField(originalTag, currentTag, EnuTagQpFields.property_name);
                rValue.properties.EN = mergeJsonField(originalTag, currentTag, EnuTagQpFields.property_en);
                rValue.properties.MacAddr = mergeJsonField(originalTag, currentTag, EnuTagQpFields.property_macaddr);
                rValue.properties.AccEN = mergeJsonField(originalTag, currentTag, EnuTagQpFields.property_accEN);
                rValue.properties.AccThresh = mergeJsonField(originalTag, currentTag, EnuTagQpFields.property_accthresh);
                rValue.properties.StorageLS = mergeJsonField(originalTag, currentTag, EnuTagQpFields.property_storageLS);
                rValue.properties.MovLat = mergeJsonField(originalTag, currentTag, EnuTagQpFields.property_movLat);
            }

            return rValue;
        }

        /// <summary>
        /// Only properties that lockedTag defines are carried over. Fields set only in
        /// updateTagEntries are dropped, so the locked shape limits what can be updated.
        /// </summary>
        public static TagQp mergeFromLockedTag(TagQp lockedTag, TagQp updateTagEntries)
        {
            TagQp rValue = new TagQp();
            rValue.title = updateTagEntries.title == null ? (lockedTag.title == null ? null : lockedTag.title) : updateTagEntries.title;
            rValue.info = updateTagEntries.info == null ? (lockedTag.info == null ? null : lockedTag.info) : updateTagEntries.info;
            rValue.FW_RS = updateTagEntries.FW_RS == null ? (lockedTag.FW_RS == null ? null : lockedTag.FW_RS) : updateTagEntries.FW_RS;
            if (lockedTag.properties != null)
            {
                rValue.properties = new TagQp.Properties();
                // This block is entered only when lockedTag has properties. When only
                // updateTagEntries has properties, they are dropped.
                if (lockedTag.properties.Name != null)
                {
                    rValue.properties.Name = mergeJsonField(lockedTag, updateTagEntries, EnuTagQpFields.property_name);
                }
                if (lockedTag.properties.EN != null)
                {
                    rValue.properties.EN = mergeJsonField(lockedTag, updateTagEntries, EnuTagQpFields.property_en);
                }
                if (lockedTag.properties.MacAddr != null)
                {
                    rValue.properties.MacAddr = mergeJsonField(lockedTag, updateTagEntries, EnuTagQpFields.property_macaddr);
                }
                if (lockedTag.properties.AccEN != null)
                {
                    rValue.properties.AccEN = mergeJsonField(lockedTag, updateTagEntries, EnuTagQpFields.property_accEN);
                }
                if (lockedTag.properties.AccThresh != null)
                {
                    rValue.properties.AccThresh = mergeJsonField(lockedTag, updateTagEntries, EnuTagQpFields.property_accthresh);
                }
                if (lockedTag.properties.StorageLS != null)
                {
                    rValue.properties.StorageLS = mergeJsonField(lockedTag, updateTagEntries, EnuTagQpFields.property_storageLS);
                }
                if (lockedTag.properties.MovLat != null)
                {
                    rValue.properties.MovLat = mergeJsonField(lockedTag, updateTagEntries, EnuTagQpFields.property_movLat);
                }
            }

            return rValue;
        }

        /// <summary>
        /// Méthode static de fusion de cinq instances de TagQp
        /// </summary>
        /// <param name="value">TagQp représentant la valeur de l'entree du Tag ( retour de l'automate)</param>
        /// <param name="init">TagQp représentant la valeur par défaut de l'entree du tag (config file)</param>
        /// <param name="min">TagQp représentant la valeur min de l'entree du Tag (config file)</param>
        /// <param name="max">TagQp représentant la valeur max de l'entree du Tag (config file)</param>
        /// <param name="enu">TagQp représentant la valeur de l'entree enum du Tag (config file)</param>
        /// <returns></returns>
        public static TagQp merge(TagQp value
            , TagQp init, TagQp min, TagQp max, TagQp enu)
        {
            // title, info and FW_RS come only from value. The other four tags contribute
            // properties only, and all five must be non-null.
            TagQp rValue = new TagQp();

            rValue.title = value.title;
            rValue.info = value.info;
            rValue.FW_RS = value.FW_RS;
            if (value.properties != null || init.properties != null || min.properties != null || max.properties != null || enu.properties != null)
            {
                rValue.properties = new TagQp.Properties();
                rValue.properties.Name = mergeProperties(EnuTagQpFields.property_name, value.properties, min.properties, max.properties, init.properties, enu.properties);
                rValue.properties.EN = mergeProperties(EnuTagQpFields.property_en, value.properties, min.properties, max.properties, init.properties, enu.properties);
                rValue.properties.MacAddr = mergeProperties(EnuTagQpFields.property_macaddr, value.properties, min.properties, max.properties, init.properties, enu.properties);
                rValue.properties.AccEN = mergeProperties(EnuTagQpFields.property_accEN, value.properties, min.properties, max.properties, init.properties, enu.properties);
                rValue.properties.AccThresh = mergeProperties(EnuTagQpFields.property_accthresh, value.properties, min.properties, max.properties, init.properties, enu.properties);
                rValue.properties.StorageLS = mergeProperties(EnuTagQpFields.property_storageLS, value.properties, min.properties, max.properties, init.properties, enu.properties);
                rValue.properties.MovLat = mergeProperties(EnuTagQpFields.property_movLat, value.properties, min.properties, max.properties, init.properties, enu.properties);
            }
            return rValue;
        }

        /// <summary>
        /// Méthode static de fusion de cinq <see cref="TagQp.Properties"/>
        /// </summary>
        /// <param name="field">Champ de l'instance de l'information <see cref="EnuTagQpFields"/></param>
        /// <param name="value">TagQp.Properties Object contenant l'information de la valeur du champs <see cref="EnuTagQpFields"/></param>
        /// <param name="min">TagQp.Properties Object contenant l'information de la valeur minimum du champs <see cref="EnuTagQpFields"/></param>
        /// <param name="max">TagQp.Properties Object Object contenant l'information de la valeur maximum du champs<see cref="EnuTagQpFields"/></param>
        /// <param name="init">TagQp.Properties Object Object contenant l'information de la valeur par defaut du champs<see cref="EnuTagQpFields"/></param>
        /// <param name="items">TagQp.Properties Object contenant l'information de la liste des valeurs prédéfinies des objets du champs <see cref="EnuTagQpFields"/></param>
        /// <returns>instance de type JsonField</returns>
        private static JsonField mergeProperties(EnuTagQpFields field
            , TagQp.Properties value, TagQp.Properties min, TagQp.Properties max, TagQp.Properties init, TagQp.Properties items)
        {
            JsonField rValue = new JsonField();

            // A null Properties yields a null field here, so each source may lack properties
            // without failing.
            JsonField ValueProperty = getJsonField(field, value);
            JsonField InitProperty = getJsonField(field, init);
            JsonField MaxProperty = getJsonField(field, max);
            JsonField MinProperty = getJsonField(field, min);
            JsonField ItemsProperty = getJsonField(field, items);

            return TagTools.mergeJsonField(ValueProperty, MinProperty, MaxProperty, InitProperty, ItemsProperty);
        }


        /// <summary>
        /// Méthode static de fusion des TagQp non null (source située dans la GUI) et dont la valeur peut être "0" ou "" (vide) dans les deux cas la fusion n'est pas possible.
        /// On retourne null.
        /// </summary>
        /// <param name="originalTag">TagQp source de la GUI</param>
        /// <param name="currentTag">TagQp target correspond au retour du DataGridExplorer</param>
        /// <param name="eField">enumeration des fields à fusionner ( <see cref="EnuTagQpFields"/> )</param>
        /// <returns>non null sauf si les deux champs ne peuvent être mergés</returns>
        private static JsonField mergeJsonField(TagQp originalTag, TagQp currentTag, EnuTagQpFields eField)
        {
            // If only one of the two tags is null, the properties checks below throw.
            if (originalTag == null && currentTag == null)
            {
                return null;
            }
            if (originalTag.properties == null && currentTag.properties == null)
            {
                return null;
            } 
            // With properties on one side only, that side's field is returned as is, with no
            // merge.
            if (originalTag.properties == null && currentTag.properties != null)
            {
                return getJsonField(eField, currentTag.properties);
            }
            if (originalTag.properties != null && currentTag.properties == null)
            {
                return getJsonField(eField, originalTag.properties);
            }
            JsonField originalField = getJsonField(eField, originalTag.properties);
            JsonField currentField = getJsonField(eField, currentTag.properties);

            return TagTools.mergeJsonField(originalField, currentField);
        }


        /// <summary>
        /// Méthode de renvoi d'un JsonField contenu dans la propriété du TagQp en relation avec le champ <see cref="EnuTagQpFields"/>
        /// </summary>
        /// <param name="field"><see cref="EnuTagQpFields"/></param>
        /// <param name="properties">instance de <see cref="TagQp.Properties"/>qui contient le type <see cref="JsonField"/></param>
        /// <returns>instance de <see cref="JsonField"/>qui contient le type <see cref="JsonField"/></returns>
        public static JsonField getJsonField(EnuTagQpFields field, TagQp.Properties properties)
        {
            if(properties == null)
                return null;
            
            // Each EnuTagQpFields case must be listed here. An unlisted value returns null and is
            // silently skipped by every merge and diff.
            if (field.Equals(EnuTagQpFields.property_name))
            {
                return properties.Name;
            }
            else if (field.Equals(EnuTagQpFields.property_en))
            {
                return properties.EN;
            }
            else if (field.Equals(EnuTagQpFields.property_macaddr))
            {
                return properties.MacAddr;
            }
            else if (field.Equals(EnuTagQpFields.property_accEN))
            {
                return properties.AccEN;
            }
            else if (field.Equals(EnuTagQpFields.property_accthresh))
            {
                return properties.AccThresh;
            }
            else if (field.Equals(EnuTagQpFields.property_storageLS))
            {
                return properties.StorageLS;
            }
            else if (field.Equals(EnuTagQpFields.property_movLat))
            {
                return properties.MovLat;
            }
            return null;
        }


        /// <summary>
        /// Scores how much of the tag was read: 1 each for title, info and properties, plus up to 6
        /// per field. FW_RS is not counted.
        /// </summary>
        public static bool isFullReadTag(TagQp tag)
        {
            int iFoundCount = 0;
            if (tag != null)
            {
                if (tag.title != null)
                {
                    iFoundCount++; // 1 max 
                }
                if (tag.info != null)
                {
                    iFoundCount++; // 1 max
                }

                if (tag.properties != null)
                {
                    iFoundCount++; // 1 max
                    iFoundCount += incrementCandidate(tag.properties.Name);
                    iFoundCount += incrementCandidate(tag.properties.EN);
                    iFoundCount += incrementCandidate(tag.properties.MacAddr);
                    iFoundCount += incrementCandidate(tag.properties.AccEN);
                    iFoundCount += incrementCandidate(tag.properties.AccThresh);
                    iFoundCount += incrementCandidate(tag.properties.StorageLS);
                    iFoundCount += incrementCandidate(tag.properties.MovLat);
                }
                if (iFoundCount > I_MAX_COUNT_CANDIDATE)
                {
                    // la version contenue dans le read tag est considéré comme valide pour défaut de compilation
                    return true;
                }
                return false;
            }
            return false;
        }



        /// <summary>
        /// Returns 0 for a null field, otherwise 1 plus 1 for each of init, items, maximum, minimum
        /// and value present, giving at most 6.
        /// </summary>
        private static int incrementCandidate(JsonField field)
        {
            int iCount = 0;
            if (field != null)
            {
                iCount++; //  enu config value present and as enu cardinality not null

                if (field.init != null)
                {
                    iCount++; // init value present
                }
                if (field.items != null)
                {
                    iCount++; // items are found in configuration file
                }
                if (field.maximum != null)
                {
                    iCount++; // maximum are found in configuration file
                }
                if (field.minimum != null)
                {
                    iCount++; //  minimum are found in configuration file
                }
                if (field.value != null)
                {
                    iCount++; // value are found in configuration file
                }
            }
            return iCount;
        }
    }
}
