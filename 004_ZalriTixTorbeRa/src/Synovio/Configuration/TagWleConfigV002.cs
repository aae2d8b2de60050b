/*
 * Produces the v0.0.1 JSON with the title text swapped to v0.0.2, and inherits parsing unchanged.
 */
namespace ZalriTix.TorbeRa.Synovio.Configuration
{
    /// <summary>
    /// sWLE Polestar or Accuracy switch version v0.0.2
    /// </summary>
    public class TagWleConfigV002 : TagWleConfigV001
    {
        protected const string KEY_TITLE_VERSION_002 = "v0.0.2 sWLE";
        public TagWleConfigV002()
        {

        }

        public override string toJson()
        {
            string json = base.toJson();

            // This is set after base.toJson because that call resets title to the v0.0.1 constant.
            // The Replace below changes every occurrence of that text, including any inside
            // property values.
            this.title = KEY_TITLE_VERSION_002;

            return json.Replace(KEY_TITLE_VERSION, KEY_TITLE_VERSION_002);
        }
    }
}
