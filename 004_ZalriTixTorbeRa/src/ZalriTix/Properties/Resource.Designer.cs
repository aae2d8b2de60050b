namespace ZalriTix.Properties
{
    /// <summary>
    ///   Une classe de ressource fortement typée destinée, entre autres, à la consultation des chaînes localisées.
    /// </summary>
    // Cette classe a été générée automatiquement par la classe StronglyTypedResourceBuilder
    // à l'aide d'un outil, tel que ResGen ou Visual Studio.
    // Pour ajouter ou supprimer un membre, modifiez votre fichier .ResX, puis réexécutez ResGen
    // avec l'option /str ou régénérez votre projet VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resource
    {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resource()
        {
        }

        /// <summary>
        ///   Retourne l'instance ResourceManager mise en cache utilisée par cette classe.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("ZalriTix.NetStandard.Properties.Resource", typeof(Resource).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        /// <summary>
        ///   Remplace la propriété CurrentUICulture du thread actuel pour toutes
        ///   les recherches de ressources à l'aide de cette classe de ressource fortement typée.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        /// <summary>
        ///   Recherche une chaîne localisée semblable à Analog Input.
        /// </summary>
        internal static string AdvertisingValue_Analog
        {
            get
            {
                return ResourceManager.GetString("AdvertisingValue_Analog", resourceCulture);
            }
        }

        /// <summary>
        ///   Recherche une chaîne localisée semblable à Gyroscope Angle.
        /// </summary>
        internal static string AdvertisingValue_Ang
        {
            get
            {
                return ResourceManager.GetString("AdvertisingValue_Ang", resourceCulture);
            }
        }

        /// <summary>
        ///   Recherche une chaîne localisée semblable à Battery Level.
        /// </summary>
        internal static string AdvertisingValue_Battery
        {
            get
            {
                return ResourceManager.GetString("AdvertisingValue_Battery", resourceCulture);
            }
        }

        /// <summary>
        ///   Recherche une chaîne localisée semblable à Health Temperature.
        /// </summary>
        internal static string AdvertisingValue_HealthThermo
        {
            get
            {
                return ResourceManager.GetString("AdvertisingValue_HealthThermo", resourceCulture);
            }
        }

        /// <summary>
        ///   Recherche une chaîne localisée semblable à Humidity Value.
        /// </summary>
        internal static string AdvertisingValue_Humidity
        {
            get
            {
                return ResourceManager.GetString("AdvertisingValue_Humidity", resourceCulture);
            }
        }

        /// <summary>
        ///   Recherche une chaîne localisée semblable à Magnetic or Movement.
        /// </summary>
        internal static string AdvertisingValue_MagOrMov
        {
            get
            {
                return ResourceManager.GetString("AdvertisingValue_MagOrMov", resourceCulture);
            }
        }

        /// <summary>
        ///   Recherche une chaîne localisée semblable à Counter.
        /// </summary>
        internal static string AdvertisingValue_MagOrMov_Counter
        {
            get
            {
                return ResourceManager.GetString("AdvertisingValue_MagOrMov_Counter", resourceCulture);
            }
        }

        /// <summary>
        ///   Recherche une chaîne localisée semblable à Level.
        /// </summary>
        internal static string AdvertisingValue_MagOrMov_Level
        {
            get
            {
                return ResourceManager.GetString("AdvertisingValue_MagOrMov_Level", resourceCulture);
            }
        }

        /// <summary>
        ///   Recherche une chaîne localisée semblable à Main Channel.
        /// </summary>
        internal static string AdvertisingValue_MagOrMov_MainUnit
        {
            get
            {
                return ResourceManager.GetString("AdvertisingValue_MagOrMov_MainUnit", resourceCulture);
            }
        }

        /// <summary>
        ///   Recherche une chaîne localisée semblable à Tag Type.
        /// </summary>
        internal static string AdvertisingValue_TagType
        {
            get
            {
                return ResourceManager.GetString("AdvertisingValue_TagType", resourceCulture);
            }
        }

        /// <summary>
        ///   Recherche une chaîne localisée semblable à Temperature Value.
        /// </summary>
        internal static string AdvertisingValue_Thermometer
        {
            get
            {
                return ResourceManager.GetString("AdvertisingValue_Thermometer", resourceCulture);
            }
        }

        /// <summary>
        ///   Recherche une chaîne localisée semblable à Inconnu.
        /// </summary>
        internal static string Generic_Unknown
        {
            get
            {
                return ResourceManager.GetString("Generic_Unknown", resourceCulture);
            }
        }

        /// <summary>
        ///   Recherche une chaîne localisée semblable à Gyroscope le pitch/roll en degrés.
        /// </summary>
        internal static string TagBleFormatTranslate_Ang
        {
            get
            {
                return ResourceManager.GetString("TagBleFormatTranslate_Ang", resourceCulture);
            }
        }

        /// <summary>
        ///   Recherche une chaîne localisée semblable à Autonomous Tag.
        /// </summary>
        internal static string TagBleFormatTranslate_At
        {
            get
            {
                return ResourceManager.GetString("TagBleFormatTranslate_At", resourceCulture);
            }
        }

        /// <summary>
        ///   Recherche une chaîne localisée semblable à Digital Input à 0 ou 1.
        /// </summary>
        internal static string TagBleFormatTranslate_DigiIn
        {
            get
            {
                return ResourceManager.GetString("TagBleFormatTranslate_DigiIn", resourceCulture);
            }
        }

        /// <summary>
        ///   Recherche une chaîne localisée semblable à Digital Output à 0 ou 1.
        /// </summary>
        internal static string TagBleFormatTranslate_DigiOut
        {
            get
            {
                return ResourceManager.GetString("TagBleFormatTranslate_DigiOut", resourceCulture);
            }
        }

        /// <summary>
        ///   Recherche une chaîne localisée semblable à Humidité en % HR.
        /// </summary>
        internal static string TagBleFormatTranslate_Humidity
        {
            get
            {
                return ResourceManager.GetString("TagBleFormatTranslate_Humidity", resourceCulture);
            }
        }

        /// <summary>
        ///   Recherche une chaîne localisée semblable à Le Tag envoie des valeurs d&apos;identification.
        /// </summary>
        internal static string TagBleFormatTranslate_Identification
        {
            get
            {
                return ResourceManager.GetString("TagBleFormatTranslate_Identification", resourceCulture);
            }
        }

        /// <summary>
        ///   Recherche une chaîne localisée semblable à Analog Input (0 à 3.3V).
        /// </summary>
        internal static string TagBleFormatTranslate_InAn
        {
            get
            {
                return ResourceManager.GetString("TagBleFormatTranslate_InAn", resourceCulture);
            }
        }

        /// <summary>
        ///   Recherche une chaîne localisée semblable à Température interne en °C.
        /// </summary>
        internal static string TagBleFormatTranslate_InTor
        {
            get
            {
                return ResourceManager.GetString("TagBleFormatTranslate_InTor", resourceCulture);
            }
        }

        /// <summary>
        ///   Recherche une chaîne localisée semblable à Mode Magnétisme.
        /// </summary>
        internal static string TagBleFormatTranslate_Mag
        {
            get
            {
                return ResourceManager.GetString("TagBleFormatTranslate_Mag", resourceCulture);
            }
        }

        /// <summary>
        ///   Recherche une chaîne localisée semblable à Mode Magnétisme et Mode Mouvement.
        /// </summary>
        internal static string TagBleFormatTranslate_MagOrMov
        {
            get
            {
                return ResourceManager.GetString("TagBleFormatTranslate_MagOrMov", resourceCulture);
            }
        }

        /// <summary>
        ///   Recherche une chaîne localisée semblable à Mode Mouvement.
        /// </summary>
        internal static string TagBleFormatTranslate_Mov
        {
            get
            {
                return ResourceManager.GetString("TagBleFormatTranslate_Mov", resourceCulture);
            }
        }

        /// <summary>
        ///   Recherche une chaîne localisée semblable à Température exterieure en °C.
        /// </summary>
        internal static string TagBleFormatTranslate_OutTor
        {
            get
            {
                return ResourceManager.GetString("TagBleFormatTranslate_OutTor", resourceCulture);
            }
        }

        /// <summary>
        ///   Recherche une chaîne localisée semblable à PIR (un évènement détecté).
        /// </summary>
        internal static string TagBleFormatTranslate_Pir
        {
            get
            {
                return ResourceManager.GetString("TagBleFormatTranslate_Pir", resourceCulture);
            }
        }

        /// <summary>
        ///   Recherche une chaîne localisée semblable à Température et humidité en °C et % HR.
        /// </summary>
        internal static string TagBleFormatTranslate_Rht
        {
            get
            {
                return ResourceManager.GetString("TagBleFormatTranslate_Rht", resourceCulture);
            }
        }

        /// <summary>
        ///   Recherche une chaîne localisée semblable à Température en °C.
        /// </summary>
        internal static string TagBleFormatTranslate_Temperature
        {
            get
            {
                return ResourceManager.GetString("TagBleFormatTranslate_Temperature", resourceCulture);
            }
        }

        /// <summary>
        ///   Recherche une chaîne localisée semblable à Home.
        /// </summary>
        internal static string TagLoraFormatTranslate_Home
        {
            get
            {
                return ResourceManager.GetString("TagLoraFormatTranslate_Home", resourceCulture);
            }
        }

        /// <summary>
        ///   Recherche une chaîne localisée semblable à ID.
        /// </summary>
        internal static string TagLoraFormatTranslate_Id
        {
            get
            {
                return ResourceManager.GetString("TagLoraFormatTranslate_Id", resourceCulture);
            }
        }

        /// <summary>
        ///   Recherche une chaîne localisée semblable à Track.
        /// </summary>
        internal static string TagLoraFormatTranslate_nTrack
        {
            get
            {
                return ResourceManager.GetString("TagLoraFormatTranslate_nTrack", resourceCulture);
            }
        }

        /// <summary>
        ///   Recherche une chaîne localisée semblable à °C.
        /// </summary>
        internal static string TagLoraFormatTranslate_Temp
        {
            get
            {
                return ResourceManager.GetString("TagLoraFormatTranslate_Temp", resourceCulture);
            }
        }

        /// <summary>
        ///   Recherche une chaîne localisée semblable à NON Routeur Permanent.
        /// </summary>
        internal static string TagRoleTranslate_NonRouter
        {
            get
            {
                return ResourceManager.GetString("TagRoleTranslate_NonRouter", resourceCulture);
            }
        }

        /// <summary>
        ///   Recherche une chaîne localisée semblable à NON Routeur Mode Auto.
        /// </summary>
        internal static string TagRoleTranslate_NonRouterAutoMode
        {
            get
            {
                return ResourceManager.GetString("TagRoleTranslate_NonRouterAutoMode", resourceCulture);
            }
        }

        /// <summary>
        ///   Recherche une chaîne localisée semblable à NON Routeur Faible Latence.
        /// </summary>
        internal static string TagRoleTranslate_NonRouterLowLatency
        {
            get
            {
                return ResourceManager.GetString("TagRoleTranslate_NonRouterLowLatency", resourceCulture);
            }
        }

        /// <summary>
        ///   Recherche une chaîne localisée semblable à Routeur Permanent.
        /// </summary>
        internal static string TagRoleTranslate_Router
        {
            get
            {
                return ResourceManager.GetString("TagRoleTranslate_Router", resourceCulture);
            }
        }

        /// <summary>
        ///   Recherche une chaîne localisée semblable à Routeur Mode Auto.
        /// </summary>
        internal static string TagRoleTranslate_RouterAutoMode
        {
            get
            {
                return ResourceManager.GetString("TagRoleTranslate_RouterAutoMode", resourceCulture);
            }
        }

        /// <summary>
        ///   Recherche une chaîne localisée semblable à Routeur Faible Latence.
        /// </summary>
        internal static string TagRoleTranslate_RouterLowLatency
        {
            get
            {
                return ResourceManager.GetString("TagRoleTranslate_RouterLowLatency", resourceCulture);
            }
        }

        /// <summary>
        ///   Recherche une chaîne localisée semblable à Simple Tag.
        /// </summary>
        internal static string TagRoleTranslate_SimpleTag
        {
            get
            {
                return ResourceManager.GetString("TagRoleTranslate_SimpleTag", resourceCulture);
            }
        }
    }
}
