/*
 * Abstract base for tag commands. It holds the command text, password and argument requirements,
 * target family, user level, technology, and comment and explanation texts. Each subclass builds
 * the final command string in getFormattedCommand.
 */
using System.Text.Json.Serialization;

namespace ZalriTix.TorbeRa.Common.Model
{
    abstract public class TagCommandBase
    {
        /// <summary>
        /// JsonInclude lets System.Text.Json serialize this property and set it through the private
        /// setter when deserializing.
        /// </summary>
        [JsonInclude]
        public string StrCommandValue { get => m_strCommandValue; private set => m_strCommandValue = value; }



        protected string m_strCommandValue = string.Empty;
        protected bool m_bIsPasswordRequired = false;
        protected bool m_bIsAdminPasswordRequired = false;
        protected bool m_bIsArgumentsAllowed = false;
        protected string m_strTargetFamilly = string.Empty;
        protected EnuUserLevel m_etargetuser;
        protected JalnotorTagTechno m_eTechno;
        protected string m_strAssociatedComment = string.Empty;
        protected string m_strAssociatedExplanation = string.Empty;



        public TagCommandBase()
        {

        }

        /// <summary>
        /// Copies all nine protected fields from another command, overwriting this one's values;
        /// strings are immutable, so later changes to either object's string fields never affect
        /// the other.
        /// </summary>
        public void copy(TagCommandBase commandBase)
        {
            m_strCommandValue = commandBase.m_strCommandValue;
            m_bIsPasswordRequired = commandBase.m_bIsPasswordRequired;
            m_bIsAdminPasswordRequired = commandBase.m_bIsAdminPasswordRequired;
            m_bIsArgumentsAllowed = commandBase.m_bIsArgumentsAllowed;
            m_strTargetFamilly = commandBase.m_strTargetFamilly;
            m_etargetuser = commandBase.m_etargetuser;
            m_eTechno = commandBase.m_eTechno;
            m_strAssociatedComment = commandBase.m_strAssociatedComment;
            m_strAssociatedExplanation = commandBase.m_strAssociatedExplanation;
        }

        public abstract string getFormattedCommand();
    }
}
