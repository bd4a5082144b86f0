/*
 * Base for objects that are saved as JSON through Unity's JsonUtility. Subclasses implement Save
 * and can use SaveToJson and LoadFromJson. LoadFromJson logs any error and returns null. The
 * binnary flag lets a subclass choose its own binary format, and only subclasses can set it.
 */
namespace CraftingDead
{
    using SolvoTix;
    using System.IO;
    using UnityEngine;

    public abstract class JsonSerializableBase
    {
        public bool binnary { get; protected set; }

        protected JsonSerializableBase() { }

        public abstract void Save(string pFilePath);

        protected static T LoadFromJson<T>(string pFilePath) where T : JsonSerializableBase
        {
            try
            {
                using (System.IO.StreamReader file = System.IO.File.OpenText(pFilePath))
                {
                    return JsonUtility.FromJson<T>(file.ReadToEnd());
                }
            }
            catch (System.Exception ex)
            {
                CDebug.LogError(ex.Message);
                // Callers take null as a file that can not be loaded.
                return null;
            }
        }

        protected void SaveToJson(string pFilePath)
        {
            // CreateText creates the file or overwrites an existing one.
            using (System.IO.StreamWriter file = System.IO.File.CreateText(pFilePath))
            {
                file.Write(JsonUtility.ToJson(this));
            }
        }
    }
}
