// Stand-in for I2 Localization's Localize component: shows its term, in the current language, on the
// tk2dTextMesh of its GameObject when enabled, when the term is set and when the language changes.
// Only text targets; the secondary term (the font) is kept but not applied.
using UnityEngine;

namespace I2.Loc
{
	public class Localize : MonoBehaviour
	{
		public string mTerm = "";
		public string mTermSecondary = "";

		public void SetTerm(string primary, string secondary)
		{
			if (!string.IsNullOrEmpty(primary)) mTerm = primary;
			if (!string.IsNullOrEmpty(secondary)) mTermSecondary = secondary;
			OnLocalize();
		}

		public void OnLocalize()
		{
			if (string.IsNullOrEmpty(mTerm)) return;
			tk2dTextMesh target = GetComponent<tk2dTextMesh>();
			if (target != null) target.text = LocalizationManager.GetTermTranslation(mTerm);
		}

		void OnEnable()
		{
			LocalizationManager.Register(this);
			OnLocalize();
		}

		void OnDisable() { LocalizationManager.Unregister(this); }
	}
}
