// Replacement of I2 Localization's LanguageSource: a list of terms that the scene fills, each with
// its translations, and the translation of a term. The first language is the one shown.
using System.Collections.Generic;
using UnityEngine;

namespace I2.Loc
{
	public class TermData
	{
		public string Term;
		public string[] Languages = new string[0];
	}

	public class LanguageSource : MonoBehaviour
	{
		public static LanguageSource instance;

		public List<TermData> mTerms = new List<TermData>();

		void Awake()
		{
			instance = this;
		}

		// The term's text in the first language; an empty string when the term or its text is missing.
		public string GetTermTranslation(string term)
		{
			for (int i = 0; i < mTerms.Count; i++)
			{
				TermData data = mTerms[i];
				if (data.Term != term)
					continue;
				if (data.Languages == null || data.Languages.Length == 0 || data.Languages[0] == null)
					return string.Empty;
				return data.Languages[0];
			}
			return string.Empty;
		}
	}
}
