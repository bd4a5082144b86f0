/*
 * Compares vectors by their CVector3.Distance3D to the pivot, with the arguments reversed. Sorting
 * with it puts the point farthest from the pivot first; equal distances compare as 0.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SolvoTix;

namespace CraftingDead
{
    public class VectorDistanceComparer : IComparer<Vector3>
    {
        Vector3 pivot;

        public VectorDistanceComparer(Vector3 pPivot)
        {
            pivot = pPivot;
        }

        public int Compare(Vector3 pX, Vector3 pY)
        {
            return CVector3.Distance3D(pY, pivot).CompareTo(CVector3.Distance3D(pX, pivot));
        }
    }
}
