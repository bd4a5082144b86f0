/*
 * Gives each ScriptableObject type T one lazily loaded asset. The first read of Instance calls
 * Resources.Load on the folder named by T's CAssetPathAttribute combined with T's class name.
 * inited becomes true only after a load succeeds, so while no asset is found every Instance read
 * tries the load again and returns null.
 */
using System;
using System.IO;
using UnityEngine;

namespace SolvoTix
{
    /// <summary>
    /// atribut pro scriptabre singletony skladane v runtime , tj bez interakce s editorem
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class CAssetPathAttribute : Attribute
    {
        readonly string path;
        public CAssetPathAttribute(string pPath)
        {
            this.path = pPath;
        }

        public string Path
        {
            get { return path; }
        }
    }

    public class CScriptableSingleton<T> : ScriptableObject where T : ScriptableObject
    {
        static readonly string extension = ".asset";
        static T _instance;

        public static bool inited { get; private set; }

        public static T Instance
        {
            get
            {
                if (!inited)
                {
                    CreateInstance();
                }
                return _instance;
            }
        }

        static string fullFileName
        {
            get { return fileName + extension; }
        }

        static string fileName
        {
            get { return typeof(T).Name; }
        }

        static string fullUnityPath
        {
            get { return Path.Combine("Resources/" + resourcesFilePath, fullFileName); }
        }

        static string resourcesFilePath
        {
            get
            {
                CAssetPathAttribute attribute = Attribute.GetCustomAttribute(typeof(T), typeof(CAssetPathAttribute)) as CAssetPathAttribute;
                // T must carry CAssetPathAttribute, otherwise attribute is null and this line throws.
                return attribute.Path;
            }
        }

        /// <summary>
        /// create instance
        /// </summary>
        static void CreateInstance()
        {
            Debug.Log(Path.Combine(resourcesFilePath, fileName));
            // Resources.Load takes a path relative to a Resources folder and without an extension,
            // which is why fileName is used here and not fullFileName. For example, path "Config"
            // and type CGameSettings load "Config" combined with "CGameSettings".
            _instance = (T)Resources.Load(Path.Combine(resourcesFilePath, fileName), typeof(T));
            
            if (_instance)
            {
                inited = true;
            }
        }
    }
}
