/*
 * Stores the player's state for JSON saving. This covers position, body rotation and camera
 * rotation, each flattened into float fields and exposed again as Unity vector and quaternion
 * properties. It also covers health, armor, the inventory and the bottom bar with its selected
 * slot. Init allocates the collections for a new save, while the static Load builds an instance
 * from a file and Save writes one.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace CraftingDead
{
    [Serializable]
    public class CSerializedPlayer : JsonSerializableBase
    {
        public float x;
        public float y;
        public float z;

        public float rx;
        public float ry;
        public float rz;
        public float rw;

        /// <summary>
        /// The fields prefixed with c hold the camera rotation, kept apart from the body rotation
        /// in rx to rw.
        /// </summary>
        public float crx;
        public float cry;
        public float crz;
        public float crw;

        public short health;
        public short armor;

        /// <summary>
        /// The inventory is saved as two lists, a key list and a value list, rather than as a
        /// dictionary.
        /// </summary>
        public List<EBlockType> inventoryItemsKeys;
        public List<SInventoryItem> inventoryItemsValues;
        public EBlockType[] bottomBarItems;
        public int bottomBarItemSelected;

        public CSerializedPlayer() { }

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

        public Quaternion rotation
        {
            get
            {
                return new Quaternion(rx, ry, rz, rw);
            }

            set
            {
                rx = value.x;
                ry = value.y;
                rz = value.z;
                rw = value.w;
            }
        }

        public Quaternion cameraRotation
        {
            get
            {
                return new Quaternion(crx, cry, crz, crw);
            }

            set
            {
                crx = value.x;
                cry = value.y;
                crz = value.z;
                crw = value.w;
            }
        }

        /// <summary>
        /// Without this call, the lists and the bottom bar array stay null on an instance built by
        /// the parameterless constructor.
        /// </summary>
        public CSerializedPlayer Init()
        {
            inventoryItemsKeys = new List<EBlockType>();
            inventoryItemsValues = new List<SInventoryItem>();

            // The bottom bar has a fixed size of 7 slots, all starting at the default EBlockType
            // value.
            bottomBarItems = new EBlockType[7];

            return this;
        }

        /// <summary>
        /// Load returns the instance deserialized from the file without calling Init.
        /// </summary>
        public static CSerializedPlayer Load(string pFilePath)
        {
            return LoadFromJson<CSerializedPlayer>(pFilePath);
        }
        public override void Save(string pFilePath)
        {
            this.SaveToJson(pFilePath);
        }
    }
}
