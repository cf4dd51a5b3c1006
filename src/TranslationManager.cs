/*
 * Looks up display strings by key in one of three resource sets, chosen by a private language
 * setting. The constructor is the only place that sets the language, always to Englisch, so every
 * lookup goes to the Englisch resources.
 */
namespace KWL_Update
{
    using System;
    using System.Text;
    using System.Resources;

    [Serializable]
    public class TranslationManager
    {
        enum Languages
        {
            Deutsch,
            Englisch,
            Französisch
        }

        Languages SelectedLanguage;

        public TranslationManager()
        {
            SelectedLanguage = Languages.Englisch;    
        }


        public string GetString(string Identifier)
        {
            ResourceManager MyManager;
            

            // The default branch runs only for an enum value outside the three members.
            switch (SelectedLanguage)
            {
                case Languages.Deutsch:
                    MyManager = Resources.Deutsch.ResourceManager;
                    break;

                case Languages.Englisch:
                    MyManager = Resources.Englisch.ResourceManager;
                    break;

                case Languages.Französisch:
                    MyManager = Resources.Französisch.ResourceManager;
                    break;

                default:
                    MyManager = Resources.Deutsch.ResourceManager;
                    break;
            }


            // ResourceManager.GetString returns null for a key that is not in the set, so callers
            // can receive null.
            return MyManager.GetString(Identifier);
        }
    }
}
