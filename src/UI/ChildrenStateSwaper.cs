/*
 * Passes its own swapped state on to other StateSwapper components, either listed by hand or found
 * among its children in Awake when findOnAwake is set.
 */
using UnityEngine;

namespace IxroMex.UI
{
    public class ChildrenStateSwaper : StateSwapper
    {
        public	StateSwapper[] childrenSwapers;
        public bool findOnAwake;

        void Awake()
        {
            if (findOnAwake)
                FindChildren ();
        }

        public void FindChildren()
        {
            childrenSwapers = GetComponentsInChildren<StateSwapper> ();
        }

        protected override void Swap ()
        {
            foreach (StateSwapper s in childrenSwapers)
            {
                // GetComponentsInChildren also returns this object's own swapper, so it is skipped
                // here, as are destroyed entries.
                if (s && s!=this)
                    s.Swap (State);
            }
        }
    }
}
