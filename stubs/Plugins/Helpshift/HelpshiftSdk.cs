/*
 * Stands in for the Helpshift support SDK (Helpshift.HelpshiftSdk): a plain stand-in with no support
 * desk; it logs what it is told and shows no FAQ.
 */
using Plugins.Common;

namespace Helpshift
{
    public class HelpshiftSdk
    {
        private static HelpshiftSdk _instance;

        private HelpshiftSdk()
        {
        }

        public static HelpshiftSdk getInstance()
        {
            return _instance ?? (_instance = new HelpshiftSdk());
        }

        public void install()
        {
            StandIn.Log("Helpshift", "installed");
        }

        public void login(string identifier, string name, string email)
        {
            StandIn.Log("Helpshift", "login " + identifier + " " + name);
        }

        public void setNameAndEmail(string userName, string email)
        {
            StandIn.Log("Helpshift", "name " + userName);
        }

        public void showFAQSection(string sectionPublishId)
        {
            StandIn.Log("Helpshift", "FAQ section " + sectionPublishId + " (no support desk here)");
        }
    }
}
