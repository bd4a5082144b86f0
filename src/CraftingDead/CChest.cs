/*
 * Holds chest data for JSON saving. CSerializedChests keeps a list of CSerializedChest entries,
 * each storing a position as three floats plus the chest's item list. The container can turn this
 * list into chest positions or into CObjectChest instances, and Save writes the whole container to
 * a JSON file.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace CraftingDead
{
    [Serializable]
    public class CSerializedChests : JsonSerializableBase
    {
        public List<CSerializedChest> chests;

        public CSerializedChests() { }

        /// <summary>
        /// The parameterless constructor leaves chests null, so Init must be called before either
        /// getter or Save is used on a new container.
        /// </summary>
        public CSerializedChests Init()
        {
            chests = new List<CSerializedChest>();
            return this;
        }

        public List<CPosition3> GetChestsPositions()
        {
            var positions = new List<CPosition3>();

            for (int i = 0; i < chests.Count; i++)
            {
                positions.Add((CPosition3)chests[i].position);
            }

            return positions;
        }

        public List<CObjectChest> GetChestObjects()
        {
            var chestObjects = new List<CObjectChest>();

            for (int i = 0; i < chests.Count; i++)
            {
                // Each new CObjectChest receives a reference to the same items list held by the
                // serialized entry, not a copy of it.
                var chest = new CObjectChest(chests[i].position);
                chest.items = chests[i].items;

                chestObjects.Add(chest);
            }

            return chestObjects;
        }

        public override void Save(string pFilePath)
        {
            this.SaveToJson(pFilePath);
        }
    }

    [Serializable]
    public struct CSerializedChest
    {
        public List<ChestItem> items;

        public float x;
        public float y;
        public float z;

        /// <summary>
        /// The position is stored as separate x, y and z floats so the JSON holds plain numbers,
        /// and this property rebuilds and splits the Vector3.
        /// </summary>
        public Vector3 position
        {
            get
            {
                return new Vector3(x, y, z);
            }
            set
            {
                x = value.x;
                y = value.y;
                z = value.z;
            }
        }
    }
}
