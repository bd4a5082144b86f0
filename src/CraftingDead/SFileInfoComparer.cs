/*
 * Orders file entries so that saves come before all other files, and within each group the most
 * recently modified file comes first.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SolvoTix;
using System;

namespace CraftingDead
{
    public struct SFileInfoComparer : IComparer<CStorage.SFileInfo>
    {
        public int Compare(CStorage.SFileInfo x, CStorage.SFileInfo y)
        {
            if ( ( x.isSave && y.isSave ) || ( !x.isSave && !y.isSave ) )
            {
                // The arguments are swapped (y compared to x), which sorts lastModified in
                // descending order.
                return y.lastModified.CompareTo(x.lastModified);
            }
            else if (x.isSave)
            {
                return -1;
            }
            return 1;
        }
    }
}
