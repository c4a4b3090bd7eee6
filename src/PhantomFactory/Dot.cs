/*
 * Builds dot game objects in the same way Card builds cards. The type picks a prefab, one Dot
 * wrapper per type is reused, and each GetInstance adds a new game object from the prefab resized
 * to d. The prefabs are looked up through JB when the static fields initialise, so JB must resolve
 * prefab names before the first use.
 */
using System.Collections.Generic;
using UnityEngine;
using JBApp;

namespace PhantomFactory
{
    public class Dot : Phantom
    {

        public const int TYPE_FROM = 0;
        public const int TYPE_DEST = 1;
        public const int TYPE_RED = 2;

        public const string TAG = "Dot";


        public static Dictionary<int, string> prefabNames = new Dictionary<int, string> {
            {TYPE_FROM, "DotFrom"},
            {TYPE_DEST, "DotDest"},
            {TYPE_RED, "DotRed"}
        };

        public static Dictionary<int, GameObject> prefabs = new Dictionary<int, GameObject>{
            {TYPE_FROM, JB.GetPrefab(prefabNames[TYPE_FROM])},
            {TYPE_DEST, JB.GetPrefab(prefabNames[TYPE_DEST])},
             {TYPE_RED, JB.GetPrefab(prefabNames[TYPE_RED])}
        };

        static Dictionary<int, Dot> instances = new Dictionary<int, Dot>{
            {TYPE_FROM, null},
            {TYPE_DEST, null},
             {TYPE_RED, null}
        };


        public int type { get; private set; }

        private Dot(int t, float d)
        {
            Construct(t, d);
        }

        public static Dot GetInstance(int t, float d)
        {
            return CreateInstance(t, d);
        }

        private static Dot CreateInstance(int t, float d)
        {
            // Card.PushDot calls this once per dot, so a card with n dots creates n objects
            // through this one wrapper. A returned Dot stays valid only until the next call for
            // the same type.
            Dot dot = instances[t];
            if (dot == null)
            {
                dot = new Dot(t, d);
                instances[t] = dot;

            }
            dot.Construct(t, d);
            dot.GetBody();
            return dot;

        }
        private void Construct(int t, float d)
        {

            type = t;
            diameter = d;
         }

        private void GetBody()
        {
            this.gameObject = JB.AddGameObject(prefabs[type]);
            this.Resize(this.diameter);
        }
    }
}
