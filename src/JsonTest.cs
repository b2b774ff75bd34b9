using UnityEngine;
using System.IO;

/// <summary>
/// Debug class, used for testing anything
/// </summary>
public class JsonTest : MonoBehaviour {
    [System.Serializable]
    public class SavedClass
    {
        /// <summary>
        /// Private fields marked SerializeField, so JsonUtility writes their values.
        /// </summary>
        [SerializeField] private int i = 5;
        [SerializeField] private string j = "Hello World!";

        public SavedClass(int _i, string _j)
        {
            i = _i;
            j = _j;
        }
    }

    SavedClass test;

    void Start()
    {
        test = new SavedClass(100, "Wowtesting1337");
        var jsonToSave = JsonUtility.ToJson(test);
        // Writes inside Application.dataPath, overwriting the file each start.
        File.WriteAllText(Application.dataPath + "/testdata.json", jsonToSave);
    }
}
