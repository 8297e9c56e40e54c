// Stand-in for Lean Localization (Lean.Localization): LeanLocalization instances with their current
// language. Like the library's save option, the language set through SetCurrentLanguageAll is kept in
// a file under Application.persistentDataPath and read back when an instance is enabled.
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace Lean.Localization
{
    public class LeanLocalization : MonoBehaviour
    {
        public static List<LeanLocalization> Instances = new List<LeanLocalization>();

        [SerializeField] private string currentLanguage;

        public string CurrentLanguage
        {
            get { return currentLanguage; }
            set { currentLanguage = value; }
        }

        public static void SetCurrentLanguageAll(string newLanguage)
        {
            foreach (LeanLocalization instance in Instances)
            {
                instance.CurrentLanguage = newLanguage;
            }
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(SavePath, newLanguage);
        }

        public static string GetFirstCurrentLanguage()
        {
            return Instances.Count > 0 ? Instances[0].CurrentLanguage : null;
        }

        private static string SavePath
        {
            get { return Path.Combine(Application.persistentDataPath, "LeanLocalization.CurrentLanguage"); }
        }

        private void OnEnable()
        {
            Instances.Add(this);
            if (File.Exists(SavePath))
            {
                currentLanguage = File.ReadAllText(SavePath);
            }
        }

        private void OnDisable()
        {
            Instances.Remove(this);
        }
    }
}
