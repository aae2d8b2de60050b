namespace ZalriTix.TorbeRa.Bluetooth.Commands.BleConnected
{
    /// <summary>
    /// Classe représentant une commande JalnoTor
    /// </summary>
    public class JalnotorBleCommand
    {
        private bool m_bIsBlePasswordRequired = false;
        private bool m_bIsAdminPasswordRequired = false;
        private string m_strCommandValue = string.Empty;
        private string m_strTargetFamilly = string.Empty;

        /// <summary>
        /// Defaults to none here and in the five-argument constructor.
        /// </summary>
        private JalnotorSoftwareCommon.Model.Users.EnuUserType m_etargetuser =
            JalnotorSoftwareCommon.Model.Users.EnuUserType.none;

        /// <summary>
        /// Not initialized explicitly, so it defaults to false unless a constructor or the setter
        /// sets it.
        /// </summary>
        private bool m_bIsArgumentsAllowed;
        private JalnotorSoftwareCommon.Icons.SegeoPictogram m_picto = JalnotorSoftwareCommon.Icons.SegeoPictogram.ThisPC;

        private string m_strAssociatedComment = string.Empty;
        private string m_strAssociatedExplanation = string.Empty;

        /// <summary>
        /// Leaves all text fields empty, both passwords not required, arguments not allowed, user
        /// type none and icon ThisPC, for callers that fill the properties afterwards.
        /// </summary>
        public JalnotorBleCommand()
        {
        }


        /// <summary>
        /// Constructeur
        /// </summary>
        /// <param name="command">La commande exprimée au format texte</param>
        /// <param name="bluetoothPasswordRequired">True si le mot de passe BLE est demandé</param>
        /// <param name="familly">Famille associée</param>
        /// <param name="adminPasswordRequired">True si le mot de passe administrateur est demandé</param>
        public JalnotorBleCommand(string command, string familly, bool bluetoothPasswordRequired,
            bool adminPasswordRequired, bool argumentsAllowed)
        {
            m_strCommandValue = command;
            m_strTargetFamilly = familly;
            m_bIsBlePasswordRequired = bluetoothPasswordRequired;
            m_bIsAdminPasswordRequired = adminPasswordRequired;
            m_bIsArgumentsAllowed = argumentsAllowed;
            // Explicitly none so a command built without a user type is not tied to any user; use
            // the other constructor to target one.
            m_etargetuser = JalnotorSoftwareCommon.Model.Users.EnuUserType.none;
        }

        /// <summary>
        /// Constructeur permettant d'indiquer l'utilisateur cible
        /// </summary>
        public JalnotorBleCommand(string command, string familly, bool bluetoothPasswordRequired,
            bool adminPasswordRequired, bool argumentsAllowed, JalnotorSoftwareCommon.Model.Users.EnuUserType user)
        {
            m_strCommandValue = command;
            m_strTargetFamilly = familly;
            m_bIsBlePasswordRequired = bluetoothPasswordRequired;
            m_bIsAdminPasswordRequired = adminPasswordRequired;
            m_bIsArgumentsAllowed = argumentsAllowed;
            m_etargetuser = user;
        }

        /// <summary>
        /// Every call goes through the shared localization instance, so the result depends on the
        /// dictionary loaded at the time the comment or explanation is set, not when it is read.
        /// </summary>
        private string getFromLocalisation(string key)
            => LorneLinLocalization.getInstance().TranslationDictionnary.get(key);

        #region Getters/Setters

        /// <summary>
        /// La commande exprimée au format texte
        /// </summary>
        public string StrCommandValue
        {
            get => m_strCommandValue;
            set { m_strCommandValue = value; }
        }

        /// <summary>
        /// Si True, le mot de passe Bluetooth est nécessaire
        /// </summary>
        public bool BIsBlePasswordRequired
        {
            get => m_bIsBlePasswordRequired;
            set { m_bIsBlePasswordRequired = value; }
        }

        /// <summary>
        /// Si True, le mot de passe administrateur est nécessaire
        /// </summary>
        public bool BIsAdminPasswordRequired
        {
            get => m_bIsAdminPasswordRequired;
            set { m_bIsAdminPasswordRequired = value; }
        }

        /// <summary>
        /// Flag indiquant si la commande autorise des arguments.
        /// </summary>
        public bool BIsArgumentsAllowed
        {
            get => m_bIsArgumentsAllowed;
            set { m_bIsArgumentsAllowed = value; }
        }

        /// <summary>
        /// La famille concernée
        /// </summary>
        public string StrTargetFamilly
        {
            get => m_strTargetFamilly;
            set { m_strTargetFamilly = value; }
        }

        /// <summary>
        /// Le commentaire associé à la commande
        /// </summary>
        public string StrAssociatedComment
        {
            get => m_strAssociatedComment;
            // The setter stores the translation looked up with the given value as key, not the
            // value itself, so reading back returns the localized text; assigning an already
            // translated string would look it up again as a key.
            set { m_strAssociatedComment = getFromLocalisation(value); }
        }

        /// <summary>
        /// L'explication associée à la commande
        /// </summary>
        public string StrAssociatedExplanation
        {
            get => m_strAssociatedExplanation;
            // Same as the comment: the value is a localization key and the getter returns its
            // translation, so round-tripping the property does not preserve the assigned string.
            set { m_strAssociatedExplanation = getFromLocalisation(value); }
        }

        /// <summary>
        /// L'icône associée à la commande
        /// </summary>
        public JalnotorSoftwareCommon.Icons.SegeoPictogram Picto
        {
            get => m_picto;
            set { m_picto = value; }
        }

        /// <summary>
        /// L'utilisateur cible de la commande
        /// </summary>
        public JalnotorSoftwareCommon.Model.Users.EnuUserType Etargetuser
        {
            get => m_etargetuser;
            set { m_etargetuser = value; }
        }

        #endregion
    }
}
