/*
 * Stores the state of NPCs for JSON saving. SerializedNPCs wraps a list of CSerializedNPC records
 * and loads or saves the whole list as one file. Each record holds the NPC's type, health, armor,
 * moving state and climb flag, with its position, rotation and velocity flattened into separate
 * float fields. Properties rebuild and split the Unity vector and quaternion values.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace CraftingDead
{
    [Serializable]
    public class SerializedNPCs : JsonSerializableBase
    {
        public List<CSerializedNPC> npcs;

        public SerializedNPCs() { }

        /// <summary>
        /// A container built with the parameterless constructor has a null list until Init is
        /// called. Init allocates it and returns the same instance, so it can be chained.
        /// </summary>
        public SerializedNPCs Init()
        {
            npcs = new List<CSerializedNPC>();
            return this;
        }

        /// <summary>
        /// Load builds the instance from the file through LoadFromJson and does not go through
        /// Init.
        /// </summary>
        public static SerializedNPCs Load(string pFilePath)
        {
            return LoadFromJson<SerializedNPCs>(pFilePath);
        }

        public override void Save(string pFilePath)
        {
            this.SaveToJson(pFilePath);
        }
    }

    [Serializable]
    public struct CSerializedNPC
    {
        public ENpcType type;
        public short health;
        public short armor;
        public EMovingState state;

        public float x;
        public float y;
        public float z;

        /// <summary>
        /// The rotation is stored in x, y, z, w order, the same order the Quaternion constructor
        /// takes, so the getter returns exactly the components that were stored.
        /// </summary>
        public float rx;
        public float ry;
        public float rz;
        public float rw;

        public float vx;
        public float vy;
        public float vz;

        public bool climb;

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

        public Vector3 velocity
        {
            get
            {
                return new Vector3(vx, vy, vz);
            }

            set
            {
                vx = value.x;
                vy = value.y;
                vz = value.z;
            }
        }
    }
}
