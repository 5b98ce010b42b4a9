// Stand-in for the Lean Localization plug-in (namespace Lean), which no registry serves: a component
// holding the game's phrases; GetTranslation gives the phrase of the current instance.
using System.Collections.Generic;
using UnityEngine;

namespace Lean
{
    public class LeanTranslation
    {
        public string Text;
    }

    public class LeanLocalization : MonoBehaviour
    {
        static LeanLocalization current;

        public List<string> PhraseNames = new List<string>();
        public List<string> PhraseTexts = new List<string>();

        /// <summary>The host loads the phrases from lines of "Name = Text".</summary>
        public void LoadPhrases(string[] lines)
        {
            foreach (string line in lines)
            {
                int equals = line.IndexOf('=');
                if (equals > 0)
                {
                    PhraseNames.Add(line.Substring(0, equals).Trim());
                    PhraseTexts.Add(line.Substring(equals + 1).Trim());
                }
            }
        }

        void OnEnable()
        {
            current = this;
        }

        public static LeanTranslation GetTranslation(string name)
        {
            int index = current ? current.PhraseNames.IndexOf(name) : -1;
            return index < 0 ? null : new LeanTranslation { Text = current.PhraseTexts[index] };
        }
    }
}
